using System.Collections.Generic;

namespace RalneVex.Bll.Shifts
{
    /// <summary>
    /// An attainability shift on a day within a work schedule of a employee.
    /// </summary>
    internal class AttainabilityShift : Shift
    {
        /// <summary>
        /// Gets or sets the normal shift.
        /// </summary>
        /// <value>
        /// The normal shift.
        /// </value>
        public NormalShift NormalShift { get; set; }

        /// <summary>
        /// Gets the job calls.
        /// </summary>
        /// <value>
        /// The job calls.
        /// </value>
        public List<JobCall> JobCalls { get; } = new List<JobCall>();

        /// <summary>
        /// Adds the job call to the attainability shift.
        /// </summary>
        /// <param name="jobCall">The job call.</param>
        public void AddJobCall(JobCall jobCall)
        {
            // The call is linked back to this shift before storing, so its CompareTo can read the
            // shift's times. Duplicate adds are kept.
            jobCall.Shift = this;
            JobCalls.Add(jobCall);
        }

        /// <summary>
        /// Adds the normal shift to the attainability shift.
        /// </summary>
        /// <param name="normalShift">The normal shift.</param>
        public void AddNormalShift(NormalShift normalShift)
        {
            // Sets both directions of the link. A previous normal shift is replaced, but its
            // SpecialShift still points here.
            normalShift.SpecialShift = this;
            NormalShift = normalShift;
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the type of the shift.
        /// </summary>
        /// <returns>
        /// </returns>
        public override string GetShiftType()
        {
            // A fixed lowercase type key; changing it changes the text any consumer sees for this
            // shift type.
            return "attainability";
        }
    }
}
