namespace RalneVex.Bll.Shifts
{
    /// <summary>
    /// An reserve shift on a day within a work schedule of a employee.
    /// </summary>
    internal class ReserveShift : Shift
    {
        /// <summary>
        /// Gets or sets the normal shift.
        /// </summary>
        /// <value>
        /// The normal shift.
        /// </value>
        public NormalShift NormalShift { get; set; }

        /// <summary>
        /// Adds the normal shift to the reserve shift.
        /// </summary>
        /// <param name="normalShift">The normal shift.</param>
        public void AddNormalShift(NormalShift normalShift)
        {
            // Sets both directions of the link. A replaced normal shift keeps pointing here.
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
            // A fixed lowercase type key, spelled as one word.
            return "reserveshift";
        }
    }
}
