/*
 * Base for evaluation results: evaluator and sub-evaluator codes, error level, text, result type
 * and extra infos shared by day and employee results.
 */
using System.Collections.Generic;
using RalneVex.Bll.Enums;

namespace RalneVex.Bll.Results
{
    internal abstract class Result
    {
        protected Result()
        {
        }

        public List<Info> Infos { get; } = new List<Info>();

        public string ErrorLevel { get; set; }
        public string EvaluatorCode { get; set; }
        public string ResultText { get; set; }
        public ResultType ResultType { get; set; }
        public string SubEvaluatorCode { get; set; }
    }
}
