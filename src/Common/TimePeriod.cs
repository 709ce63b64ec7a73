using System;

namespace RalneVex.Common
{
    /// <inheritdoc />
    /// <summary>
    /// A TimePeriod class.
    /// </summary>
    /// <seealso cref="T:System.IComparable`1" />
    internal class TimePeriod : IComparable<TimePeriod>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:RalneVex.Common.TimePeriod" /> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public TimePeriod(TimeSpan start, TimeSpan end)
        {
            Start = start;
            // An end earlier than the start means the period runs past midnight: 22:00–06:00 is
            // stored as 22:00–30:00. An equal start and end stays zero-length and does not become
            // 24 hours. The public setters can bypass this normalisation.
            End = Start > end ? end + TimeSpan.FromDays(1) : end;
        }

        /// <summary>
        /// Gets or sets the end.
        /// </summary>
        /// <value>
        /// The end.
        /// </value>
        public TimeSpan End { get; set; }

        /// <summary>
        /// Gets a value indicating whether the shift ends on the next day.
        /// </summary>
        /// <value>
        ///   <c>true</c> if ends next day; otherwise, <c>false</c>.
        /// </value>
        public bool EndsNextDay => End > TimeSpan.FromDays(1);

        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        public TimeSpan Start { get; set; }

        /// <summary>
        /// Returns a value indicating whether this instance occurs in the specified time period.
        /// </summary>
        /// <param name="insideStart">The start.</param>
        /// <param name="insideEnd">The end.</param>
        /// <returns></returns>
        public bool FullyContains(TimeSpan insideStart, TimeSpan insideEnd)
        {
            // Both bounds are inclusive. The containing period is never shifted by a day, so in
            // 22:00–06:00 (End 30:00) the after-midnight period 01:00–02:00 is not contained,
            // because its start of 01:00 is before 22:00.
            var timePeriod = new TimePeriod(insideStart, insideEnd);
            return Start <= timePeriod.Start && timePeriod.Start <= End
                   && Start <= timePeriod.End && timePeriod.End <= End;
        }

        /// <summary>
        /// Returns a value indicating whether this instance has overlap the  specified other time period.
        /// </summary>
        /// <param name="otherStart">The start.</param>
        /// <param name="otherEnd">The end.</param>
        /// <returns></returns>
        public bool HasOverlapWith(TimeSpan otherStart, TimeSpan otherEnd)
        {
            var timePeriod = new TimePeriod(otherStart, otherEnd);
            // Bounds are inclusive, so periods that only touch, such as 08:00–12:00 and
            // 12:00–16:00, count as overlapping.
            return (timePeriod.Start <= Start) && (Start <= timePeriod.End)
                   || (timePeriod.Start <= End) && (Start <= timePeriod.End)
                   || (Start <= timePeriod.Start) && (timePeriod.Start <= End)
                   || (Start <= timePeriod.End) && (timePeriod.Start <= End);
        }

        /// <summary>
        /// Adds the specified TimePeriod
        /// </summary>
        /// <param name="timePeriod">The TimePeriod</param>
        /// <param name="shift">The shift</param>
        /// <returns></returns>
        public static TimePeriod operator +(TimePeriod timePeriod, TimeSpan shift)
        {
            // The result goes through the constructor again. Shifting by one day moves 01:00–01:30
            // to 25:00–25:30.
            return new TimePeriod(timePeriod.Start + shift, timePeriod.End + shift);
        }

        /// <summary>
        /// Returns a value indicating whether this instance occurs before.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool StartsBefore(TimePeriod other)
        {
            // Only the starts are compared; the ends are ignored.
            return Start < other.Start;
        }

        /// <inheritdoc />
        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other" /> in the sort order.  Zero This instance occurs in the same position in the sort order as <paramref name="other" />. Greater than zero This instance follows <paramref name="other" /> in the sort order.</returns>
        public int CompareTo(TimePeriod other)
        {
            // TimeSpan.CompareTo returns exactly -1, 0 or 1, so ties on the start fall through to
            // the ends, and the shorter period sorts first.
            switch (Start.CompareTo(other.Start))
            {
                case -1:
                    return -1;
                case 1:
                    return 1;
            }
            return End.CompareTo(other.End);
        }
    }
}
