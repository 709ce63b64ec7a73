// A stand-in for the WTE SOAP service (wtesoap/services/timelinesoap), not the real one.
// It answers the SOAP 1.1 calls of src/Web References/WebRef/Reference.cs on 127.0.0.1 only,
// signs sessions on with a salted MD5 key, and computes its evaluation from the planning it is sent:
// the minutes worked a day against the option "maxminutes" of "shiftduration", and the days worked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace RalneVex.Stubs
{
    public class WteSoapServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "urn:wtesoap:timelinesoap";
        private static readonly string[] WorkTypes = { "work", "workinrest", "workinbreak", "workinwork" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _password;
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly string _username;

        public WteSoapServer(int port, string username, string password)
        {
            _username = username;
            _password = password;
            ServiceUrl = $"http://127.0.0.1:{port}/wtesoap/services/timelinesoap";
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public string ServiceUrl { get; }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                using (var response = context.Response)
                {
                    if (context.Request.HttpMethod != "POST")
                    {
                        Write(response, 200, "text/plain", "WTE stand-in: POST SOAP 1.1 requests to this URL.");
                        continue;
                    }

                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }

                    try
                    {
                        var call = XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First();
                        var name = call.Name.LocalName;
                        var result = Answer(name, call.Elements().ToDictionary(x => x.Name.LocalName, x => x.Value));
                        Write(response, 200, "text/xml; charset=utf-8", Envelope(new XElement(Service + (name + "Response"), new XElement(Service + (name + "Return"), result))));
                    }
                    catch (Exception e)
                    {
                        Write(response, 500, "text/xml; charset=utf-8", Envelope(new XElement(Soap + "Fault",
                            new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message))));
                    }
                }
            }
        }

        private string Answer(string operation, IReadOnlyDictionary<string, string> args)
        {
            if (operation == "getSessionId")
            {
                var sessionId = Guid.NewGuid().ToString("N");
                _sessions[sessionId] = new Session();
                return sessionId;
            }

            if (!_sessions.TryGetValue(args["sessionId"], out var session))
            {
                throw new InvalidOperationException("Unknown session.");
            }

            switch (operation)
            {
                case "getSalt":
                    session.Salt = Guid.NewGuid().ToString("N").Substring(0, 16);
                    return session.Salt;
                case "signOn":
                    if (args["username"] != _username)
                    {
                        return "ERROR:001 - Unknown username.";
                    }

                    if (session.Salt == null || args["key"] != Md5Hex(_password + session.Salt))
                    {
                        return "ERROR:002 - Wrong key.";
                    }

                    session.SignedOn = true;
                    return "OK";
            }

            if (!session.SignedOn)
            {
                throw new InvalidOperationException("The session is not signed on.");
            }

            switch (operation)
            {
                case "getEvaluators":
                    return session.Evaluators.ToString();
                case "configureEvaluators":
                    session.Evaluators = XElement.Parse(args["evaluators"]);
                    return session.Evaluators.ToString();
                case "evaluateSchedule":
                    return Evaluate(XElement.Parse(args["planning"]), session.Evaluators).ToString();
                default:
                    throw new InvalidOperationException($"Unknown operation {operation}.");
            }
        }

        private static XElement Evaluate(XElement planning, XElement evaluators)
        {
            var maxMinutes = int.Parse(evaluators.Descendants("option").First(x => (string)x.Attribute("code") == "maxminutes").Element("value").Value);
            var result = new XElement("evaluationresult");
            foreach (var person in planning.Elements("person"))
            {
                var minutesByDate = new Dictionary<string, int>();
                foreach (var period in person.Descendants("period"))
                {
                    var date = (string)period.Attribute("date");
                    minutesByDate.TryGetValue(date, out var minutes);
                    foreach (var shift in period.Elements("shift"))
                    {
                        var shiftPeriods = shift.Elements("shiftperiod").ToList();
                        for (var i = 0; i < shiftPeriods.Count - 1; i++)
                        {
                            if (WorkTypes.Contains((string)shiftPeriods[i].Attribute("type")))
                            {
                                var duration = TimeSpan.Parse((string)shiftPeriods[i + 1].Attribute("start")) - TimeSpan.Parse((string)shiftPeriods[i].Attribute("start"));
                                minutes += (int)(duration < TimeSpan.Zero ? duration + TimeSpan.FromDays(1) : duration).TotalMinutes;
                            }
                        }
                    }

                    minutesByDate[date] = minutes;
                }

                var schedule = new XElement("schedule", new XAttribute("type", "planned"));
                foreach (var day in minutesByDate.Where(x => x.Value > maxMinutes))
                {
                    schedule.Add(new XElement("period", new XAttribute("date", day.Key),
                        CheckResult("shiftduration", "maxduration", "ERROR", 3, $"{day.Value} minutes worked, more than {maxMinutes}.")));
                }

                result.Add(new XElement("person", new XAttribute("id", (string)person.Attribute("id")), schedule,
                    CheckResult("workdays", "count", "COUNT", 0, minutesByDate.Count(x => x.Value > 0).ToString())));
            }

            return result;
        }

        private static XElement CheckResult(string evaluatorCode, string subEvaluatorCode, string type, int level, string comment)
        {
            return new XElement("checkresult", new XAttribute("evaluatorcode", evaluatorCode), new XAttribute("subevaluatorcode", subEvaluatorCode),
                new XAttribute("type", type), new XAttribute("level", level), new XAttribute("comment", comment));
        }

        private static XElement DefaultEvaluators()
        {
            return new XElement("evaluators",
                Evaluator("shiftduration", "1", "Maximum shift duration", "The minutes worked on a day stay within the maximum.",
                    new XElement("subevaluator", new XAttribute("order", "1"), new XAttribute("code", "maxduration"), new XAttribute("description", "Too many minutes worked"), new XAttribute("level", "3")),
                    new XElement("option", new XAttribute("order", "1"), new XAttribute("code", "maxminutes"), new XAttribute("editable", "true"),
                        new XElement("title", "Maximum minutes worked a day"), new XElement("type", "integer"), new XElement("value", "720"),
                        new XElement("defaultvalue", "720"), new XElement("minvalue", "0"), new XElement("maxvalue", "1440"))),
                Evaluator("workdays", "2", "Days worked", "The number of days with work.",
                    new XElement("subevaluator", new XAttribute("order", "1"), new XAttribute("code", "count"), new XAttribute("description", "Days worked"), new XAttribute("level", "0")),
                    null));
        }

        private static XElement Evaluator(string code, string order, string title, string description, XElement subEvaluator, XElement option)
        {
            return new XElement("evaluator", new XAttribute("code", code), new XAttribute("enabled", "true"), new XAttribute("editable", "true"), new XAttribute("allowed", "true"),
                new XElement("display", new XAttribute("group", "Working time"), new XAttribute("order", order), new XAttribute("category", "law"),
                    new XAttribute("periodtype", "day"), new XAttribute("startdate", ""), new XAttribute("enddate", ""),
                    new XAttribute("maxplanninglines", "0"), new XAttribute("subscriptiontype", "standard"),
                    new XElement("title", title), new XElement("description", description)),
                new XElement("subevaluators", subEvaluator),
                new XElement("options", option));
        }

        private static string Envelope(XElement content)
        {
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content))).ToString();
        }

        private static string Md5Hex(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        private static void Write(HttpListenerResponse response, int statusCode, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = statusCode;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.KeepAlive = false;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private class Session
        {
            public XElement Evaluators { get; set; } = DefaultEvaluators();

            public string Salt { get; set; }

            public bool SignedOn { get; set; }
        }
    }
}
