using System;
using System.Collections.Generic;

namespace RalneVex.Bll
{
    /// <summary>
    /// A calendar of an employee.
    /// </summary>
    internal class Calendar
    {
        /// <summary>
        /// Gets the calendar day periods.
        /// </summary>
        /// <value>
        /// The calendar day periods.
        /// </value>
        public List<CalendarDayPeriod> CalendarDayPeriods { get; } = new List<CalendarDayPeriod>();

        /// <summary>
        /// Gets or sets the employee.
        /// </summary>
        /// <value>
        /// The employee.
        /// </value>
        public Employee Employee { get; set; }

        /// <summary>
        /// Gets or sets the end day.
        /// </summary>
        /// <value>
        /// The end day.
        /// </value>
        public DateTime EndDay { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; set; } = 1;

        /// <summary>
        /// Gets or sets the start day.
        /// </summary>
        /// <value>
        /// The start day.
        /// </value>
        public DateTime StartDay { get; set; }

        /// <summary>
        /// Adds the calendar day period.
        /// </summary>
        /// <param name="calendarDayPeriod">The calendar day period.</param>
        public void AddCalendarDayPeriod(CalendarDayPeriod calendarDayPeriod)
        {
            // The back-reference is set before the period is stored, so every listed period points
            // to this calendar. Nothing checks for duplicates: adding a period twice lists it
            // twice, and adding one held by another calendar repoints it while it stays in the old
            // list.
            calendarDayPeriod.Calendar = this;
            CalendarDayPeriods.Add(calendarDayPeriod);
        }
    }
}
