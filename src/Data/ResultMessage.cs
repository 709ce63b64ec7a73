using System;
using RalneVex.Bll.Enums;
using RalneVex.Bll.Results;

namespace RalneVex.Data
{   
    /// <summary>
    /// The result message is the result of a check for a Wte schedule.
    /// </summary>
    public class ResultMessage
    {
        /// <summary>
        /// Creates a result message.
        /// </summary>
        /// <param name="resultType">The <see cref="ResultType"/> of the result.</param>
        /// <param name="evaluatorName">The code of the evaluator the result applies to.</param>
        /// <param name="evaluatorGroup">The group of the evaluator the result applies to.</param>
        /// <param name="resultText">The actual result value.</param>
        /// <param name="errorLevel">The error level of the result.</param>
        private ResultMessage(ResultType resultType, string evaluatorName, string evaluatorGroup, string resultText,
            string errorLevel)
        {
            ResultType = resultType;
            EvaluatorName = evaluatorName;
            EvaluatorGroup = evaluatorGroup;
            ResultText = resultText;
            ErrorLevel = errorLevel;
        }

        /// <summary>
        /// Both result kinds copy the same five fields, so they render the same way.
        /// </summary>
        internal ResultMessage(ResultOfEmployee result) : this(result.ResultType, result.EvaluatorName, result.EvaluatorGroup, result.ResultText, result.ErrorLevel) { }
        internal ResultMessage(ResultOfDay result) : this(result.ResultType, result.EvaluatorName, result.EvaluatorGroup, result.ResultText, result.ErrorLevel) { }

        /// <summary>
        /// Gets or sets the error level
        /// </summary>
        public string ErrorLevel { get; set; }

        /// <summary>
        /// Gets or sets the group of the evaluator the result applies to.
        /// </summary>
        public string EvaluatorGroup { get; set; }

        /// <summary>
        /// Gets or sets the code of the evaluator the result applies to.
        /// </summary>
        public string EvaluatorName { get; set; }

        /// <summary>
        /// Gets or sets the actual result
        /// </summary>
        public string ResultText { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ResultType"/> of the result.
        /// </summary>
        public ResultType ResultType { get; set; }

        /// <summary>
        /// Returns a string representation of the result message.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // A null or empty group falls back to the fixed label "Algemene informatie".
            var evaluatorGroup = string.IsNullOrEmpty(EvaluatorGroup) ? "Algemene informatie" : EvaluatorGroup;
            switch (ResultType)
            {
                case ResultType.Count:
                case ResultType.Percentage:
                case ResultType.Average:
                    // Numeric types show the evaluator name and a unit. For group "G", name "N",
                    // text "12": Percentage gives "G / N: 12%" and Count gives "G / N: 12×".
                    return evaluatorGroup + " / " + EvaluatorName + ": " + ResultText + GetAppend();
                case ResultType.Info:
                case ResultType.Warning:
                case ResultType.Error:
                case ResultType.Unknown:
                    // Message-type results leave out the evaluator name.
                    return evaluatorGroup + ": " + ResultText;
                default:
                    // A ResultType value not listed above, such as an integer cast to the enum,
                    // makes ToString throw.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private string GetAppend()
        {
            // The Count suffix is the multiplication sign, not the letter x. Average, the
            // remaining numeric type, gets no suffix.
            return ResultType == ResultType.Percentage ? "%" : ResultType == ResultType.Count ? "×" : "";
        }
    }
}
