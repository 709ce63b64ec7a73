/*
 * Wraps calls to the timelinesoap web service. SignOn must run first, because the session id it
 * returns is passed to every other call. EvaluateSchedule cuts one planning XML into small
 * planning documents through Chunked, sends them one by one and joins the answers with
 * MergeResults. Null answers and service failures become WteException values that carry an error
 * code, a level and a message key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using RalneVex.Common;
using RalneVex.Web_References.WebRef;

namespace RalneVex.Extensions
{
    internal static class TimelineSoapExtensions
    {
        /* evaluators */

        /// <summary>
        ///     Configure all evaluators, return an empty string if this fails
        /// </summary>
        public static string ConfigureEvaluators(this timelinesoap timelineSoap, string sessionId)
        {
            try
            {
                // The evaluator list from the service is sent straight back to configure those
                // evaluators in this session.
                var evaluatorResults = timelineSoap.getEvaluators(sessionId);
                var results = timelineSoap.configureEvaluators(sessionId, evaluatorResults);
                if (results == null)
                    throw new NullReferenceException("results");

                return results;
            }
            catch
            {
                // Any failure, whether a null answer or a thrown service error, becomes a critical
                // WteException, and the original exception is not kept.
                throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "SoapConnection", "ConfigureEvaluators",
                    "Soap function 'configureEvaluators' did not return a result.");
            }
        }

        /// <summary>
        ///     Evaluate a schedule by multiple xml files based on a singe schedule xml file (not more than a total of x employees combined per xml)
        /// </summary>
        public static string EvaluateSchedule(this timelinesoap timelineSoap, string sessionId, string planningXml)
        {
            // Each request carries at most this many persons, so 12 persons go out as 5, 5 and 2.
            const int numberOfEmployeesPerChunk = 5;

            var results = new List<string>();
            // Chunked is an iterator, so the XML is parsed on the first iteration and each chunk
            // is built just before it is sent. The first chunk that fails ends the loop.
            foreach (var planningRow in Chunked(planningXml, numberOfEmployeesPerChunk))
                try
                {
                    var result = timelineSoap.evaluateSchedule(sessionId, planningRow);
                    if (result == null)
                        throw new NullReferenceException("results");

                    results.Add(result);
                }
                catch
                {
                    throw new WteException(WteException.ErrorCodes.Error, WteException.ErrorLevel.Critical, "SoapConnection", "EvaluateSchedule",
                        "Soap function 'evaluateSchedule' did not return a result.");
                }

            return MergeResults(results);
        }

        /// <summary>
        ///     Chunked
        /// </summary>
        internal static IEnumerable<string> Chunked(string xmlString, int numberOfEmployeesPerChunk)
        {
            /* split in planning and employees */
            var xml = new XmlDocument();
            xml.LoadXml(xmlString);

            /* planning attributes */
            var shiftTypes = xml.SelectNodes("//planning/shifttypes/shift")?.Cast<XmlNode>().ToArray() ?? new XmlNode[0];
            var id = xml.SelectSingleNode("//planning/@id")?.Value;
            var windowsUserName = xml.SelectSingleNode("//planning/@windowsusername")?.Value;
            var parameters =
                xml.SelectNodes("//planning/parameters/parameter")?.Cast<XmlNode>().ToArray() ?? new XmlNode[0];
            // Only person elements are split; parameters and shift types are copied whole into
            // every chunk.
            var employees = xml.SelectNodes("//planning/person")?.Cast<XmlNode>().ToList();

            /* split employees in chunks */
            foreach (var personChunk in employees.Chunk(numberOfEmployeesPerChunk))
            {
                // Each chunk is a full planning document with the same id and user name, so it can
                // be evaluated on its own.
                using (var partXmlStr = new XmlStringBuilder())
                {
                    partXmlStr.WriteStartElement("planning"); // <planning>
                    partXmlStr.WriteAttributeString("id", id);
                    partXmlStr.WriteAttributeString("windowsusername", windowsUserName);
                    partXmlStr.WriteStartElement("parameters"); // <parameters>
                    foreach (var parameter in parameters)
                        partXmlStr.WriteCompleteNode(parameter);
                    partXmlStr.WriteEndElement(); // </parameters>

                    partXmlStr.WriteStartElement("shifttypes"); // <shifttypes>
                    foreach (var shiftType in shiftTypes)
                        partXmlStr.WriteCompleteNode(shiftType);
                    partXmlStr.WriteEndElement(); // </shifttypes>

                    // The group is read to its end here before the next one is requested, as the
                    // shared enumerator in Chunk requires.
                    foreach (var node in personChunk) partXmlStr.WriteCompleteNode(node);

                    partXmlStr.WriteEndElement(); // </planning>

                    yield return partXmlStr.ToString();
                }
            }
        }

        internal static string MergeResults(IReadOnlyCollection<string> resultXml)
        {
            /* no append needed, only one parameter */
            if (resultXml.Count <= 1)
                return resultXml.FirstOrDefault();

            /* append */
            var root = new XmlDocument();
            root.LoadXml(resultXml.First());

            // Persons from later answers are appended under the first answer's evaluationresult
            // element; without that element the merge fails with a NullReferenceException.
            var evaluationResultNode = root.SelectSingleNode("//evaluationresult");
            if (evaluationResultNode == null)
                throw new NullReferenceException("root");

            foreach (var doc in resultXml.Skip(1))
            {
                var chunkDoc = new XmlDocument();
                chunkDoc.LoadXml(doc);
                // Person elements at any depth of each later answer are copied, in answer order.
                var people = chunkDoc.SelectNodes("//person")?.Cast<XmlNode>() ?? new XmlNode[0];

                // ImportNode with a deep copy is needed because nodes cannot be appended across
                // XmlDocument instances directly.
                foreach (var person in people)
                    evaluationResultNode.AppendChild(root.ImportNode(person, true));
            }

            using (var builder = new XmlStringBuilder())
            {
                builder.WriteXmlDoc(root);
                return builder.ToString();
            }
        }

        /* sign on */

        public static string SignOn(this timelinesoap timelineSoap, string username, string md5Password,
            string clientInfo)
        {
            // A new session id is requested on every sign-on.
            var sessionId = timelineSoap.getSessionId(clientInfo);
            var salt = timelineSoap.getSalt(sessionId);
            // md5Password is joined with the session's salt and passed to Util.CreateMd5Key, and
            // that key, not the password, is sent to signOn.
            var privateKey = Util.CreateMd5Key(md5Password + salt);
            var results = timelineSoap.signOn(sessionId, username, privateKey);
            // Only the exact answer OK counts as success; any other text is thrown as a warning.
            if (results == "OK")
                return sessionId;

            throw new WteException(GetErrorCodeForSignOnResult(results), WteException.ErrorLevel.Warning,
                GetMessageCodeForSignOnResult(results));
        }

        /// <summary>
        /// The answer is cut at dashes and the first non-empty piece is trimmed, so 'ERROR:002 -
        /// text' gives PasswordInvalid; unknown codes or an answer made only of dashes give Error.
        /// </summary>
        internal static int GetErrorCodeForSignOnResult(string s) =>
            s.Split(new[] {"-"}, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.Trim() switch
            {
                "ERROR:000" => WteException.ErrorCodes.Unknown,
                "ERROR:001" => WteException.ErrorCodes.UsernameInvalid,
                "ERROR:002" => WteException.ErrorCodes.PasswordInvalid,
                "ERROR:003" => WteException.ErrorCodes.ServerNotSignedOn,
                "ERROR:004" => WteException.ErrorCodes.ServerNotFound,
                "ERROR:005" => WteException.ErrorCodes.ServerSubscriptionExpired,
                "ERROR:006" => WteException.ErrorCodes.ServerClientNoLongerSupportedUpdate,
                "ERROR:007" => WteException.ErrorCodes.ServerClientNotAllowedForAccount,
                _ => WteException.ErrorCodes.Error
            };

        /// <summary>
        /// Parses the answer the same way as GetErrorCodeForSignOnResult and returns the matching
        /// message key, or an empty string for any other code.
        /// </summary>
        internal static string GetMessageCodeForSignOnResult(string s) =>
            s.Split(new[] {"-"}, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()?.Trim() switch
            {
                "ERROR:000" => "ERR_UNKNOWN",
                "ERROR:001" => "ERR_USERNAME_INVALID",
                "ERROR:002" => "ERR_PASSWORD_INVALID",
                "ERROR:003" => "ERR_SERVER_NOT_SIGNON",
                "ERROR:004" => "ERR_SERVER_NOT_FOUND",
                "ERROR:005" => "ERR_SERVER_SUBSCRIPTION_EXPIRED",
                "ERROR:006" => "ERR_SERVER_CLIENT_NO_LONGER_SUPPORTED_UPDATE",
                "ERROR:007" => "ERR_SERVER_CLIENT_NOT_ALLOWED_FOR_ACCOUNT",
                _ => ""
            };
    }
}
