using System;
using RalneVex.Bll.Shifts;
using RalneVex.Common;

namespace RalneVex.Bll
{
    /// <inheritdoc />
    /// <summary>
    /// A call on an assignment of an employee.
    /// </summary>
    /// <seealso cref="T:System.IComparable`1" />
    internal class JobCall : IComparable<JobCall>
    {
        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public TimeSpan EndTime { get; set; }

        /// <summary>
        /// Gets or sets the shift.
        /// </summary>
        /// <value>
        /// The shift.
        /// </value>
        public Shift Shift { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// Compares the specified job call to another one and returns an integer that indicates whether the current instance is 
        /// before, after or the same as the other.
        /// </summary>
        /// <param name="jobCall">The job call.</param>
        /// <returns></returns>
        public int CompareTo(JobCall jobCall)
        {
            // Orders job calls by their place within the owning shift, so a call after midnight in
            // an evening shift sorts last. Shift must be set (AddJobCall does this) or this
            // throws. The other call's shift is not read.
            return Util.SortTimePeriods(Shift.StartTime, Shift.EndTime, StartTime, EndTime, jobCall.StartTime, jobCall.EndTime);
        }
    }
}
