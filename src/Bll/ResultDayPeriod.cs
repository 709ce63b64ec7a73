using System;
using System.Collections.Generic;
using RalneVex.Bll.Results;

namespace RalneVex.Bll
{
    /// <summary>
    /// A day within the results of the validation of the employee's wte calendar.
    /// </summary>
    internal class ResultDayPeriod
    {
        /// <summary>
        /// Gets or sets the date of the result day.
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
        /// Gets or sets the result schedule.
        /// </summary>
        /// <value>
        /// The result schedule.
        /// </value>
        public ResultSchedule ResultSchedule { get; set; }

        /// <summary>
        /// Gets the results of the day.
        /// </summary>
        /// <value>
        /// The results of day.
        /// </value>
        public List<ResultOfDay> ResultsOfDay { get; } = new List<ResultOfDay>();

        /// <summary>
        /// Adds the result of day.
        /// </summary>
        /// <param name="resultOfDay">The result of day.</param>
        public void AddResultOfDay(ResultOfDay resultOfDay)
        {
            // The back-reference is set before storing, so every listed result points to this day.
            // A repeated add lists it twice, and a result moved from another day stays in that
            // day's list.
            resultOfDay.ResultDayPeriod = this;
            ResultsOfDay.Add(resultOfDay);
        }
    }
}
