using System;
using System.Collections.Generic;
using RalneVex.Bll.Enums;

namespace RalneVex.Bll
{
    /// <summary>
    /// A work schedule of an employee.
    /// </summary>
    internal class WorkSchedule
    {
        /// <summary>
        /// Gets or sets the employee.
        /// </summary>
        /// <value>
        /// The employee.
        /// </value>
        public Employee Employee { get; set; }

        /// <summary>
        /// Gets or sets the end day.
        /// </summary>
        /// <value>
        /// The end day.
        /// </value>
        public DateTime EndDay { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets the infos.
        /// </summary>
        /// <value>
        /// The infos.
        /// </value>
        public List<Info> Infos { get; set; } = new List<Info>();

        /// <summary>
        /// Gets or sets a value indicating whether the work schedule is rotating.
        /// </summary>
        /// <value>
        ///   <c>true</c> if rotating; otherwise, <c>false</c>.
        /// </value>
        public bool Rotating { get; set; }

        /// <summary>
        /// Gets or sets the start day.
        /// </summary>
        /// <value>
        /// The start day.
        /// </value>
        public DateTime StartDay { get; set; }

        /// <summary>
        /// Gets or sets the start day of a wte week.
        /// </summary>
        /// <value>
        /// The start day of the wte week.
        /// </value>
        public WeekDayType StartDayOfAtwWeek { get; set; } = WeekDayType.Sunday;

        /// <summary>
        /// Gets the start day of a wte week number.
        /// </summary>
        /// <value>
        /// The start day of wte week number.
        /// </value>
        public string StartDayOfAtwWeekNumber
        {
            get
            {
                // Maps the week start to a 1-based number as text: Sunday is "1" and Saturday is
                // "7". An enum value outside these seven falls back to "1", so the result is never
                // null or empty.
                switch (StartDayOfAtwWeek)
                {
                    case WeekDayType.Sunday:
                        return "1";
                    case WeekDayType.Monday:
                        return "2";
                    case WeekDayType.Tuesday:
                        return "3";
                    case WeekDayType.Wednesday:
                        return "4";
                    case WeekDayType.Thursday:
                        return "5";
                    case WeekDayType.Friday:
                        return "6";
                    case WeekDayType.Saturday:
                        return "7";
                    default:
                        return "1";
                }
            }
        }

        /// <summary>
        /// Gets the work day periods.
        /// </summary>
        /// <value>
        /// The work day periods.
        /// </value>
        public List<WorkDayPeriod> WorkDayPeriods { get; } = new List<WorkDayPeriod>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkSchedule"/> class.
        /// </summary>
        /// <param name="employee">The employee.</param>
        /// <param name="startDateTime">The start date time.</param>
        /// <param name="endDateTime">The end date time.</param>
        /// <param name="rotating">if set to <c>true</c> [rotating].</param>
        /// <exception cref="WteException"></exception>
        public WorkSchedule(Employee employee, DateTime startDateTime, DateTime endDateTime, bool rotating)
        {
            if (startDateTime > endDateTime)
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WorkSchedule", "WorkSchedule", "The start date must precede the end date.");
            // TimeSpan.Days drops the time of day, so the count uses the full date-times, not the
            // stripped dates. Monday 00:00 to Sunday 00:00 gives 6 + 1 = 7 and passes. Monday
            // 23:00 to the following Sunday 01:00 gives 5 days 2 hours, counts as 6, and is
            // rejected even though it covers seven dates.
            if (endDateTime.Subtract(startDateTime).Days + 1 < 7)
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WorkSchedule", "WorkSchedule", "The Work schedule must contain at least 7 days.");
            // Only multiples of 7 pass: 14 days is accepted and 10 is rejected.
            if ((endDateTime.Subtract(startDateTime).Days + 1) % 7 != 0)
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WorkSchedule", "WorkSchedule", "The Work schedule must contain whole weeks.");

            Id = 1;
            // The employee is checked after the dates, so a bad range is reported first even when
            // employee is null.
            Employee = employee ?? throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WorkSchedule", "WorkSchedule", "The employee is null.");
            // Times of day are removed here. The loop below therefore makes one WorkDayPeriod per
            // calendar date, from StartDay to EndDay inclusive.
            StartDay = startDateTime.Date;
            EndDay = endDateTime.Date;
            Rotating = rotating;
            for (var day = StartDay; day <= EndDay; day = day.AddDays(1))
            {
                var workDayPeriod = new WorkDayPeriod
                {
                    Employee = employee,
                    Date = day
                };
                 
                AddWorkDayPeriod(workDayPeriod);
            }
        }

        /// <summary>
        /// Adds the work day period to the work Schedule.
        /// </summary>
        /// <param name="workDayPeriod">The work day period.</param>
        public void AddWorkDayPeriod(WorkDayPeriod workDayPeriod)
        {
            workDayPeriod.WorkSchedule = this;
            WorkDayPeriods.Add(workDayPeriod);
        }
    }
}
