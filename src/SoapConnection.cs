/*
 * Sends planning XML to a remote SOAP service for evaluation and returns what it gets back.
 * Evaluate first checks that the service URL answers a plain HTTP GET, then signs on, configures
 * evaluators and evaluates the schedule under one session id. It bundles the four XML strings into
 * one result.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using NLog;
using RalneVex.Bll;
using RalneVex.Extensions;
using RalneVex.Web_References.WebRef;
using RalneVex.XmlIn;
using RalneVex.XmlOut;

namespace RalneVex
{
    class SoapConnection : IDisposable
    {
        private readonly string _clientInfo;
        private readonly Config _config;
        private readonly timelinesoap _timelineSoap;

        public SoapConnection(Config config)
        {
            _config = config;
            _timelineSoap = new timelinesoap {Url = _config.WteSoapUrl, Timeout = 300000};
            // Built once per connection and reused for every sign-on and every result.
            _clientInfo = new ClientInfoXmlBuilder().ToString();
        }

        public void Dispose()
        {
            _timelineSoap?.Dispose();
        }

        public async Task<EvaluationResult> Evaluate(string planningXml)
        {
            // Throws before any SOAP call if the server cannot be reached.
            await CheckWebserver(_config.WteSoapUrl).ConfigureAwait(false);

            var sessionId = _timelineSoap.SignOn(_config.WteSoapUsername, _config.WteSoapPassword, _clientInfo);

            MyLogger.Debug("SignOn successful.");

            // The session id from SignOn is needed by both later calls, so the sign-on must come
            // first.
            var configXml = _timelineSoap.ConfigureEvaluators(sessionId);

            MyLogger.Debug($"Evaluators are now configured. Config XML length: {configXml.Length} characters.");

            var resultXml = _timelineSoap.EvaluateSchedule(sessionId, planningXml);

            MyLogger.Debug($"Schedule has been evaluated. Result XML length: {resultXml.Length} characters.");

            return new EvaluationResult
            {
                ClientInfoXmlString = _clientInfo,
                ConfigXmlString = configXml,
                ResultXmlString = resultXml,
                PlanningXmlString = planningXml
            };
        }


        private static async Task CheckWebserver(string url)
        {
            using (var client = new HttpClient())
            {
                try
                {
                    var result = await client.GetAsync(url).ConfigureAwait(false);

                    result.EnsureSuccessStatusCode();
                }
                catch
                {
                    throw new WteException(WteException.ErrorCodes.ServerConnectionFailed,
                        WteException.ErrorLevel.Warning, "SoapConnection", "CheckWebserver",
                        "ERR_SERVER_CONNECTION_FAILED");
                }
            }
        }

        private static readonly Logger MyLogger = LogManager.GetCurrentClassLogger();
    }
}
