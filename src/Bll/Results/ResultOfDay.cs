/*
 * A result tied to one day period; its evaluator group and name come from the employee's company,
 * matched by code, or "" when nothing matches.
 */
using System.Linq;

namespace RalneVex.Bll.Results
{
    internal class ResultOfDay : Result
    {
        /// <summary>
        /// A null link in the period, schedule, employee or company chain throws.
        /// </summary>
        public string EvaluatorGroup =>
            ResultDayPeriod.ResultSchedule.Employee.Company.Evaluators
                .FirstOrDefault(x => x.Code == EvaluatorCode)?.Group ?? "";

        public string EvaluatorName =>
            ResultDayPeriod.ResultSchedule.Employee.Company.Evaluators
                .FirstOrDefault(x => x.Code == EvaluatorCode)?.Title ?? "";

        public ResultDayPeriod ResultDayPeriod { get; set; }
    }
}
