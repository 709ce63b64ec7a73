using System;
using System.Collections.Generic;
using System.Linq;

namespace RalneVex.Data
{
    /// <summary>
    /// A schedule day contains all the information about a single day in a standard schedule.
    /// </summary>
    public class ScheduleDay
    {
        /// <summary>
        /// List of shifts on the day.
        /// </summary>
        public List<ShiftInfo> Shifts { get; } = new List<ShiftInfo>();

        /// <summary>
        /// Creates a schedule day.
        /// </summary>
        /// <param name="date">The date of the schedule day.</param>
        public ScheduleDay(DateTime date)
        {
            Date = date;
        }

        /// <summary>
        /// Gets or sets the date of the schedule day.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Returns the maximum error level of any result of this schedule.
        /// </summary>
        public int MaxErrorLevel
        {
            get
            {
                // ErrorLevel text that is not an integer counts as 0. Levels "2", "x" and "5" give
                // 5, and a null or empty list gives 0.
                return Results != null && Results.Any()
                    ? Results.Max(x => int.TryParse(x.ErrorLevel, out var number) ? number : 0)
                    : 0;
            }
        }

        /// <summary>
        /// Gets or sets a list of results of checks for a Wte schedule.
        /// </summary>
        public List<ResultMessage> Results { get; set; }

        /// <summary>
        /// Returns the shift information of the shift on a day
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public IEnumerable<string> GetShiftText(string format = "")
        {
            foreach (var shift in Shifts)
            {
                // "T" or "t" adds the shift type in parentheses after the times. Any other format
                // adds nothing.
                var optionalType = string.Equals(format, "T", StringComparison.OrdinalIgnoreCase)
                    ? $" ({shift.ShiftType})"
                    : "";
                // The "hh" format shows only the hours component, from 0 to 23. A time of 25:00 is
                // shown as "01:00".
                yield return $"{shift.StartTime:hh\\:mm}-{shift.EndTime:hh\\:mm}{optionalType}";
            }
        }
    }
}
