/*
 * Parses result XML at construction and keeps every person element at any depth, in document
 * order, as ResultPersonNodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace RalneVex.XmlOut
{
    internal class ResultXmlExtractor
    {
        public ResultXmlExtractor(string xml)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            var nodeList = xmlDocument.SelectNodes("//person");
            ResultPersonNodes = nodeList?.Cast<XmlNode>().ToList();
        }

        public List<XmlNode> ResultPersonNodes { get; }
    }
}
