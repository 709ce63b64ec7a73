using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using RalneVex.Bll.Enums;
using RalneVex.Stubs;
using Xunit;
using static RalneVex.Tests.TestData;

namespace RalneVex.Tests
{
    /// <summary>
    ///     <see cref="WteClient.Evaluate" /> against the stand-in WTE service on a free port of 127.0.0.1.
    /// </summary>
    public class EvaluationTests : IDisposable
    {
        private readonly WteSoapServer _server = new WteSoapServer(FreePort(), "planner", "secret");

        public EvaluationTests()
        {
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        [Fact]
        public async Task EvaluateGivesEveryPersonAndDayTheirResults()
        {
            var client = Client(false, _server.ServiceUrl);
            var people = Enumerable.Range(1, 6).Select(x => Person(x, Shift(8, 17))).ToArray();
            people[5].Schedule[0].Shifts[0].EndTime = TimeSpan.FromHours(21);
            var data = Week(people);
            client.AddEvaluationData(data);

            await client.Evaluate(data);

            // Every person works one day, so each person holds only the workdays count, and the
            // error of person 6 sits on the day, not on the person.
            Assert.All(people, x => Assert.Equal("Working time / Days worked: 1×", Assert.Single(x.Results).ToString()));
            var dayResults = people.SelectMany(x => x.Schedule).Where(x => x.Results.Any()).ToList();
            var error = Assert.Single(Assert.Single(dayResults).Results);
            Assert.Same(people[5].Schedule[0], dayResults[0]);
            Assert.Equal(ResultType.Error, error.ResultType);
            Assert.Equal("Working time: 780 minutes worked, more than 720.", error.ToString());
            var resultXml = XElement.Parse(client.EvaluationResultXmlString);
            Assert.NotNull(resultXml.Element("clientinfo"));
            Assert.Equal(6, resultXml.Element("planning").Elements("person").Count());
            Assert.Equal(2, resultXml.Element("evaluators").Elements("evaluator").Count());
            Assert.Equal(6, resultXml.Element("evaluationresult").Elements("person").Count());
        }

        [Fact]
        public async Task EvaluateRefusesMissingSettingsAnUnreachableServiceAndAFailedSignOn()
        {
            var url = _server.ServiceUrl;

            Assert.StartsWith("Empty username", (await Refusal(url, "", "secret")).Parameter);
            Assert.StartsWith("Empty password", (await Refusal(url, "planner", "")).Parameter);
            Assert.StartsWith("Empty soap url", (await Refusal("", "planner", "secret")).Parameter);
            // A second free port that nothing listens on makes the service unreachable.
            Assert.Equal(-1131, (await Refusal($"http://127.0.0.1:{FreePort()}/wtesoap/services/timelinesoap", "planner", "secret")).ErrorCode);
            var wrongPassword = await Refusal(url, "planner", "wrong");
            Assert.Equal(-1003, wrongPassword.ErrorCode);
            Assert.Equal("ERR_PASSWORD_INVALID", wrongPassword.ErrorMessage);
            Assert.Equal(-1001, (await Refusal(url, "someone", "secret")).ErrorCode);
        }

        private static async Task<WteException> Refusal(string url, string username, string password)
        {
            var client = Client(false, url, username, password);
            var data = Week(Person(1, Shift(8, 17)));
            client.AddEvaluationData(data);
            return await Assert.ThrowsAsync<WteException>(() => client.Evaluate(data));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
