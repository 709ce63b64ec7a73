/*
 * Inserts one automatic break into a normal shift, centred on the shift's midpoint. It picks one
 * of three break tiers by how long the shift runs. For each tier, the company config supplies an
 * enable flag, a duration threshold and a break length. The chosen break goes to the shift's
 * InsertBreak, which also rebuilds the shift's detail periods.
 */
using System;

namespace RalneVex.Bll.Extensions
{
    internal static class CompanyExtensions
    {
        public static void InsertAutoBreak(this Company company, Shifts.NormalShift normalShift, bool paid,
            bool consignated)
        {
            var autoBreakIndex = 0;

            TimeSpan workDuration;

            // An end at or before the start is read as crossing midnight: 22:00–06:00 gives 06:00
            // + 24h − 22:00 = 8h, and equal start and end give 24h.
            if (normalShift.StartTime < normalShift.EndTime)
            {
                workDuration = normalShift.EndTime - normalShift.StartTime;
            }
            else
            {
                workDuration = normalShift.EndTime + TimeSpan.FromDays(1) - normalShift.StartTime;
            }

            // Half the duration is taken in whole minutes, truncated, so 8h31m gives 255 minutes.
            // The 22:00 shift above has its middle at 26:00, which is wrapped back to 02:00.
            var shiftMiddle = new TimeSpan(0, (int)(workDuration.TotalMinutes / 2), 0);
            shiftMiddle = normalShift.StartTime.Add(shiftMiddle);
            if (shiftMiddle >= TimeSpan.FromDays(1))
            {
                shiftMiddle -= TimeSpan.FromDays(1);
            }

            if (company.Config.AutoBreak1)
            {
                if (workDuration > company.Config.ShiftDuration1)
                {
                    autoBreakIndex = 1;
                }
            }

            // Tier 2 replaces tier 1 only when its threshold is the higher one; with tier 1
            // disabled, it applies on its own threshold.
            if (company.Config.AutoBreak2)
            {
                if (workDuration > company.Config.ShiftDuration2)
                {
                    if (!company.Config.AutoBreak1 || (company.Config.AutoBreak1 &&
                                                       company.Config.ShiftDuration2 > company.Config.ShiftDuration1))
                    {
                        autoBreakIndex = 2;
                    }
                }
            }

            if (company.Config.AutoBreak3)
            {
                if (workDuration > company.Config.ShiftDuration3)
                {
                    // Tier 3 is taken outright when no tier was chosen yet. Otherwise it replaces
                    // the chosen tier only when its threshold is higher than that tier's
                    // threshold.
                    switch (autoBreakIndex)
                    {
                        case 0:
                            autoBreakIndex = 3;
                            break;
                        case 1:
                        {
                            if (company.Config.ShiftDuration3 > company.Config.ShiftDuration1)
                            {
                                autoBreakIndex = 3;
                            }

                            break;
                        }
                        case 2:
                        {
                            if (company.Config.ShiftDuration3 > company.Config.ShiftDuration2)
                            {
                                autoBreakIndex = 3;
                            }

                            break;
                        }
                        default:
                        {
                            autoBreakIndex = 3;
                            break;
                        }
                    }
                }
            }

            TimeSpan startTime;
            TimeSpan endTime;
            switch (autoBreakIndex)
            {
                case 1:
                {
                    // The break is centred on the midpoint using half its length in whole minutes,
                    // so a 30-minute break around 02:00 runs 01:45–02:15.
                    startTime = shiftMiddle - new TimeSpan(0, (int)company.Config.BreakDuration1.TotalMinutes / 2, 0);
                    endTime = startTime.Add(company.Config.BreakDuration1);
                    break;
                }
                case 2:
                {
                    startTime = shiftMiddle - new TimeSpan(0, (int)company.Config.BreakDuration2.TotalMinutes / 2, 0);
                    endTime = startTime.Add(company.Config.BreakDuration2);
                    break;
                }
                case 3:
                {
                    startTime = shiftMiddle - new TimeSpan(0, (int)company.Config.BreakDuration3.TotalMinutes / 2, 0);
                    endTime = startTime.Add(company.Config.BreakDuration3);
                    break;
                }
                // A shift that exceeds no enabled threshold gets no automatic break.
                case 0:
                    return;
                default:
                    throw new ArgumentOutOfRangeException("break");
            }

            // A break that starts or ends exactly at 00:00 is not inserted. Passing true marks the
            // break as automatic; the paid and consignated flags come from the caller.
            if (startTime != TimeSpan.Zero && endTime != TimeSpan.Zero)
            {
                normalShift.InsertBreak(startTime, endTime, true, paid, consignated);
            }
        }
    }
}
