/*
 * Parses an XML string and turns every evaluator element under an evaluators element into an
 * Evaluator through Evaluator.CreateFromXmlNode, all at construction time.
 */
using RalneVex.Bll;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace RalneVex.XmlOut
{
    internal class EvaluatorXmlExtractor
    {
        public EvaluatorXmlExtractor(string xmlString)
        {
            var xmlDocument = new XmlDocument();
            // Malformed text makes LoadXml throw XmlException, so construction fails.
            xmlDocument.LoadXml(xmlString);
            var nodeList = xmlDocument.SelectNodes("//evaluators/evaluator");
            Evaluators = nodeList?.Cast<XmlNode>().Select(Evaluator.CreateFromXmlNode).ToList();
        }

        public List<Evaluator> Evaluators { get; }
    }
}
