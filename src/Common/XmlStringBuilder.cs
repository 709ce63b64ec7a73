using System;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace RalneVex.Common
{
    /// <inheritdoc />
    /// <seealso cref="T:System.IDisposable" />
    internal class XmlStringBuilder : IDisposable
    {
        private readonly StringBuilder _sb;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:RalneVex.Common.XmlStringBuilder" /> class.
        /// </summary>
        /// <exception cref="T:System.Xml.XmlException">The underlying stream or
        ///             <see cref="T:System.IO.TextWriter" /> only supports writing an XML fragment and
        ///             <see cref="P:System.Xml.XmlWriterSettings.ConformanceLevel" /> property of the <see cref="T:System.Xml.XmlWriterSettings" /> object
        ///             is set to <see cref="F:System.Xml.ConformanceLevel.Document" />.</exception>
        public XmlStringBuilder()
        {
            _sb = new StringBuilder();
            // CheckCharacters makes any write containing characters invalid in XML throw. Indent
            // affects only elements written through this writer.
            Writer = XmlWriter.Create(_sb, new XmlWriterSettings() { CheckCharacters = true, Indent = true });
        }

        /// <summary>
        /// Gets the writer.
        /// </summary>
        /// <value>
        /// The writer.
        /// </value>
        protected XmlWriter Writer { get; }

        /// <inheritdoc />
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing without calling ToString discards what was written.
            Writer?.Dispose();
        }

        /// <inheritdoc />
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Close ends any open elements and closes the writer. After the first call nothing
            // more can be written.
            Writer.Flush();
            Writer.Close();
            return _sb.ToString();
        }

        /// <summary>
        /// Writes an attribute and its value using the local name.
        /// </summary>
        /// <param name="localName">Local name of the attribute.</param>
        /// <param name="value">Value of the attribute.</param>
        public void WriteAttributeString(string localName, string value)
        {
            Writer.WriteAttributeString(localName, value);
        }

        /// <summary>
        /// Writes a complete XmlNode element.
        /// </summary>
        /// <param name="node">Xml node to write.</param>
        public void WriteCompleteNode(XmlNode node)
        {
            // WriteRaw skips escaping and well-formedness checks, so the node's markup is copied
            // exactly as it is.
            Writer.WriteRaw(node.OuterXml);
        }

        /// <summary>
        /// Closes one element and pops the corresponding namespace scope.
        /// </summary>
        public void WriteEndElement()
        {
            Writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an xml string.
        /// </summary>
        /// <param name="data">The data.</param>
        public void WriteXmlString(string data)
        {
            // Parsing first means malformed data throws before anything is written.
            // XDocument.ToString re-indents the text and leaves out its XML declaration.
            Writer.WriteRaw(XDocument.Parse(data).ToString());
        }

        /// <summary>
        /// Writes the start of an element and take name as a parameter.
        /// </summary>
        /// <param name="localName">Name of the element.</param>
        public void WriteStartElement(string localName)
        {
            Writer.WriteStartElement(localName);
        }

        /// <summary>
        /// Writes all the xml document.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        public void WriteXmlDoc(XmlDocument xmlDocument)
        {
            // The document is written through the shared writer, so this writer's settings apply
            // to it.
            xmlDocument.Save(Writer);
        }
    }
}
