/*
 * Checks how a ResultMessage turns a result of an employee into text, and how Person and
 * ScheduleDay take their MaxErrorLevel from the results they hold.
 */
using System.Collections.Generic;
using RalneVex.Bll;
using RalneVex.Bll.Enums;
using RalneVex.Bll.Results;
using RalneVex.Data;
using Xunit;

namespace RalneVex.Tests
{
    public class ResultMessageTests
    {
        /// <summary>
        /// Count appends ×, Percentage appends % and Average appends nothing. An Error result drops
        /// the title, and an empty group shows as the fixed label Algemene informatie.
        /// </summary>
        [Theory]
        [InlineData(ResultType.Count, "Working time", "Working time / Days worked: 5×")]
        [InlineData(ResultType.Percentage, "Working time", "Working time / Days worked: 5%")]
        [InlineData(ResultType.Average, "Working time", "Working time / Days worked: 5")]
        [InlineData(ResultType.Error, "", "Algemene informatie: 5")]
        public void ToStringShowsTheGroupAndTheKindOfResult(ResultType resultType, string evaluatorGroup, string text)
        {
            Assert.Equal(text, Message(resultType, evaluatorGroup, null).ToString());
        }

        [Fact]
        public void MaxErrorLevelIsTheHighestLevelOfTheResults()
        {
            // Levels "1", "3" and an empty one give 3, so the empty level does not spoil the
            // maximum. With no results at all the maximum is 0.
            var results = new List<ResultMessage> { Message(ResultType.Info, "", "1"), Message(ResultType.Error, "", "3"), Message(ResultType.Count, "", "") };
            var person = new Person(1, "Jansen", "Piet", null);
            var day = new ScheduleDay(TestData.Monday);

            Assert.Equal(0, person.MaxErrorLevel);
            Assert.Equal(0, day.MaxErrorLevel);
            person.Results = results;
            day.Results = results;
            Assert.Equal(3, person.MaxErrorLevel);
            Assert.Equal(3, day.MaxErrorLevel);
        }

        /// <summary>
        ///     A result of an employee as the evaluation reads it back, of the evaluator "Days worked".
        /// </summary>
        private static ResultMessage Message(ResultType resultType, string evaluatorGroup, string errorLevel)
        {
            var company = new Company("Test company")
            {
                Evaluators = new List<Evaluator> { new Evaluator { Code = "workdays", Group = evaluatorGroup, Title = "Days worked" } }
            };
            // The group and title in the text come only from this company's evaluator. The result
            // reaches it through the schedule it is added to, that schedule's employee and the
            // employee's company.
            var resultSchedule = new ResultSchedule { Employee = new Employee { Company = company } };
            var result = new ResultOfEmployee { EvaluatorCode = "workdays", ResultType = resultType, ResultText = "5", ErrorLevel = errorLevel };
            resultSchedule.AddResultOfEmployee(result);
            return new ResultMessage(result);
        }
    }
}
