using System;

namespace RalneVex.Data
{
    /// <summary>
    /// The info of a shift on a given day.
    /// </summary>
    public class ShiftInfo : IComparable<ShiftInfo>
    {
        /// <summary>
        /// Creates a shift info.
        /// </summary>
        /// <param name="startTime">The start time of the shift</param>
        /// <param name="endTime">The end time of the shift</param>
        /// <param name="shiftType">The type of shift</param>
        /// <param name="wteCode">The wte code for the shift</param>
        public ShiftInfo(TimeSpan startTime, TimeSpan endTime, ShiftType shiftType, string wteCode)
        {
            // The break times are not set here. They stay at TimeSpan.MinValue, the default used
            // when no break is planned.
            StartTime = startTime;
            EndTime = endTime;
            ShiftType = shiftType;
            WteCode = wteCode;
        }

        /// <summary>
        /// Gets or sets the (planned) break start time. (optional)
        /// </summary>
        public TimeSpan BreakStartTime { get; set; } = TimeSpan.MinValue;

        /// <summary>
        /// Gets or sets the (planned) break end time. (optional)
        /// </summary>
        public TimeSpan BreakEndTime { get; set; } = TimeSpan.MinValue;

        /// <summary>
        /// Gets or sets the end time of the shift.
        /// </summary>
        public TimeSpan EndTime { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ShiftType"/> of the shift.
        /// </summary>
        public ShiftType ShiftType { get; set; }

        /// <summary>
        /// Gets or sets the start time of the shift.
        /// </summary>
        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// Gets or sets the wte code
        /// </summary>
        public string WteCode { get; set; }

    /// <summary>
    /// Compares one shift info object to another and returns an indication of their relative values.
    /// </summary>
    /// <param name="shiftInfo"></param>
    /// <returns></returns>
        public int CompareTo(ShiftInfo shiftInfo)
        {
            // Only StartTime is compared, so shifts with equal starts compare as 0 whatever their
            // end or type, and List.Sort may reorder them. A shift given as 00:30 sorts before one
            // at 23:00.
            return StartTime.CompareTo(shiftInfo.StartTime);
        }
    }
}
