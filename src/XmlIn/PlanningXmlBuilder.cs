/*
 * Turns a Company into planning XML by calling PlanningXmlStringBuilder in a fixed order: header,
 * global parameters, shift types, then one person block per scheduled employee.
 */
using RalneVex.Bll;
using RalneVex.Common;
using System.Linq;

namespace RalneVex.XmlIn
{
    internal class PlanningXmlBuilder
    {
        private readonly Company _company;

        public PlanningXmlBuilder(Company company)
        {
            _company = company;
        }

        public override string ToString()
        {
            using (var sb = new PlanningXmlStringBuilder(_company.Config))
            {
                sb.AddXmlHeader();
                sb.AddXmlPlanningParameters();
                sb.AddXmlShiftTypes();
                // Employees without a WorkSchedule are skipped entirely and get no person element.
                foreach (var employee in _company.Employees.Where(x => x.WorkSchedule != null))
                {
                    sb.AddXmlPersonalHeader(employee);
                    sb.AddXmlWorkScheduleHeader(employee.WorkSchedule);
                    foreach (var workDayPeriod in employee.WorkSchedule.WorkDayPeriods)
                    {
                        sb.AddXmlWorkDayPeriod(workDayPeriod);
                    }
                    // Closes workschedule and then person, which the two header calls above left
                    // open; swapping the order would nest the XML wrongly.
                    sb.WriteEndElement();
                    sb.WriteEndElement();
                    // Person
                }
                // Closes the planning element that AddXmlHeader opened.
                sb.WriteEndElement();
                // Planning
                return sb.ToString();
            }
        }
    }
}
