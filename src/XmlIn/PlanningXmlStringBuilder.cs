/*
 * Writes the pieces of the planning XML onto the XmlStringBuilder base class, reading global
 * switches from the Config it was given. Some Add methods open an element and return without
 * closing it: AddXmlHeader leaves planning open, AddXmlPersonalHeader leaves person open and
 * AddXmlWorkScheduleHeader leaves workschedule open. The caller must therefore write the matching
 * end elements in reverse order. Most parameters go through AddXmlParameterTag, which drops empty
 * values, while info lists on shifts and shift periods are written without that filter.
 */
using RalneVex.Bll;
using RalneVex.Bll.Shifts;
using RalneVex.Common;
using System;
using System.Linq;
using System.Security.Principal;

namespace RalneVex.XmlIn
{
    internal class PlanningXmlStringBuilder : XmlStringBuilder
    {
        private readonly Config _config;

        public PlanningXmlStringBuilder(Config config)
        {
            _config = config;
        }

        public void AddXmlHeader()
        {
            // The id is an MD5 key of the local time to the minute plus a random number from 0 to
            // 999, so headers built in the same minute differ only through the random part.
            var id = Util.CreateMd5Key(string.Format("{0:dd-MM-yyyyHH:mm}{1}", DateTime.Now, new Random().Next(0, 1000)));
            WriteStartElement("planning");
            WriteAttributeString("id", id);
            WriteAttributeString("windowsusername", WindowsIdentity.GetCurrent().Name);
        }

        public void AddXmlPersonalHeader(Employee employee)
        {
            WriteStartElement("person");
            WriteAttributeString("id", employee.Id.ToString());
            // Both id and number carry the employee Id.
            WriteAttributeString("number", employee.Id.ToString());
            WriteAttributeString("name", employee.FullName);
            // The parameters element is closed inside this call, but person stays open.
            AddXmlPersonalParameters(employee);
        }

        public void AddXmlPlanningParameters()
        {
            WriteStartElement("parameters");
            // A bool's ToString gives "True" or "False", so these values are lowercased and never
            // empty, and every flag is always written.
            AddXmlParameterTag("daylightsaving", _config.DayLightSaving.ToString().ToLower());
            AddXmlParameterTag("multilocations", _config.MultiLocations.ToString().ToLower());
            AddXmlParameterTag("autobreaks", _config.AutoBreaks.ToString().ToLower());
            AddXmlParameterTag("saveresults", _config.SaveResults.ToString().ToLower());
            WriteEndElement();
        }

        public void AddXmlShiftTypes()
        {
            WriteStartElement("shifttypes");
            WriteEndElement();
        }

        /// <summary>
        /// When a day has shifts, each shift gets its own period element, so two shifts produce two
        /// period elements with the same date. A day without shifts gets a single empty period that
        /// carries only the date and shift code.
        /// </summary>
        public void AddXmlWorkDayPeriod(WorkDayPeriod workDayPeriod)
        {
            if (workDayPeriod.Shifts.Any())
            {
                foreach (var shift in workDayPeriod.Shifts)
                {
                    AddXmlShift(shift);
                    // Shift
                }
            }
            else
            {
                AddXmlWorkDayPeriodHeader(workDayPeriod);
                WriteEndElement(); // Period
            }
        }

        public void AddXmlWorkScheduleHeader(WorkSchedule workSchedule)
        {
            WriteStartElement("workschedule");
            WriteAttributeString("type", workSchedule.Rotating ? "rotating" : "nonrotating");
            WriteAttributeString("startofweek", workSchedule.StartDayOfAtwWeekNumber);
            WriteAttributeString("offsetdate", workSchedule.StartDay.ToString("dd-MM-yyyy"));
            WriteAttributeString("lastdate", workSchedule.EndDay.ToString("dd-MM-yyyy"));
        }

        /// <summary>
        /// Nothing is written when the value is null, empty or equal to suppressValue. The default
        /// "" is already covered by the empty check, so suppressValue matters only when a caller
        /// passes another value.
        /// </summary>
        private void AddXmlParameterTag(string name, string value, string suppressValue = "")
        {
            if (string.IsNullOrEmpty(value) || value == suppressValue)
                return;
            WriteStartElement("parameter");
            WriteAttributeString("name", name);
            WriteAttributeString("value", value);
            WriteEndElement();
        }

