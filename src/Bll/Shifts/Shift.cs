/*
 * Base for shifts, holding start and end as times of day, detail periods and infos; each subclass
 * names its kind through GetShiftType.
 */
using System;
using System.Collections.Generic;

namespace RalneVex.Bll.Shifts
{
    internal abstract class Shift : IComparable<Shift>
    {
        protected Shift()
        {
        }

        public TimeSpan EndTime { get; set; }

        public TimeSpan StartTime { get; set; }

        public WorkDayPeriod WorkDayPeriod { get; set; }

        /// <summary>
        /// Ordering uses start time only, so two shifts that start together compare as equal.
        /// </summary>
        public int CompareTo(Shift shift)
        {
            return this.StartTime.CompareTo(shift.StartTime);
        }

        public List<DetailPeriod> DetailPeriods { get; set; } = new List<DetailPeriod>();

        public List<Info> Infos { get; set; } = new List<Info>();

        public abstract string GetShiftType();
    }
}
