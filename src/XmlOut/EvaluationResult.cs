/*
 * Holds four XML fragments from an evaluation and wraps them in one WTEData root with two
 * timestamps. The builder stores its creation time as the latest evaluation time. ExportDatetime
 * is taken when ToString runs, so the two times differ if the builder is kept for a while.
 */
using System;
using RalneVex.Common;

namespace RalneVex.XmlOut
{
    internal class EvaluationResult
    {
        public string ClientInfoXmlString { get; set; }
        public string ConfigXmlString { get; set; }
        public string PlanningXmlString { get; set; }
        public string ResultXmlString { get; set; }
    }

    internal class EvaluationResultXmlBuilder
    {
        private readonly DateTime _evaluationDateTime;
        private readonly EvaluationResult _result;

        public EvaluationResultXmlBuilder(EvaluationResult result)
        {
            _evaluationDateTime = DateTime.Now;
            _result = result;
        }

        public override string ToString()
        {
            using (var sb = new XmlStringBuilder())
            {
                sb.WriteStartElement("WTEData");
                sb.WriteAttributeString("ExportDatetime", DateTime.Now.ToString("dd-MM-yyyy-HH:mm"));
                sb.WriteAttributeString("LatestEvaluationDatetime", _evaluationDateTime.ToString("dd-MM-yyyy-HH:mm"));
                // The fragments are written in the order client info, planning, config, result,
                // which is not their declaration order.
                sb.WriteXmlString(_result.ClientInfoXmlString);
                sb.WriteXmlString(_result.PlanningXmlString);
                sb.WriteXmlString(_result.ConfigXmlString);
                sb.WriteXmlString(_result.ResultXmlString);
                sb.WriteEndElement();
                return sb.ToString();
            }
        }
    }
}
