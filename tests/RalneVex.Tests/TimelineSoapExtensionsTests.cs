/*
 * Checks the two helpers that split a planning into parts and join the parts' results. Chunked
 * cuts the persons into chunks of the given size in order, the last chunk taking what is left.
 * MergeResults puts the persons of several result documents into one evaluationresult.
 */
using System.Linq;
using System.Xml.Linq;
using RalneVex.Extensions;
using RalneVex.XmlIn;
using Xunit;
using static RalneVex.Tests.TestData;

namespace RalneVex.Tests
{
    public class TimelineSoapExtensionsTests
    {
        [Fact]
        public void ChunkedSplitsThePeopleAndKeepsThePlanningParametersInEachChunk()
        {
            var client = Client(autoBreaks: false);
            client.AddEvaluationData(Week(Enumerable.Range(1, 6).Select(x => Person(x, Shift(8, 17))).ToArray()));

            // Six people with a size of 5 give chunks of 5 and 1, with ids 1 to 6 in order. Each
            // chunk repeats the planning's four parameters.
            var chunks = TimelineSoapExtensions.Chunked(new PlanningXmlBuilder(client.Company).ToString(), 5).Select(XElement.Parse).ToList();

            Assert.Equal(new[] { 5, 1 }, chunks.Select(x => x.Elements("person").Count()));
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, chunks.SelectMany(x => x.Elements("person")).Select(x => (string)x.Attribute("id")));
            Assert.All(chunks, x => Assert.Equal(
                new[] { "daylightsaving", "multilocations", "autobreaks", "saveresults" },
                x.Element("parameters").Elements("parameter").Select(p => (string)p.Attribute("name"))));
        }

        [Fact]
        public void MergeResultsJoinsThePersonsOfEveryResultDocument()
        {
            var merged = TimelineSoapExtensions.MergeResults(new[]
            {
                "<evaluationresult><person id=\"1\" /></evaluationresult>",
                "<evaluationresult><person id=\"2\" /><person id=\"3\" /></evaluationresult>"
            });

            Assert.Equal(new[] { "1", "2", "3" }, XElement.Parse(merged).Elements("person").Select(x => (string)x.Attribute("id")));
        }
    }
}
