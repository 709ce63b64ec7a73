using System;
using System.Collections.Generic;
using RalneVex.Bll.Results;

namespace RalneVex.Bll
{
    /// <summary>
    /// A results of the validation of the employee's wte calendar.
    /// </summary>
    internal class ResultSchedule
    {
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
        /// Gets the employee's result days.
        /// </summary>
        /// <value>
        /// The result day periods.
        /// </value>
        public List<ResultDayPeriod> ResultDayPeriods { get; } = new List<ResultDayPeriod>();

        /// <summary>
        /// Gets the results.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        public List<ResultOfEmployee> ResultsOfEmployee { get; } = new List<ResultOfEmployee>();

        /// <summary>
        /// Gets or sets the start day.
        /// </summary>
        /// <value>
        /// The start day.
        /// </value>
        public DateTime StartDay { get; set; }

        /// <summary>
        /// Adds the result day.
        /// </summary>
        /// <param name="resultDayPeriod">The result day period.</param>
        public void AddResultDayPeriod(ResultDayPeriod resultDayPeriod)
        {
            // The day is linked back to this schedule before storing. Nothing checks that the day
            // lies between StartDay and EndDay or that its date is not already present, so
            // duplicates are kept.
            resultDayPeriod.ResultSchedule = this;
            ResultDayPeriods.Add(resultDayPeriod);
        }

        /// <summary>
        /// Adds a result of the employee for the given schedule.
        /// </summary>
        /// <param name="employeeResult">The employee result.</param>
        public void AddResultOfEmployee(ResultOfEmployee employeeResult)
        {
            // The result is linked back to this schedule before storing. Adding the same result
            // again lists it twice. A result taken from another schedule stays in that schedule's
            // list while it points here.
            employeeResult.ResultSchedule = this;
            ResultsOfEmployee.Add(employeeResult);
        }
    }
}
