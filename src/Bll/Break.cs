using System;
using RalneVex.Bll.Shifts;
using RalneVex.Common;

namespace RalneVex.Bll
{
    /// <inheritdoc />
    /// <summary>
    /// A break during a shift of a employee.
    /// </summary>
    /// <seealso cref="T:System.IComparable`1" />
    internal class Break : IComparable<Break>
    {
        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public TimeSpan EndTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this break is an automatic break.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this break is an automatic break; otherwise, <c>false</c>.
        /// </value>
        public bool AutoBreak { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether this break is a consignated break.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is consignated break; otherwise, <c>false</c>.
        /// </value>
        public bool Consignated { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether this break is a paid break.
        /// </summary>
        /// <value>
        ///   <c>true</c> if paid break; otherwise, <c>false</c>.
        /// </value>
        public bool Paid { get; set; } = false;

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
        /// Compares the specified break to another one and returns an integer that indicates whether the current instance is 
        /// before, after or the same as the other.
        /// </summary>
        /// <param name="break">The break.</param>
        /// <returns></returns>
        public int CompareTo(Break @break)
        {
            // Orders breaks by their place within the owning shift, not by raw clock time, so in a
            // shift that starts in the evening a break after midnight sorts after the evening
            // breaks. Shift must be set (AddBreak does this) or this throws. The other break is
            // taken to be in the same shift, because its own shift is never read.
            return Util.SortTimePeriods(Shift.StartTime, Shift.EndTime, StartTime, EndTime, @break.StartTime, @break.EndTime);
        }
    }
}
