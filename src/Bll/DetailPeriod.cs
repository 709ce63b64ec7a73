using System;
using System.Collections.Generic;
using RalneVex.Bll.Enums;
using RalneVex.Bll.Shifts;

namespace RalneVex.Bll
{
    /// <summary>
    /// A detail period in a day of a employee.
    /// </summary>
    internal class DetailPeriod
    {
        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// Gets or sets the type of the detail period.
        /// </summary>
        /// <value>
        /// The type of the detail period.
        /// </value>
        public DetailPeriodType DetailPeriodType { get; set; } = DetailPeriodType.Rest;

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; set; } = -1;

        /// <summary>
        /// Gets or sets the infos.
        /// </summary>
        /// <value>
        /// The infos.
        /// </value>
        public List<Info> Infos { get; set; } = new List<Info>();

        /// <summary>
        /// Gets or sets the shift this detail period is part of.
        /// </summary>
        /// <value>
        /// The shift.
        /// </value>
        public Shift Shift { get; set; } = null;
    }
}
