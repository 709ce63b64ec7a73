/*
 * Produces a single clientinfo element naming the .NET client, a fixed version string and the
 * machine's MAC address from Util, and returns it as text.
 */
using RalneVex.Common;

namespace RalneVex.XmlIn
{
    internal class ClientInfoXmlBuilder
    {
        public override string ToString()
        {
            using (var sb = new XmlStringBuilder())
            {
                sb.WriteStartElement("clientinfo");
                sb.WriteAttributeString("type", ".NET");
                sb.WriteAttributeString("macaddress", Util.GetMacAddress());
                sb.WriteAttributeString("version", ".NetDLL 1.0");
                sb.WriteEndElement();
                return sb.ToString();
            }
        }
    }
}