        private void AddXmlPersonalParameters(Employee employee)
        {
            // 1. globale Parameter des Mitarbeiters
            WriteStartElement("parameters");
            AddXmlParameterTag("baselocation", employee.BaseLocation);
            AddXmlParameterTag("employeeteam", employee.Section);
            AddXmlParameterTag("employeecontractualhours", employee.ContractualHours);
            // new DateTime() formats as "01-01-0001", so a date of birth still holding that
            // default value is left out.
            AddXmlParameterTag("employeedob", employee.DayOfBirth.ToString("dd-MM-yyyy"), new DateTime().ToString("dd-MM-yyyy"));
            AddXmlParameterTag("employeeoptout", employee.OptOut.ToString().ToLower());
            AddXmlParameterTag("employeesundaywork", employee.SundayWork.ToString().ToLower());
            AddXmlParameterTag("employeedayofrest", employee.DayOfRest.ToString().ToLower());
            if (employee.Infos.Count > 0)
            {
                foreach (var item in employee.Infos)
                {
                    // Info names become parameter names as given, and entries with empty values
                    // are dropped.
                    AddXmlParameterTag(item.Name, item.Value);
                }
            }

            WriteEndElement();
        }

        private void AddXmlShift(Shift shift)
        {
            // Opens the period element; both shift and period are closed at the end of this
            // method.
            AddXmlWorkDayPeriodHeader(shift.WorkDayPeriod);
            WriteStartElement("shift");
            AddXmlShiftParameters(shift);
            AddXmlShiftPeriods(shift);
            WriteEndElement();
            // Shift
            WriteEndElement();
            // Period
        }

        private void AddXmlShiftParameters(Shift shift)
        {
            WriteStartElement("parameters");
            // shift parameters
            WriteStartElement("parameter");
            WriteAttributeString("name", "shiftsort");
            WriteAttributeString("value", shift.GetShiftType());
            WriteEndElement();
            // The casts below assume that a "normalshift" type means the object is a NormalShift;
            // any other object would throw InvalidCastException.
            if (shift.GetShiftType() == "normalshift")
            {
                // An explicit location wins. An empty one falls back to the employee's base
                // location only when MultiLocations is on, and otherwise no startlocation is
                // written. A null location is not "", so it reaches AddXmlParameterTag and is
                // dropped there.
                if (((NormalShift)shift).StartLocation != "")
                {
                    AddXmlParameterTag("startlocation", ((NormalShift)shift).StartLocation);
                }
                else if (_config.MultiLocations)
                {
                    AddXmlParameterTag("startlocation", ((NormalShift)shift).WorkDayPeriod.WorkSchedule.Employee.BaseLocation); // hole Arbeitsort des Mitarbeiters
                }

                if (((NormalShift)shift).EndLocation != "")
                {
                    AddXmlParameterTag("endlocation", ((NormalShift)shift).EndLocation);
                }
                else if (_config.MultiLocations)
                {
                    AddXmlParameterTag("endlocation", ((NormalShift)shift).WorkDayPeriod.WorkSchedule.Employee.BaseLocation);
                }

                AddXmlParameterTag("sleepduration", ((NormalShift)shift).SleepDuration);
            }
            else if (shift.GetShiftType() == "reserveshift")
            {
                // Reserve shifts report their own start and end times, in default ToString form,
                // as the window bounds.
                AddXmlParameterTag("startshiftwindow", shift.StartTime.ToString());
                AddXmlParameterTag("endshiftwindow", shift.EndTime.ToString());
            }

            // shift info parameters
            foreach (var item in shift.Infos)
            {
                // Unlike AddXmlParameterTag, this loop keeps entries whose value is empty.
                WriteStartElement("parameter");
                WriteAttributeString("name", item.Name);
                WriteAttributeString("value", item.Value);
                WriteEndElement();
            }

            WriteEndElement(); //  end
            // parameters
        }

        private void AddXmlShiftPeriods(Shift shift)
        {
            foreach (var detailPeriod in shift.DetailPeriods)
            {
                WriteStartElement("shiftperiod");
                // The attribute keeps the first five characters of the time text, so "08:30:00"
                // becomes "08:30"; text shorter than five characters makes Substring throw.
                WriteAttributeString("start", detailPeriod.StartTime.ToString().Substring(0, 5));
                WriteAttributeString("type", detailPeriod.DetailPeriodType.ToString().ToLower());
                if (detailPeriod.Infos.Count > 0)
                {
                    // A parameters element is written only when the detail period has infos.
                    WriteStartElement("parameters");
                    foreach (var item in detailPeriod.Infos)
                    {
                        WriteStartElement("parameter");
                        WriteAttributeString("name", item.Name);
                        WriteAttributeString("value", item.Value);
                        WriteEndElement();
                    }

                    WriteEndElement(); // end parameters
                }

                WriteEndElement(); // end shiftperiod
            }
        }

        private void AddXmlWorkDayPeriodHeader(WorkDayPeriod workDayPeriod)
        {
            // The period element is left open; AddXmlShift or AddXmlWorkDayPeriod closes it.
            WriteStartElement("period");
            WriteAttributeString("date", workDayPeriod.Date.ToString("dd-MM-yyyy"));
            WriteAttributeString("shiftcode", workDayPeriod.ShiftCode);
        }
    }
}
