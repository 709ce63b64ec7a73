/*
 * Checks that the readers of the service's answers accept XML without its optional attributes.
 * EvaluatorXmlExtractor reads evaluators, and ResultXmlExtractor together with WteClient's
 * CreateResultObjects reads check results.
 */
using System.Linq;
using System.Reflection;
using RalneVex.XmlOut;
using Xunit;
using static RalneVex.Tests.TestData;

namespace RalneVex.Tests
{
    /// <summary>
    ///     The evaluators and results that <see cref="WteClient.Evaluate" /> reads back from the service.
    /// </summary>
    public class ResultXmlTests
    {
        [Fact]
        public void EvaluatorWithoutTheOptionalAttributesIsStillRead()
        {
            var evaluator = Assert.Single(new EvaluatorXmlExtractor(
                "<evaluators><evaluator code=\"workdays\"><display group=\"Working time\"><title>Days worked</title></display>" +
                "<subevaluators><subevaluator code=\"count\" /></subevaluators><options><option code=\"maxdays\" /></options></evaluator></evaluators>").Evaluators);

            Assert.Equal("workdays", evaluator.Code);
            // Missing editable and allowed attributes read as false, on the evaluator and on its
            // option alike.
            Assert.False(evaluator.Editable);
            Assert.False(evaluator.Allowed);
            Assert.Equal("Days worked", evaluator.Title);
            Assert.Equal("count", Assert.Single(evaluator.SubEvaluators).Code);
            Assert.False(Assert.Single(evaluator.EvaluatorOptions).Editable);
        }

        [Fact]
        public void CheckResultsWithoutACommentOrLevelAreStillRead()
        {
            var client = Client(autoBreaks: false);
            // AddEvaluationData fills client.Company with the employee and the Monday that the
            // result XML below refers to, by person id 1 and by the dd-MM-yyyy date.
            client.AddEvaluationData(Week(Person(1, Shift(8, 17))));
            var results = new ResultXmlExtractor($"<evaluationresult><person id=\"1\"><schedule type=\"planned\"><period date=\"{Monday:dd-MM-yyyy}\">" +
                "<checkresult evaluatorcode=\"shiftduration\" type=\"ERROR\" level=\"3\" /></period></schedule>" +
                "<checkresult evaluatorcode=\"workdays\" type=\"COUNT\" /></person></evaluationresult>").ResultPersonNodes;

            // CreateResultObjects is private and looked up by name, so renaming it makes GetMethod
            // return null and this test fail.
            typeof(WteClient).GetMethod("CreateResultObjects", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(client, new object[] { results });

            var resultSchedule = client.Company.Employees.Single().ResultSchedule;
            // The missing comment becomes an empty ResultText, while the day's result keeps its
            // level 3.
            Assert.Equal("", Assert.Single(resultSchedule.ResultsOfEmployee).ResultText);
            Assert.Equal("3", Assert.Single(resultSchedule.ResultDayPeriods[0].ResultsOfDay).ErrorLevel);
        }
    }
}
