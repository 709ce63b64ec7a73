using System;
using RalneVex.Bll.Enums;

namespace RalneVex.Bll
{
    /// <summary>
    /// An unavalabiity of an employee.
    /// </summary>
    internal class Unavailability
    {
        /// <summary>
        /// Gets or sets the calendar day period.
        /// </summary>
        /// <value>
        /// The calendar day period.
        /// </value>
        public CalendarDayPeriod CalendarDayPeriod { get; set; }

        /// <summary>
        /// Gets a value indicating whether this unavailability is for all day.
        /// </summary>
        /// <value>
        ///   <c>true</c> if all day; otherwise, <c>false</c>.
        /// </value>
        public bool AllDay { get; set; } = false;

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public TimeSpan EndTime { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// Gets or sets the type of the unavailability.
        /// </summary>
        /// <value>
        /// The type of the unavailability.
        /// </value>
        public UnavailabilityType UnavailabilityType { get; set; } = UnavailabilityType.Vacation;
    }
}
