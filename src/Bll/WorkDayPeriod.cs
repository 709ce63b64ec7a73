using System;
using System.Collections.Generic;
using RalneVex.Bll.Shifts;

namespace RalneVex.Bll
{
    /// <summary>
    /// A day within a work schedule of a employee.
    /// </summary>
    internal class WorkDayPeriod
    {
        /// <summary>
        /// Gets or sets the date of the work day period.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the employee.
        /// </summary>
        /// <value>
        /// The employee.
        /// </value>
        public Employee Employee { get; set; }

        /// <summary>
        /// Gets the infos.
        /// </summary>
        /// <value>
        /// The infos.
        /// </value>
        public List<Info> Infos { get; } = new List<Info>();

        /// <summary>
        /// Gets the shifts on the day.
        /// </summary>
        /// <value>
        /// The shifts.
        /// </value>
        public List<Shift> Shifts { get; } = new List<Shift>();

        /// <summary>
        /// Gets or sets the shift code.
        /// </summary>
        /// <value>
        /// The code of the shift on a day
        /// </value>
        public string ShiftCode { get; set; }

        /// <summary>
        /// Gets or sets the work schedule.
        /// </summary>
        /// <value>
        /// The work schedule.
        /// </value>
        public WorkSchedule WorkSchedule { get; set; }

        /// <summary>
        /// Adds the shift to the work day period.
        /// </summary>
        /// <param name="shift">The shift.</param>
        public void AddShift(Shift shift)
        {
            // The shift is linked back to this day before storing. Nothing checks for duplicates,
            // or for a shift still listed under another day, so a moved shift stays in its old
            // list while it points here.
            shift.WorkDayPeriod = this;
            Shifts.Add(shift);
        }
    }
}
