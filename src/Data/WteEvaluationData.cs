using System;
using System.Collections.Generic;

namespace RalneVex.Data
{
    /// <summary>
    /// Stores all the information needed for Wte evaluation
    /// </summary>
    public class WteEvaluationData
    {
        /// <summary>
        /// Stores a list of Persons and their schedule information
        /// </summary>
        public List<Person> People { get; } = new List<Person>();

        /// <summary>
        /// Creates an WteEvaluationData object.
        /// </summary>
        /// <param name="scheduleStartDate">The start date of the Person's Wte schedule.</param>
        /// <param name="scheduleEndDate">The end date of the Person's Wte schedule.</param>
        public WteEvaluationData(DateTime scheduleStartDate, DateTime scheduleEndDate)
        {
            // Unlike WorkSchedule, no check here that the start precedes the end. Both dates are
            // kept as given, time of day included.
            ScheduleStartDate = scheduleStartDate;
            ScheduleEndDate = scheduleEndDate;
        }

        /// <summary>
        /// Gets or sets the start date of the Person's Wte schedule.
        /// </summary>
        public DateTime ScheduleStartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date of the Person's Wte schedule.
        /// </summary>
        public DateTime ScheduleEndDate { get; set; }
    }
}
