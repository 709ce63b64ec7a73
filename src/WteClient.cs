/*
 * Turns a planning of people and their shifts into an in-memory company model, sends it for
 * evaluation over SOAP, and writes the returned check results back onto the same people. The
 * expected call order is Initialize, then AddEvaluationData, then Evaluate. Initialize fills the
 * configuration that later steps read. AddEvaluationData builds one employee per person with
 * shifts and stamps the person with the employee's id, which Evaluate uses to map the results
 * back. Each shift is split into detail periods: a list of start times where each entry lasts
 * until the next entry's start and the last entry only marks the end. Job calls are placed into a
 * consignation, availability or attainability shift and relabel the detail periods they cover as
 * work inside rest, break or work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using NLog;
using RalneVex.Bll;
using RalneVex.Bll.Enums;
using RalneVex.Bll.Extensions;
using RalneVex.Bll.Results;
using RalneVex.Bll.Shifts;
using RalneVex.Common;
using RalneVex.Data;
using RalneVex.XmlIn;
using RalneVex.XmlOut;

namespace RalneVex
{
    /// <summary>
    /// Holds one Company per client; every method below reads or changes that single company, so
    /// the data of one AddEvaluationData and Evaluate cycle lives in this instance.
    /// </summary>
    public class WteClient
    {
        /// <summary>
        /// Shared by all instances; used for the initialization trace and for result dates that
        /// cannot be parsed.
        /// </summary>
        private static readonly Logger MyLogger = LogManager.GetCurrentClassLogger();

        #region Constructor

        /// <summary>
        /// Creates an empty company model; settings come later from Initialize and employees from
        /// AddEvaluationData.
        /// </summary>
        public WteClient(string companyName)
        {
            Company = new Company(companyName);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Serialized evaluation result; the null-conditional chain yields null instead of throwing
        /// when no result has been stored.
        /// </summary>
        public string EvaluationResultXmlString => Company?.EvaluationResultXml?.ToString();

        /// <summary>
        /// The single model that collects employees, configuration and evaluation results;
        /// internal, so only this assembly can reach it.
        /// </summary>
        internal Bll.Company Company { get; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Adds the evaluation data of all people who have shifts.
        ///     Call method "Evaluate" afterwards to evaluate the data.
        /// </summary>
        public void AddEvaluationData(WteEvaluationData wteEvaluationData)
        {
            // Only people with at least one shift in any schedule day are turned into employees;
            // the rest get no Id and later receive no results.
            foreach (Person person in wteEvaluationData.People.Where(x=>x.Schedule.SelectMany(y=>y.Shifts).Any()))
            {
                AddEvaluationDataPerson(person, wteEvaluationData.ScheduleStartDate, wteEvaluationData.ScheduleEndDate);
            }
        }

        /// <summary>
        /// Sends everything added so far for evaluation and then copies the results onto the given
        /// data. Pass the same WteEvaluationData that was used with AddEvaluationData, since people
        /// are matched by the Id set there.
        /// </summary>
        public async System.Threading.Tasks.Task<WteEvaluationData> Evaluate(WteEvaluationData wteEvaluationData)
        {
            // ConfigureAwait(false) lets the continuation run on any thread, so nothing after this
            // line may depend on the caller's synchronization context.
            await EvaluateXml().ConfigureAwait(false);
            return UpdateWteEvaluationDataFromEmployees(wteEvaluationData);
        }
        
        /// <summary>
        /// Only stores the settings and does not check them; the empty checks happen in
        /// EvaluateXml. AutoBreaks and RotatingSchedule are read while data is added, so call this
        /// before AddEvaluationData.
        /// </summary>
        public void Initialize(string url, string username, string password, bool autoBreaks, bool rotating)
        {
            Company.Config.WteSoapUrl = url;
            Company.Config.WteSoapUsername = username;
            Company.Config.WteSoapPassword = password;
            Company.Config.AutoBreaks = autoBreaks;
            Company.Config.RotatingSchedule = rotating;

            MyLogger.Trace("WteClient has been initialized.");

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds a break to a normal shift unless either argument is null or the break overlaps an
        /// existing break. The breaks are then resorted and the detail periods rebuilt.
        /// </summary>
        private void AddBreak(NormalShift normalShift, Break @break)
        {
            if (normalShift == null || @break == null)
            {
                return;
            }

            // A break that overlaps any existing break is ignored without notice.
            if (normalShift.Breaks.Any(x => new TimePeriod(x.StartTime, x.EndTime).HasOverlapWith(@break.StartTime, @break.EndTime)))
            {
                return;
            }

            normalShift.AddBreak(@break);
            // Sorting keeps the breaks in time order before the detail periods are rebuilt from
            // them.
            normalShift.Breaks.Sort();
            normalShift.CreateAllDetailPeriods();
        }

        /// <summary>
        /// Attaches a detail period to a shift and sets its back reference first, so the period
        /// points at the shift whose list holds it.
        /// </summary>
        private static void AddDetailPeriod(Shift shift, DetailPeriod detailPeriod)
        {
            detailPeriod.Shift = shift;
            shift.DetailPeriods.Add(detailPeriod);
        }

        /// <summary>
        /// Retry for a job call that did not overlap the period as given. Its times are moved
        /// forward by one day, and when that copy overlaps, it is handled like
        /// AddDetailPeriodWithOverlap. iPeriodCounter is advanced past any entries inserted.
        /// </summary>
        private static void AddDetailPeriodWithoutOverlap(ref List<DetailPeriod> detailPeriods, TimeSpan startAdditionalWork, TimeSpan endAdditionalWork, TimeSpan startPeriod, TimeSpan endPeriod, ref int iPeriodCounter)
        {
            // Add 1 Day so we can compare the two TimeSpans without errors
            var addWorkStartNextDay = startAdditionalWork + new TimeSpan(1, 0, 0, 0);
            // Adding one day lets a job call be compared with periods whose times count past 24
            // hours.
            var addWorkEndNextDay = endAdditionalWork + new TimeSpan(1, 0, 0, 0);

            // Nothing to do when even the shifted job call misses this period; the caller moves on
            // to the next one.
            if (!new TimePeriod(addWorkStartNextDay, addWorkEndNextDay).HasOverlapWith(startPeriod, endPeriod))
            {
                return;
            }

            var additionalWork = new TimePeriod(addWorkStartNextDay, addWorkEndNextDay);
            var period = new TimePeriod(startPeriod, endPeriod);

            var startEndAdditionalWork = GetStartAndEndAdditionalWorkInPeriod(additionalWork, period);

            var (startTimeAddWork, endTimeAddWork) = (startEndAdditionalWork.Start, startEndAdditionalWork.End);

            // Check result if jobcall is inside of period
            if (Util.TimeInsideTime(ref startTimeAddWork, ref endTimeAddWork, startPeriod, endPeriod) != 0)
            {
                // Additional work is outside of period
                return;
            }

            // Check if startTimeAddWork and endTimeAddWork are the same as the period-start / endtime
            // If that happens, only switch the period type
            if (startTimeAddWork == startPeriod && endTimeAddWork == endPeriod)
            {
                // Switch the type of the current detail period
                detailPeriods[iPeriodCounter].DetailPeriodType = AdjustDetailPeriodType(detailPeriods[iPeriodCounter].DetailPeriodType);
            }
            else
            {
                // Start or end of additional work is in period
                detailPeriods = InsertDetailPeriods(startTimeAddWork, endTimeAddWork, iPeriodCounter, out var addToPeriodCounter, detailPeriods);

                // Adjust the counter depending on detail period type
                iPeriodCounter += addToPeriodCounter;
            }

        }

        /// <summary>
        /// Marks the part of a detail period that an overlapping job call covers. When the job call
        /// covers the whole period, its type is switched in place; otherwise new boundaries are
        /// inserted. Both paths keep the list sorted by start time.
        /// </summary>
        private static void AddDetailPeriodWithOverlap(ref List<DetailPeriod> detailPeriods, TimeSpan startAdditionalWork, TimeSpan endAdditionalWork, TimeSpan startPeriod, TimeSpan endPeriod, ref int iPeriodCounter)
        {
            var additionalWork = new TimePeriod(startAdditionalWork, endAdditionalWork);
            var period = new TimePeriod(startPeriod, endPeriod);

            var startEndAdditionalWork = GetStartAndEndAdditionalWorkInPeriod(additionalWork, period);

            var (startTimeAddWork, endTimeAddWork) = (startEndAdditionalWork.Start, startEndAdditionalWork.End);

            // Check result if jobcall is inside of period
            if (Util.TimeInsideTime(ref startTimeAddWork, ref endTimeAddWork, startPeriod, endPeriod) != 0)
            {
                // Additional work is outside of period
                return;
            }

            // Check if startTimeAddWork and endTimeAddWork are the same as the period-start / endtime
            // If that happens, only switch the period type
            if (startTimeAddWork == startPeriod && endTimeAddWork == endPeriod)
            {
                // Switch the type of the current detail period

                switch (detailPeriods[iPeriodCounter].DetailPeriodType)
                {
                    case DetailPeriodType.Break:
                        detailPeriods[iPeriodCounter].DetailPeriodType = DetailPeriodType.WorkInBreak;
                        break;
                    case DetailPeriodType.Rest:
                        detailPeriods[iPeriodCounter].DetailPeriodType = DetailPeriodType.WorkInRest;
                        break;
                    case DetailPeriodType.Work:
                        detailPeriods[iPeriodCounter].DetailPeriodType = DetailPeriodType.WorkInWork;
                        break;
                    case DetailPeriodType.WorkInRest:
                    // Periods already marked as work stay unchanged, so a second job call on the
                    // same period changes nothing.
                    case DetailPeriodType.WorkInBreak:
                    case DetailPeriodType.WorkInWork:
                        break;
                    default:
                        // Any other type stops processing with an exception instead of being
                        // skipped.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // Start or end of additional work is in period
                detailPeriods = InsertDetailPeriods(startTimeAddWork, endTimeAddWork, iPeriodCounter, out var addToPeriodCounter, detailPeriods);

                // Adjust the counter depending on detail period type
                iPeriodCounter += addToPeriodCounter;
            }
        }

        /// <summary>
        /// Builds one employee from a person, registers it with the company and gives it a work
        /// schedule for the planning range before the shifts are added.
        /// </summary>
        private void AddEvaluationDataPerson(Person person, DateTime scheduleStartDate, DateTime scheduleEndDate)
        {
            var employee = new Employee
            {
                LastName = person.LastName,
                PrefixLastName = person.PrefixLastName,
                Number = person.Number,
                FirstName = person.FirstName
            };

            var id = Company.AddEmployee(employee);

            // The id returned by the company is written back to the person;
            // UpdateWteEvaluationDataFromEmployees relies on it to find the person for each
            // employee.
            person.Id = id;

            // RotatingSchedule is read here, so Initialize must already have run for the setting
            // to apply.
            employee.WorkSchedule = new WorkSchedule(employee, scheduleStartDate, scheduleEndDate, Company.Config.RotatingSchedule);

            foreach (var scheduleDay in person.Schedule)
            {
                // Ordering on the bool puts job calls after all other shifts of the day, since
                // false sorts before true. The shift that hosts a job call therefore already
                // exists when InsertJobCall looks for it.
                foreach (var shift in scheduleDay.Shifts.OrderBy(x => x.ShiftType == ShiftType.JobCall))
                {
                    AddEvaluationDataShift(employee, scheduleDay, shift);
                }
            }
        }

        /// <summary>
        /// Dispatches a shift to the insert method for its type, in the work day of the schedule
        /// that has the same date.
        /// </summary>
        private void AddEvaluationDataShift(Employee employee, ScheduleDay scheduleDay, ShiftInfo shift)
        {
            var workDayPeriod = employee.WorkSchedule?.WorkDayPeriods.FirstOrDefault(x => x.Date == scheduleDay.Date);

            switch (shift.ShiftType)
            {
                case ShiftType.Normal:
                    // An explicit break is used only when both break times are zero or positive
                    // and the shift has no code. For example, a coded shift with a valid break
                    // goes through the overload without a break, where only an automatic break can
                    // be added.
                    if (shift.BreakStartTime >= TimeSpan.Zero && shift.BreakEndTime >= TimeSpan.Zero && string.IsNullOrEmpty(shift.WteCode))
                    {
                        InsertNormalShift(workDayPeriod, shift.StartTime, shift.EndTime, shift.BreakStartTime, shift.BreakEndTime, shift.WteCode);
                    }
                    else
                    {
                        InsertNormalShift(workDayPeriod, shift.StartTime, shift.EndTime, shift.WteCode);
                    }

                    break;
                case ShiftType.AttainabilityShift:
                    InsertAttainabilityShift(workDayPeriod, shift.StartTime, shift.EndTime);
                    break;
                case ShiftType.AvailabilityShift:
                    InsertAvailabilityShift(workDayPeriod, shift.StartTime, shift.EndTime);
                    break;
                case ShiftType.Consignation:
                    InsertConsignation(workDayPeriod, shift.StartTime, shift.EndTime);
                    break;
                case ShiftType.JobCall:
                    InsertJobCall(workDayPeriod, shift.StartTime, shift.EndTime);
                    break;
                default:
                    // An unknown shift type ends the run with an exception instead of being
                    // skipped.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Applies each job call to the detail periods it touches and returns the resulting list.
        /// That list may be a new instance, so callers must store the return value.
        /// </summary>
        private static List<DetailPeriod> AddJobCalls(List<DetailPeriod> detailPeriods, IReadOnlyCollection<JobCall> jobCalls)
        {
            // With no job calls the input list is returned untouched.
            if (jobCalls.Count <= 0)
            {
                return detailPeriods;
            }

            foreach (var jobCall in jobCalls)
            {
                var startAdditionalWork = jobCall.StartTime;
                var endAdditionalWork = jobCall.EndTime;

                // The scan restarts at the first period for every job call, because the previous
                // job call may have inserted entries.
                var iPeriodCounter = 0;

                // Each pass looks at one period, from entry iPeriodCounter to the start of the
                // next entry. The last entry only marks the end, so the loop stops at Count - 2.
                while (iPeriodCounter <= detailPeriods.Count - 2)
                {
                    var startPeriod = detailPeriods[iPeriodCounter].StartTime;
                    var endPeriod = detailPeriods[iPeriodCounter + 1].StartTime;

                    if (new TimePeriod(startAdditionalWork, endAdditionalWork).HasOverlapWith(startPeriod, endPeriod))
                    {
                        // Both helpers take the list and the counter by ref. They may replace the
                        // list and move the counter past entries they inserted, so the scan does
                        // not revisit them.
                        AddDetailPeriodWithOverlap(ref detailPeriods, startAdditionalWork, endAdditionalWork, startPeriod, endPeriod, ref iPeriodCounter);
                    }
                    else
                    {
                        AddDetailPeriodWithoutOverlap(ref detailPeriods, startAdditionalWork, endAdditionalWork, startPeriod, endPeriod, ref iPeriodCounter);
                    }

                    // Example: periods 08:00 Rest and an end entry at 12:00, job call 09:00–10:00
                    // at counter 0. This yields four entries and the counter becomes 2, then 3
                    // here, which ends the loop because 3 > 4 - 2.
                    iPeriodCounter++;
                }
            }

            return detailPeriods;
        }

        /// <summary>
        /// Adds an employee-level check result from a checkresult node. Missing attributes become
        /// null, except the comment, which becomes an empty string.
        /// </summary>
        private static void AddResultsToEmployee(Employee employee, XmlNode xmlNode)
        {
            var evaluatorCode = xmlNode.Attributes?["evaluatorcode"]?.Value;
            var subEvaluatorCode = xmlNode.Attributes?["subevaluatorcode"]?.Value;
            var type = xmlNode.Attributes?["type"]?.Value;
            var errorLevel = xmlNode.Attributes?["level"]?.Value;
            var comment = xmlNode.Attributes?["comment"]?.Value ?? "";

            // Type strings are matched exactly and case-sensitively; anything else, including a
            // missing type, gives Unknown.
            var resultType = type switch
            {
                "INFO" => ResultType.Info,
                "WARNING" => ResultType.Warning,
                "ERROR" => ResultType.Error,
                "COUNT" => ResultType.Count,
                "AVERAGE" => ResultType.Average,
                "PERCENTAGE" => ResultType.Percentage,
                _ => ResultType.Unknown,
            };

            // Unknown results are dropped without logging.
            if (resultType == ResultType.Unknown)
            {
                return;
            }

            var resultOfEmployee = new ResultOfEmployee
            {
                ResultType = resultType,
                ResultText = comment
            };
            employee.ResultSchedule.AddResultOfEmployee(resultOfEmployee);

            resultOfEmployee.EvaluatorCode = evaluatorCode;
            resultOfEmployee.SubEvaluatorCode = subEvaluatorCode;
            resultOfEmployee.ErrorLevel = errorLevel;
        }

        /// <summary>
        /// Adds the day-level check results of one period node of a planned schedule to the result
        /// day with the parsed date.
        /// </summary>
        private static void AddResultsToEmployee(Employee employee, string dateString, IEnumerable<XmlNode> checkResults)
        {
            // The date must match dd-MM-yyyy exactly under the invariant culture. Otherwise the
            // period and all its results are logged as an error and skipped.
            if (!DateTime.TryParseExact(dateString, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var date))
            {
                MyLogger.Error("Invalid date: \"" + dateString + "\" xml: " + string.Join("", checkResults.Select(x => x.OuterXml)));
                return;
            }

            // Looks up the result day created by InsertResultSchedule; a date outside that range
            // drops the results without notice.
            var resultDayPeriod = employee?.ResultSchedule?.ResultDayPeriods.FirstOrDefault(x => x.Date == date);

            if (resultDayPeriod == null)
            {
                return;
            }

            foreach (var xmlNode in checkResults)
            {
                var evaluatorCode = xmlNode.Attributes?["evaluatorcode"]?.Value;
                var subEvaluatorCode = xmlNode.Attributes?["subevaluatorcode"]?.Value;
                var type = xmlNode.Attributes?["type"]?.Value;
                var errorLevel = xmlNode.Attributes?["level"]?.Value;
                var comment = xmlNode.Attributes?["comment"]?.Value;

                // Unlike the employee-level overload, a missing comment stays null here.
                var resultType = GetResultType(type);

                if (resultType == ResultType.Unknown)
                {
                    continue;
                }

                var resultOfDay = new ResultOfDay
                {
                    ResultType = resultType,
                    ResultText = comment,
                    EvaluatorCode = evaluatorCode,
                    SubEvaluatorCode = subEvaluatorCode,
                    ErrorLevel = errorLevel
                };

                resultDayPeriod.AddResultOfDay(resultOfDay);
                
            }
        }

        /// <summary>
        /// Maps a detail period type to its work-inside variant. Types that are already work-inside
        /// map to themselves, so applying it twice changes nothing; for example, Rest becomes
        /// WorkInRest, and WorkInRest stays WorkInRest.
        /// </summary>
        private static DetailPeriodType AdjustDetailPeriodType(DetailPeriodType detailPeriodType)
        {
            switch (detailPeriodType)
            {
                case DetailPeriodType.Break:
                case DetailPeriodType.WorkInBreak:
                    return DetailPeriodType.WorkInBreak;

                case DetailPeriodType.Rest:
                case DetailPeriodType.WorkInRest:
                    return DetailPeriodType.WorkInRest;

                case DetailPeriodType.Work:
                case DetailPeriodType.WorkInWork:// wenn work schon in host drin kann passieren
                    return DetailPeriodType.WorkInWork;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Rebuilds a consignation's detail periods from scratch: a Rest entry at its start, a
        /// WorkInRest entry at each job call start, a Rest entry at each job call end, and a final
        /// entry at its end. Example: consignation 18:00–23:00 with job call 19:00–20:00 gives
        /// 18:00 Rest, 19:00 WorkInRest, 20:00 Rest, 23:00 Rest, with Ids 1 to 4. The entries are
        /// in order only when JobCalls is sorted, which InsertJobCall ensures first.
        /// </summary>
        private static void CreateAllDetailPeriods(Consignation consignation)
        {
            var id = 0;
            consignation.DetailPeriods = new List<DetailPeriod>();

            consignation.DetailPeriods.Add(new DetailPeriod
            { Id = ++id, StartTime = consignation.StartTime, DetailPeriodType = DetailPeriodType.Rest, Shift = consignation });

            if (consignation.JobCalls.Count > 0)
            {
                foreach (var jobCall in consignation.JobCalls)
                {
                    consignation.DetailPeriods.Add(new DetailPeriod
                    { Id = ++id, StartTime = jobCall.StartTime, DetailPeriodType = DetailPeriodType.WorkInRest, Shift = consignation });
                    consignation.DetailPeriods.Add(new DetailPeriod
                    { Id = ++id, StartTime = jobCall.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = consignation });
                }
            }
            consignation.DetailPeriods.Add(new DetailPeriod
            { Id = ++id, StartTime = consignation.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = consignation });
        }

        /// <summary>
        /// Rebuilds an availability shift's detail periods. It adds a Rest start, then either a
        /// Rest end or the normal shift's periods, then a Rest end if those periods do not reach
        /// the shift end, and finally any job calls through AddJobCalls.
        /// </summary>
        private static void CreateAllDetailPeriods(AvailabilityShift availabilityShift)
        {
            var id = 0;
            availabilityShift.DetailPeriods = new List<DetailPeriod>();

            availabilityShift.DetailPeriods.Add(new DetailPeriod
            { Id = ++id, StartTime = availabilityShift.StartTime, DetailPeriodType = DetailPeriodType.Rest, Shift = availabilityShift });

            // Without a normal shift the availability is a single Rest period from start to end.
            if (availabilityShift.NormalShift == null)
            {
                availabilityShift.DetailPeriods.Add(new DetailPeriod
                { Id = ++id, StartTime = availabilityShift.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = availabilityShift });
            }
            else
            {
                // The normal shift's own DetailPeriod objects are renumbered and attached here
                // rather than copied, so their Id and Shift change for the normal shift as well.
                foreach (var detailPeriod in availabilityShift.NormalShift.DetailPeriods)
                {
                    // When the first normal period starts together with the shift, the leading
                    // Rest entry would be empty, so it is removed and its Id reused. For example,
                    // shift and normal shift both starting at 08:00 give the normal period Id 1.
                    if (detailPeriod.Equals(availabilityShift.NormalShift.DetailPeriods[0]))
                    {
                        if (detailPeriod.StartTime == availabilityShift.DetailPeriods[0].StartTime)
                        {
                            availabilityShift.DetailPeriods.Remove(availabilityShift.DetailPeriods[0]);
                            id--;
                        }
                    }
                    detailPeriod.Id = ++id;
                    AddDetailPeriod(availabilityShift, detailPeriod);
                }

                // An end entry is added only when the last copied entry does not already sit at
                // the shift end, so the list never ends with a duplicate boundary.
                if (availabilityShift.DetailPeriods[availabilityShift.DetailPeriods.Count - 1].StartTime != availabilityShift.EndTime)
                {
                    availabilityShift.DetailPeriods.Add(new DetailPeriod
                    { Id = ++id, StartTime = availabilityShift.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = availabilityShift });
                }
            }

            // Add JobCalls
            if (availabilityShift.JobCalls.Count == 0)
            {
                return;
            }

            // Job calls are laid over the finished list, so they can turn normal work into
            // WorkInWork as well as rest into WorkInRest.
            availabilityShift.DetailPeriods = AddJobCalls(availabilityShift.DetailPeriods, availabilityShift.JobCalls);
        }

        /// <summary>
        /// Same construction as for an availability shift: Rest start, the normal shift's periods
        /// or a Rest end, a closing Rest entry when needed, then the job calls.
        /// </summary>
        private static void CreateAllDetailPeriods(AttainabilityShift attainabilityShift)
        {
            var id = 0;
            attainabilityShift.DetailPeriods = new List<DetailPeriod>();

            attainabilityShift.DetailPeriods.Add(new DetailPeriod
            { Id = ++id, StartTime = attainabilityShift.StartTime, DetailPeriodType = DetailPeriodType.Rest, Shift = attainabilityShift });

            if (attainabilityShift.NormalShift == null)
            {
                attainabilityShift.DetailPeriods.Add(new DetailPeriod
                { Id = ++id, StartTime = attainabilityShift.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = attainabilityShift });
            }
            else
            {
                foreach (var detailPeriod in attainabilityShift.NormalShift.DetailPeriods)
                {
                    if (detailPeriod.Equals(attainabilityShift.NormalShift.DetailPeriods[0]))
                    {
                        if (detailPeriod.StartTime == attainabilityShift.DetailPeriods[0].StartTime)
                        {
                            attainabilityShift.DetailPeriods.Remove(attainabilityShift.DetailPeriods[0]);
                            id--;
                        }
                    }
                    detailPeriod.Id = ++id;
                    AddDetailPeriod(attainabilityShift, detailPeriod);
                }
                // Same end check as for availability shifts: no duplicate entry when the normal
                // shift already ends with the attainability shift.
                if (attainabilityShift.DetailPeriods[attainabilityShift.DetailPeriods.Count - 1].StartTime != attainabilityShift.EndTime)
                {
                    attainabilityShift.DetailPeriods.Add(new DetailPeriod
                    { Id = ++id, StartTime = attainabilityShift.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = attainabilityShift });
                }
            }

            // Add JobCalls
            if (attainabilityShift.JobCalls.Count == 0)
            {
                return;
            }

            // AddJobCalls may return a new list, so it replaces the shift's list.
            attainabilityShift.DetailPeriods = AddJobCalls(attainabilityShift.DetailPeriods, attainabilityShift.JobCalls);
        }

        /// <summary>
        /// Builds a reserve shift's detail periods like the other standby shifts but adds no job
        /// calls. It appends to the existing DetailPeriods list instead of creating a new one, so
        /// any entries already in that list come first.
        /// </summary>
        private static void CreateAllDetailPeriods(ReserveShift reserveShift)
        {

            var id = 0;

            reserveShift.DetailPeriods.Add(new DetailPeriod
            { Id = ++id, StartTime = reserveShift.StartTime, DetailPeriodType = DetailPeriodType.Rest, Shift = reserveShift });

            if (reserveShift.NormalShift == null)
            {
                reserveShift.DetailPeriods.Add(new DetailPeriod
                { Id = ++id, StartTime = reserveShift.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = reserveShift });
            }
            else
            {
                foreach (var detailPeriod in reserveShift.NormalShift.DetailPeriods)
                {
                    if (detailPeriod.Equals(reserveShift.NormalShift.DetailPeriods[0]))
                    {
                        if (detailPeriod.StartTime == reserveShift.DetailPeriods[0].StartTime)
                        {
                            reserveShift.DetailPeriods.Remove(reserveShift.DetailPeriods[0]);
                            id--;
                        }
                    }
                    detailPeriod.Id = ++id;
                    AddDetailPeriod(reserveShift, detailPeriod);
                }

                if (reserveShift.DetailPeriods[reserveShift.DetailPeriods.Count - 1].StartTime != reserveShift.EndTime)
                {
                    reserveShift.DetailPeriods.Add(new DetailPeriod
                    { Id = ++id, StartTime = reserveShift.EndTime, DetailPeriodType = DetailPeriodType.Rest, Shift = reserveShift });
                }
            }
        }

        /// <summary>
        /// Builds a calendar with one CalendarDayPeriod per date after checking that the range
        /// covers whole weeks. Example: start and end six days apart give (end - start).Days + 1 =
        /// 7 days and pass; a ten-day range fails the modulo check.
        /// </summary>
        private Calendar CreateCalendar(Employee employee, DateTime startDate, DateTime endDate)
        {
            if (employee == null)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "CreateCalendar", "The employee is null.");
            }

            if (startDate > endDate)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "CreateCalendar", "The start date must precede the end date.");
            }

            // The day count includes both ends, so equal dates count as 1 and a single-day range
            // fails here.
            if (((endDate - startDate).Days + 1) < 7)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "CreateCalendar", "The Employee Calendar must contain at least 7 days.");
            }

            if ((((endDate - startDate).Days + 1) % 7) != 0)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "CreateCalendar", "The Employee Calendar must contain whole weeks.");
            }

            var calendar = new Calendar
            {
                Id = 1,
                Employee = employee,
                StartDay = startDate.Date,
                EndDay = endDate.Date
            };
            // Dates are cut to midnight, so the loop adds exactly one day period per calendar
            // date, both ends included.
            for (var date = startDate.Date; date <= endDate.Date; date = date.AddDays(1))
            {
                calendar.AddCalendarDayPeriod(new CalendarDayPeriod
                {
                    Employee = employee,
                    Date = date
                });
            }

            return calendar;
        }

        /// <summary>
        /// Turns the result person nodes into result schedules. Each node's id attribute selects
        /// the employee, a fresh result schedule is built over its work schedule's range, and the
        /// child nodes are read as day results or employee results.
        /// </summary>
        private void CreateResultObjects(IEnumerable<XmlNode> listResultPersonNodes)
        {
            foreach (var personNode in listResultPersonNodes)
            {
                if (personNode.Name != "person")
                {
                    continue;
                }

                // A missing or non-numeric id becomes -1, and the node is skipped when no employee
                // has that id.
                var id = int.TryParse(personNode.Attributes?["id"]?.Value, out var i) ? i : -1;

                var employee = Company.Employees.FirstOrDefault(x => x.Id == id);
                var workSchedule = employee?.WorkSchedule;

                // Employees without a work schedule get no result schedule, and their results are
                // ignored.
                if (workSchedule == null)
                {
                    continue;
                }

                // Replaces any earlier result schedule of the employee, so results of a previous
                // evaluation do not carry over. It throws when the work schedule does not span
                // whole weeks.
                InsertResultSchedule(employee, workSchedule.StartDay, workSchedule.EndDay);

                foreach (XmlNode planNode in personNode.ChildNodes)
                {
                    switch (planNode.Name)
                    {
                        case "schedule"
                        :

                            if (planNode.Attributes?["type"]?.Value != "planned")
                            {
                                // Only schedules of type planned carry day results. This continue
                                // moves on to the next child node, not just out of the switch.
                                continue;
                            }

                            foreach (var timePeriodNode in planNode.ChildNodes.Cast<XmlNode>().Where(x => x.Name == "period"))
                            {
                                var dateString = timePeriodNode.Attributes?["date"]?.Value;
                                // Every child of the period is passed on; nodes without a known
                                // type attribute are dropped later.
                                var checkResults = timePeriodNode.ChildNodes.OfType<XmlNode>().ToArray();
                                AddResultsToEmployee(employee, dateString, checkResults);
                            }

                            break;
                        // checkresult children of a person hold results for the employee rather
                        // than for one day.
                        case "checkresult":
                            AddResultsToEmployee(employee, planNode);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the SOAP settings, sends the planning of the whole company and stores the
        /// reply: the raw result, the evaluators from its config part, and the per-person results.
        /// Nothing is sent unless username, password and URL are all non-empty.
        /// </summary>
        private async System.Threading.Tasks.Task EvaluateXml()
        {
            // Checks run in this order, so only the first missing setting is reported.
            if (string.IsNullOrEmpty(Company.Config.WteSoapUsername))
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Information, "WteClient", "EvaluateXml", "Empty username. Use WteClient.setWTESoapUsername to set the username.");
            }

            if (string.IsNullOrEmpty(Company.Config.WteSoapPassword))
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Information, "WteClient", "EvaluateXml", "Empty password. Use WteClient.setWTESoapPassword to set the password.");
            }

            if (string.IsNullOrEmpty(Company.Config.WteSoapUrl))
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Information, "WteClient", "EvaluateXml", "Empty soap url. Use WteClient.setWTESoapServer or WteClient.setCustomWTESoapServer to set the WTE Soap URL.");
            }

            EvaluationResult evaluationResult;
            // The connection is disposed as soon as the reply has arrived; parsing happens after
            // it is closed.
            using (var soapConnection = new SoapConnection(Company.Config))
            {
                // The planning XML is built from every employee added so far, so AddEvaluationData
                // must have run first.
                var planningXml = new PlanningXmlBuilder(Company).ToString();
                evaluationResult = await soapConnection.Evaluate(planningXml).ConfigureAwait(false);
            }

            Company.EvaluationResultXml = new EvaluationResultXmlBuilder(evaluationResult);
            Company.Evaluators = new EvaluatorXmlExtractor(evaluationResult.ConfigXmlString).Evaluators;
            // Must run after the company holds its employees, since result nodes are matched to
            // them by id.
            CreateResultObjects(new ResultXmlExtractor(evaluationResult.ResultXmlString).ResultPersonNodes);
        }

        /// <summary>
        /// Same mapping as the inline switch in the employee-level AddResultsToEmployee; only exact
        /// upper-case strings match.
        /// </summary>
        private static ResultType GetResultType(string sType)
        {
            return sType switch
            {
                "INFO" => ResultType.Info,
                "WARNING" => ResultType.Warning,
                "ERROR" => ResultType.Error,
                "COUNT" => ResultType.Count,
                "AVERAGE" => ResultType.Average,
                "PERCENTAGE" => ResultType.Percentage,
                _ => ResultType.Unknown,
            };
        }

        /// <summary>
        /// Returns the intersection of the two periods: the later start and the earlier end.
        /// Example: period 08:00–12:00 and job call 10:00–14:00 give 10:00–12:00. Without an
        /// overlap the start ends up after the end.
        /// </summary>
        private static TimePeriod GetStartAndEndAdditionalWorkInPeriod(TimePeriod additionalWork, TimePeriod period)
        {
            return new TimePeriod(new[] { period.Start, additionalWork.Start }.Max(), new[] { period.End, additionalWork.End }.Min());
        }

        /// <summary>
        /// Adds an attainability shift to the day, keeps the day's shifts sorted and builds its
        /// detail periods at once, so job calls inserted later find a ready list.
        /// </summary>
        private static void InsertAttainabilityShift(WorkDayPeriod workDayPeriod, TimeSpan startTime, TimeSpan endTime)
        {
            var shift = new AttainabilityShift
            {
                StartTime = startTime,
                EndTime = endTime,
            };
            workDayPeriod.AddShift(shift);
            workDayPeriod.Shifts.Sort();

            CreateAllDetailPeriods(shift);
        }

        /// <summary>
        /// Same steps for an availability shift.
        /// </summary>
        private static void InsertAvailabilityShift(WorkDayPeriod workDayPeriod, TimeSpan startTime, TimeSpan endTime)
        {
            var shift = new AvailabilityShift
            { StartTime = startTime, EndTime = endTime };
            workDayPeriod.AddShift(shift);
            workDayPeriod.Shifts.Sort();

            CreateAllDetailPeriods(shift);
        }

        /// <summary>
        /// Same steps for a consignation.
        /// </summary>
        private static void InsertConsignation(WorkDayPeriod workDayPeriod, TimeSpan startTime, TimeSpan endTime)
        {
            var shift = new Consignation
            {
                StartTime = startTime,
                EndTime = endTime,
            };
            workDayPeriod.AddShift(shift);
            workDayPeriod.Shifts.Sort();

            CreateAllDetailPeriods(shift);
        }

        /// <summary>
        /// Splits the detail period at periodCounter around the work and returns a new list;
        /// entries before and after it are kept as they are. If the work starts with the period,
        /// the period becomes the work entry followed by the remainder. If it ends with the period,
        /// a remainder entry is followed by the work. Otherwise the period becomes before, work and
        /// after. addToPeriodCounter returns how many entries were added.
        /// </summary>
        private static List<DetailPeriod> InsertDetailPeriods(TimeSpan startTimeAddWork, TimeSpan endTimeAddWork, int periodCounter, out int addToPeriodCounter, IReadOnlyList<DetailPeriod> detailPeriods)
        {
            var detail = new List<DetailPeriod>();

            // Seconds, milliseconds and the Days part are dropped, so the comparisons with period
            // starts below work on hours and minutes only.
            startTimeAddWork = new TimeSpan(startTimeAddWork.Hours, startTimeAddWork.Minutes, 0);
            endTimeAddWork = new TimeSpan(endTimeAddWork.Hours, endTimeAddWork.Minutes, 0);

            var startPeriod = detailPeriods[periodCounter].StartTime;
            var endPeriod = detailPeriods[periodCounter + 1].StartTime;

            // Example: period 08:00 Rest up to 12:00 and work 08:00–10:00 give 08:00 WorkInRest
            // and 10:00 Rest, one added entry.
            if (startTimeAddWork == startPeriod)
            {
                // Only insert new end-time, the new start-time already exists
                addToPeriodCounter = 1;

                for (var i = 0; i < detailPeriods.Count; i++)
                {
                    if (i == periodCounter)
                    {
                        var workPeriod = new DetailPeriod
                        {
                            Id = detailPeriods[i].Id,
                            StartTime = startTimeAddWork
                        };

                        switch (detailPeriods[i].DetailPeriodType)
                        {
                            case DetailPeriodType.Break:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInBreak;
                                break;
                            case DetailPeriodType.Rest:

                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInRest;
                                break;
                            case DetailPeriodType.Work:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInWork;
                                break;
                            case DetailPeriodType.WorkInRest:
                            case DetailPeriodType.WorkInBreak:
                            case DetailPeriodType.WorkInWork:// wenn work schon in host drin kann passieren
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        detail.Add(workPeriod);

                        // The remainder keeps the original type and Id; all entries created from
                        // one period share its Id.
                        var periodAfterWork = new DetailPeriod()
                        { Id = detailPeriods[i].Id, StartTime = endTimeAddWork, DetailPeriodType = detailPeriods[i].DetailPeriodType };

                        detail.Add(periodAfterWork);
                    }
                    else
                    {
                        detail.Add(detailPeriods[i]);
                    }
                }
            }
            else if (endTimeAddWork == endPeriod)
            {
                // Only insert new start-time, the new end-time already exists
                addToPeriodCounter = 1;

                // Example: period 08:00 Rest up to 12:00 and work 10:00–12:00 give 08:00 Rest and
                // 10:00 WorkInRest; the existing next entry at 12:00 closes the work.
                for (var i = 0; i < detailPeriods.Count; i++)
                {
                    if (i == periodCounter)
                    {
                        var periodBeforeWork = new DetailPeriod()
                        {
                            Id = detailPeriods[i].Id,
                            StartTime = startPeriod,
                            DetailPeriodType = detailPeriods[i].DetailPeriodType
                        };

                        detail.Add(periodBeforeWork);

                        var workPeriod = new DetailPeriod()
                        {
                            Id = detailPeriods[i].Id,
                            StartTime = startTimeAddWork
                        };

                        switch (detailPeriods[i].DetailPeriodType)
                        {
                            case DetailPeriodType.Break:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInBreak;
                                break;
                            case DetailPeriodType.Rest:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInRest;
                                break;
                            case DetailPeriodType.Work:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInWork;
                                break;
                            case DetailPeriodType.WorkInRest:
                            case DetailPeriodType.WorkInBreak:
                            case DetailPeriodType.WorkInWork:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        detail.Add(workPeriod);
                    }
                    else
                    {
                        detail.Add(detailPeriods[i]);
                    }
                }
            }
            else
            {
                // All arguments (start- and stop-time are in the current period and need to be inserted
                addToPeriodCounter = 2;

                // Example: period 08:00 Rest up to 12:00 and work 09:00–10:00 give 08:00 Rest,
                // 09:00 WorkInRest and 10:00 Rest, two added entries.
                for (var i = 0; i < detailPeriods.Count; i++)
                {
                    if (i == periodCounter)
                    {
                        var periodBeforeWork = new DetailPeriod
                        { Id = detailPeriods[i].Id,
                            StartTime = startPeriod,
                            DetailPeriodType = detailPeriods[i].DetailPeriodType
                        };

                        detail.Add(periodBeforeWork);

                        var workPeriod = new DetailPeriod
                        {
                            Id = detailPeriods[i].Id,
                            StartTime = startTimeAddWork
                        };

                        switch (detailPeriods[i].DetailPeriodType)
                        {
                            case DetailPeriodType.Break:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInBreak;
                                break;
                            case DetailPeriodType.Rest:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInRest;
                                break;
                            case DetailPeriodType.Work:
                                workPeriod.DetailPeriodType = DetailPeriodType.WorkInWork;
                                break;
                            case DetailPeriodType.WorkInRest:
                            case DetailPeriodType.WorkInBreak:
                            case DetailPeriodType.WorkInWork:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        detail.Add(workPeriod);

                        var periodAfterWork = new DetailPeriod()
                        { Id = detailPeriods[i].Id, StartTime = endTimeAddWork, DetailPeriodType = detailPeriods[i].DetailPeriodType };

                        detail.Add(periodAfterWork);
                    }
                    else
                    {
                        detail.Add(detailPeriods[i]);
                    }
                }
            }

            return detail;
        }

        /// <summary>
        /// Adds a job call to a consignation only when it lies fully inside the consignation and
        /// overlaps no job call there. Otherwise it returns null, which tells the caller to try the
        /// next shift. On success the job calls are sorted and all detail periods rebuilt.
        /// </summary>
        private JobCall InsertJobCall(Consignation consignation, TimeSpan startTime, TimeSpan endTime)
        {
            var newJobCall = new JobCall
            {
                StartTime = startTime,
                EndTime = endTime
            };

            var isNewJobCallInsideConsignation = new TimePeriod(consignation.StartTime, consignation.EndTime).FullyContains(newJobCall.StartTime, newJobCall.EndTime);
            var doesNewJobCallOverlapWithExistingJobCalls = consignation.JobCalls.Any(existingJobCall => new TimePeriod(existingJobCall.StartTime, existingJobCall.EndTime).HasOverlapWith(newJobCall.StartTime, newJobCall.EndTime));

            // New job call collides / intersects with another job call
            // The job call is ignored

            if (!isNewJobCallInsideConsignation || doesNewJobCallOverlapWithExistingJobCalls)
            {
                return null;
            }

            consignation.AddJobCall(newJobCall);
            // Sorting keeps the job calls in time order, which CreateAllDetailPeriods needs to
            // produce ordered entries.
            consignation.JobCalls.Sort();

            CreateAllDetailPeriods(consignation);

            return newJobCall;
        }

        /// <summary>
        /// Same rules for an availability shift; the rebuild also lays the job calls over the
        /// normal shift's periods.
        /// </summary>
        private JobCall InsertJobCall(AvailabilityShift availabilityShift, TimeSpan startTime, TimeSpan endTime)
        {
            var newJobCall = new JobCall
            {
                StartTime = startTime,
                EndTime = endTime
            };

            var isNewJobCallInsideAvailabilityShift = new TimePeriod(availabilityShift.StartTime, availabilityShift.EndTime).FullyContains(newJobCall.StartTime, newJobCall.EndTime);
            var doesNewJobCallOverlapWithExistingJobCalls = availabilityShift.JobCalls.Any(existingJobCall => new TimePeriod(existingJobCall.StartTime, existingJobCall.EndTime).HasOverlapWith(newJobCall.StartTime, newJobCall.EndTime));

            // New job call collides / intersects with another job call
            // The job call is ignored

            if (!isNewJobCallInsideAvailabilityShift || doesNewJobCallOverlapWithExistingJobCalls)
            {
                return null;
            }

            availabilityShift.AddJobCall(newJobCall);
            availabilityShift.JobCalls.Sort();

            CreateAllDetailPeriods(availabilityShift);

            return newJobCall;
        }

        /// <summary>
        /// Same rules for an attainability shift.
        /// </summary>
        private JobCall InsertJobCall(AttainabilityShift attainabilityShift, TimeSpan startTime, TimeSpan endTime)
        {
            var newJobCall = new JobCall
            {
                StartTime = startTime,
                EndTime = endTime
            };

            var isNewJobCallInsideAttainabilityShift = new TimePeriod(attainabilityShift.StartTime, attainabilityShift.EndTime).FullyContains(newJobCall.StartTime, newJobCall.EndTime);
            var doesNewJobCallOverlapWithExistingJobCalls = attainabilityShift.JobCalls.Any(existingJobCall => new TimePeriod(existingJobCall.StartTime, existingJobCall.EndTime).HasOverlapWith(newJobCall.StartTime, newJobCall.EndTime));

            // New job call collides / intersects with another job call
            // The job call is ignored

            if (!isNewJobCallInsideAttainabilityShift || doesNewJobCallOverlapWithExistingJobCalls)
            {
                return null;
            }

            attainabilityShift.AddJobCall(newJobCall);
            attainabilityShift.JobCalls.Sort();

            CreateAllDetailPeriods(attainabilityShift);

            return newJobCall;
        }

        /// <summary>
        /// Offers the job call to the day's shifts in sorted order and stops at the first that
        /// accepts it. Shifts of other types never accept one, and a job call that no shift accepts
        /// is dropped without notice.
        /// </summary>
        private void InsertJobCall(WorkDayPeriod workDayPeriod, TimeSpan startTime, TimeSpan endTime)
        {
            foreach (var shift in workDayPeriod.Shifts)
            {
                var jobCall = shift switch
                {
                    Consignation consignation => InsertJobCall(consignation, startTime, endTime),
                    AvailabilityShift availabilityShift => InsertJobCall(availabilityShift, startTime, endTime),
                    AttainabilityShift attainabilityShift => InsertJobCall(attainabilityShift, startTime, endTime),
                    _ => null
                };

                if (jobCall != null)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Inserts a normal shift and then a fixed break; with AutoBreaks on, the shift may already
        /// hold an automatic break before this one is added.
        /// </summary>
        private void InsertNormalShift(WorkDayPeriod workDayPeriod, TimeSpan startTime, TimeSpan endTime, TimeSpan breakStartTime, TimeSpan breakEndTime, string wteCode)
        {
            var shift = InsertNormalShift(workDayPeriod, startTime, endTime, wteCode);
            shift.InsertBreak(breakStartTime, breakEndTime, false, false, false);
        }

        /// <summary>
        /// Finds the work day by the start date and inserts the shift there using only the times of
        /// day. The date of endDateTime is not used, and a start date outside the schedule does
        /// nothing.
        /// </summary>
        private void InsertNormalShift(Employee employee, DateTime startDateTime, DateTime endDateTime, string wteCode)
        {
            var workDayPeriod = employee.WorkSchedule?.WorkDayPeriods.FirstOrDefault(x => x.Date == startDateTime.Date);

            if (workDayPeriod == null)
            {
                return;
            }

            InsertNormalShift(workDayPeriod, startDateTime.TimeOfDay, endDateTime.TimeOfDay, wteCode);
        }

        /// <summary>
        /// Creates a normal shift and adds an automatic break when configured. It tags the codes BV
        /// and V as vacation and Z as illness, then adds the shift to the day and builds its detail
        /// periods.
        /// </summary>
        private NormalShift InsertNormalShift(WorkDayPeriod workDayPeriod, TimeSpan startTime, TimeSpan endTime, string wteCode)
        {
            var shift = new NormalShift
            {
                StartTime = startTime,
                EndTime = endTime
            };

            if (Company.Config.AutoBreaks)
            {
                Company.InsertAutoBreak(shift, false, false);
            }

            // Codes are compared exactly; any other code, or none, adds no info entries.
            if (wteCode == "BV" || wteCode == "V")
            {
                shift.Infos.Add(new Info { Name = "info", Value = wteCode });
                shift.Infos.Add(new Info { Name = "vacation", Value = "true" });
            }
            else if (wteCode == "Z")
            {
                shift.Infos.Add(new Info { Name = "info", Value = wteCode });
                shift.Infos.Add(new Info { Name = "illness", Value = "true" });
            }

            workDayPeriod.AddShift(shift);
            workDayPeriod.Shifts.Sort();

            // Detail periods are built last, after the breaks and infos are set on the shift.
            shift.CreateAllDetailPeriods();

            return shift;
        }

        /// <summary>
        /// Finds the work day by the start date and returns null when the schedule has none; only
        /// the times of day are passed on.
        /// </summary>
        private static ReserveShift InsertReserveShift(Employee employee, DateTime startDateTime, DateTime endDateTime)
        {
            var workDayPeriod = employee.WorkSchedule?.WorkDayPeriods.FirstOrDefault(x => x.Date == startDateTime.Date);

            return workDayPeriod == null ? null : InsertReserveShift(workDayPeriod, startDateTime.TimeOfDay, endDateTime.TimeOfDay);
        }

        /// <summary>
        /// Adds a reserve shift, keeps the day's shifts sorted and builds its detail periods.
        /// </summary>
        private static ReserveShift InsertReserveShift(WorkDayPeriod workDayPeriod, TimeSpan startTime, TimeSpan endTime)
        {
            var shift = new ReserveShift
            {
                StartTime = startTime,
                EndTime = endTime
            };

            workDayPeriod.AddShift(shift);
            workDayPeriod.Shifts.Sort();

            CreateAllDetailPeriods(shift);

            return shift;
        }

        /// <summary>
        /// Creates an empty result schedule over the given range, with one ResultDayPeriod per day,
        /// and assigns it to the employee, replacing any previous one. The range rules are the same
        /// as in CreateCalendar.
        /// </summary>
        private ResultSchedule InsertResultSchedule(Employee employee, DateTime startDate, DateTime endDate)
        {
            if (employee == null)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "InsertResultSchedule", "The employee is null.");
            }

            if (startDate > endDate)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "InsertResultSchedule", "The start date must precede the end date.");
            }

            if (((endDate - startDate).Days + 1) < 7)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "InsertResultSchedule", "The Result schedule must contain at least 7 days.");
            }

            if ((((endDate - startDate).Days + 1) % 7) != 0)
            {
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "WteClient", "InsertResultSchedule", "The Result schedule must contain whole weeks.");
            }

            var resultSchedule = new ResultSchedule
            {
                Id = 1,
                Employee = employee,
                StartDay = startDate.Date,
                EndDay = endDate.Date
            };

            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                var calendarDayPeriod = new ResultDayPeriod
                {
                    Employee = employee,
                    Date = date
                };
                resultSchedule.AddResultDayPeriod(calendarDayPeriod);
            }

            employee.ResultSchedule = resultSchedule;

            return resultSchedule;
        }

        /// <summary>
        /// Finds the calendar day by the start date and returns null when the employee, its
        /// calendar or that day is missing.
        /// </summary>
        private Unavailability InsertUnavailability(Employee employee, DateTime startTime, DateTime endTime, UnavailabilityType unavailabilityType)
        {
            var calendarDayPeriod = employee?.Calendar?.CalendarDayPeriods.FirstOrDefault(x => x.Date == startTime.Date);

            return calendarDayPeriod == null ? null : InsertUnavailability(calendarDayPeriod, startTime.TimeOfDay, endTime.TimeOfDay, unavailabilityType);
        }

        /// <summary>
        /// Adds a timed unavailability to a calendar day; AllDay is always false here.
        /// </summary>
        private static Unavailability InsertUnavailability(CalendarDayPeriod calendarDayPeriod, TimeSpan startTime, TimeSpan endTime, UnavailabilityType unavailabilityType)
        {
            var unavailability = new Unavailability
            {
                AllDay = false,
                StartTime = startTime,
                EndTime = endTime,
                UnavailabilityType = unavailabilityType
            };

            calendarDayPeriod.AddUnavailability(unavailability);

            return unavailability;
        }

        /// <summary>
        /// Copies the evaluation results back onto the caller's data. Each employee's overall
        /// results go into person.Results, and each result day goes into the ScheduleDay with the
        /// same date. The same object that was passed in is returned.
        /// </summary>
        private WteEvaluationData UpdateWteEvaluationDataFromEmployees(WteEvaluationData wteEvaluationData)
        {
            foreach (var employee in Company.Employees)
            {
                // First throws when no person carries the employee's id, so the data must be the
                // same set used in AddEvaluationData.
                var person = wteEvaluationData.People.First(x=>x.Id == employee.Id);
                // Employees whose result schedule was never built, for example because the reply
                // had no person node for them, are skipped.
                if(employee?.ResultSchedule==null)
                    continue;

                // Results are wrapped in new ResultMessage objects and replace the person's
                // previous list.
                person.Results = employee.ResultSchedule.ResultsOfEmployee.Select(x => new ResultMessage(x)).ToList();

                foreach (var wteResultDayPeriod in employee.ResultSchedule.ResultDayPeriods)
                {
                    var resultMessages = wteResultDayPeriod.ResultsOfDay.Select(x => new ResultMessage(x)).ToList();
                    // Each day's list replaces any earlier results; a result day with no
                    // ScheduleDay of the same date makes First throw.
                    person.Schedule.First(x=>x.Date==wteResultDayPeriod.Date).Results=resultMessages;

                }
            }

            return wteEvaluationData;
        }

        #endregion Private Methods
    }
}
