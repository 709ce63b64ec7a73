/*
 * Maintains a normal shift's breaks and the ordered timeline of detail periods derived from them.
 * InsertBreak adds a break only if it overlaps no existing break. It then calls
 * CreateAllDetailPeriods, which rebuilds the whole timeline from the shift times and the sorted
 * breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalneVex.Bll.Enums;
using RalneVex.Bll.Shifts;
using RalneVex.Common;

namespace RalneVex.Bll.Extensions
{
    internal static class ShiftExtensions
    {
        public static void CreateAllDetailPeriods(this NormalShift normalShift)
        {
            // Sorting first keeps the Work/Break sequence chronological, whatever order the breaks
            // were added in.
            normalShift.Breaks.Sort();
            var id = 0;
            var shiftEnd = new TimePeriod(normalShift.StartTime, normalShift.EndTime).End;
            // Each period carries only a start time and a sequential id from 1; it lasts until the
            // next period begins.
            var detailPeriods = new List<DetailPeriod>
            {
                new DetailPeriod {Id = ++id, StartTime = normalShift.StartTime, DetailPeriodType = DetailPeriodType.Work, Shift = normalShift}
            };
            foreach (var breakNew in normalShift.Breaks)
            {
                // The break's flags are stored as lowercase "true" or "false" text.
                detailPeriods.Add(new DetailPeriod
                {
                    Id = ++id, StartTime = breakNew.StartTime, DetailPeriodType = DetailPeriodType.Break, Shift = normalShift,
                    Infos = new List<Info> {
                        new Info {Name = "consignated", Value = breakNew.Consignated.ToString().ToLower()},
                        new Info {Name = "paid", Value = breakNew.Paid.ToString().ToLower()}} });
                // No Work period follows a break that does not end before the shift end.
                if (new TimePeriod(normalShift.StartTime, breakNew.EndTime).End < shiftEnd)
                    detailPeriods.Add(new DetailPeriod { Id = ++id, StartTime = breakNew.EndTime, DetailPeriodType = DetailPeriodType.Work, Shift = normalShift });
            }

            // With no breaks, MinValue lets the shift end become the rest start.
            var lastBreakEnd = normalShift.Breaks.Any() ? normalShift.Breaks.Max(x => new TimePeriod(normalShift.StartTime, x.EndTime).End) : TimeSpan.MinValue;
            // Whole days are stripped from the rest start, so 30:00 becomes 06:00.
            var restStartTime = new[]{lastBreakEnd, shiftEnd }.Max();
            detailPeriods.Add(new DetailPeriod {
                Id = ++id,
                StartTime = restStartTime - TimeSpan.FromDays(restStartTime.Days),
                DetailPeriodType = DetailPeriodType.Rest,
                Shift = normalShift
            });

            normalShift.DetailPeriods = detailPeriods;
        }

        public static void InsertBreak(this NormalShift normalShift, TimeSpan startTime, TimeSpan endTime, bool autoBreak, bool paid,
            bool consignated)
        {
            var breakNew = new Break
            {
                StartTime = startTime,
                EndTime = endTime,
                AutoBreak = autoBreak,
                Paid = paid,
                Consignated = consignated
            };
            // An overlapping break is dropped silently, leaving the breaks and the timeline
            // unchanged.
            if (normalShift.Breaks.Any(x => new TimePeriod(x.StartTime, x.EndTime).HasOverlapWith(breakNew.StartTime, breakNew.EndTime)))
            {
                return;
            }

            normalShift.AddBreak(breakNew);
            normalShift.CreateAllDetailPeriods();
        }
    }
}
