using System;
using System.Collections.Generic;

namespace RalneVex.Bll
{
    /// <summary>
    /// A day within the calendar of an employee.
    /// </summary>
    internal class CalendarDayPeriod
    {
        /// <summary>
        /// Gets or sets the calendar.
        /// </summary>
        /// <value>
        /// The calendar.
        /// </value>
        public Calendar Calendar { get; set; }

        /// <summary>
        /// Gets or sets the date.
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
        /// Gets the unavailabilities of the employee in this day.
        /// </summary>
        /// <value>
        /// The un availabilities.
        /// </value>
        public List<Unavailability> UnAvailabilities { get; } = new List<Unavailability>();

        /// <summary>
        /// Adds the unavailability.
        /// </summary>
        /// <param name="unavailability">The unavailability.</param>
        public void AddUnavailability(Unavailability unavailability)
        {
            // Links the unavailability back to this day before storing it. Adding it again lists
            // it twice. An unavailability moved here from another day keeps its entry in that
            // day's list but now points to this one.
            unavailability.CalendarDayPeriod = this;
            UnAvailabilities.Add(unavailability);
        }
    }
}
