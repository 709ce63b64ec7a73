/*
 * A result tied to a whole schedule; group and title come from the first company evaluator whose
 * code matches, or "" when none does.
 */
using System.Linq;

namespace RalneVex.Bll.Results
{
    internal class ResultOfEmployee : Result
    {
        public string EvaluatorGroup => ResultSchedule.Employee.Company.Evaluators
            .FirstOrDefault(x => x.Code == EvaluatorCode)?.Group ?? "";

        public string EvaluatorName => ResultSchedule.Employee.Company.Evaluators
            .FirstOrDefault(x => x.Code == EvaluatorCode)?.Title ?? "";

        public ResultSchedule ResultSchedule { get; set; }
    }
}
