using System.Collections.Generic;

namespace RalneVex.Bll.Shifts
{
    /// <summary>
    /// A normal shift on a day within a work schedule of a employee.
    /// </summary>
    internal class NormalShift : Shift
    {
        /// <summary>
        /// Gets or sets the end location of a shift on a day.
        /// </summary>
        /// <value>
        /// The end location.
        /// </value>
        public string EndLocation { get; set; }
        
        /// <summary>
        /// Gets or sets the duration of sleep from 8 hours rest.
        /// </summary>
        /// <value>
        /// The sleep duration.
        /// </value>
        public string SleepDuration { get; set; }
        
        /// <summary>
        /// Gets or sets the special shift of this shift.
        /// </summary>
        /// <value>
        /// The special shift.
        /// </value>
        public Shift SpecialShift { get; set; }
        
        /// <summary>
        /// Gets or sets the start location of a shift on a day.
        /// </summary>
        /// <value>
        /// The start location.
        /// </value>
        public string StartLocation { get; set; }
        
        /// <summary>
        /// Gets the list of breaks during this shift.
        /// </summary>
        /// <value>
        /// The breaks.
        /// </value>
        public List<Break> Breaks { get; } = new List<Break>();

        /// <summary>
        /// Adds the break to the normal shift.
        /// </summary>
        /// <param name="break">The break.</param>
        public void AddBreak(Break @break)
        {
            // The break is linked back to this shift first, because Break.CompareTo reads the
            // shift's start and end and throws without it. Duplicate adds are kept.
            @break.Shift = this;
            Breaks.Add(@break);
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the type of the shift.
        /// </summary>
        /// <returns>
        /// </returns>
        public override string GetShiftType()
        {
            // A fixed lowercase type key; consumers see this text for normal shifts.
            return "normal";
        }
    }
}
