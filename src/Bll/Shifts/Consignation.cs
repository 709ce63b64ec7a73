using System.Collections.Generic;

namespace RalneVex.Bll.Shifts
{
    /// <summary>
    /// An consignation shift on a day within a work schedule of a employee.
    /// </summary>
    internal class Consignation : Shift
    {
        /// <summary>
        /// Gets the job calls.
        /// </summary>
        /// <value>
        /// The job calls.
        /// </value>
        public List<JobCall> JobCalls { get; } = new List<JobCall>();

        /// <summary>
        /// Adds the job call to the consignation shift.
        /// </summary>
        /// <param name="jobCall">The job call.</param>
        public void AddJobCall(JobCall jobCall)
        {
            // The call is linked back to this shift first, so its CompareTo can read the shift
            // times. Duplicates are kept.
            jobCall.Shift = this;
            JobCalls.Add(jobCall);
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the type of the shift.
        /// </summary>
        /// <returns>
        /// </returns>
        public override string GetShiftType()
        {
            // A fixed lowercase type key for this shift type.
            return "consignation";
        }
    }
}
