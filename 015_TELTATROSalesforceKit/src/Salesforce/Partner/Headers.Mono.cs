/*
 * Gives SessionHeader, CallOptions and LocaleOptions hand-written XML, each holding one string as
 * a single child element in the Partner namespace. Each class's ReadXml and WriteXml pass their
 * element's local name to PartnerHeaderXml, so all three share one read and write path.
 */
namespace TELTATRO.SalesforceKit.Salesforce.Partner {
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    // Mono's WCF writes message headers with the DataContractSerializer even under
    // XmlSerializerFormat, which would put the fields' names (sessionIdField, ...) on the wire.
    // Written by hand, the headers read as the Partner API expects under both serializers.
    
    public partial class SessionHeader : IXmlSerializable {
        
        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }
        
        void IXmlSerializable.ReadXml(XmlReader reader) {
            this.sessionId = PartnerHeaderXml.Read(reader, "sessionId");
        }
        
        void IXmlSerializable.WriteXml(XmlWriter writer) {
            PartnerHeaderXml.Write(writer, "sessionId", this.sessionId);
        }
    }
    
    public partial class CallOptions : IXmlSerializable {
        
        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }
        
        void IXmlSerializable.ReadXml(XmlReader reader) {
            this.client = PartnerHeaderXml.Read(reader, "client");
        }
        
        void IXmlSerializable.WriteXml(XmlWriter writer) {
            PartnerHeaderXml.Write(writer, "client", this.client);
        }
    }
    
    public partial class LocaleOptions : IXmlSerializable {
        
        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }
        
        void IXmlSerializable.ReadXml(XmlReader reader) {
            this.language = PartnerHeaderXml.Read(reader, "language");
        }
        
        void IXmlSerializable.WriteXml(XmlWriter writer) {
            PartnerHeaderXml.Write(writer, "language", this.language);
        }
    }
    
    internal static class PartnerHeaderXml {
        
        /// <summary>
        /// Only Write uses this namespace. Read matches children by local name alone.
        /// </summary>
        private const string Namespace = "urn:partner.soap.sforce.com";
        
        /// <summary>
        /// The header's one field, an element of the Partner namespace (left out when null).
        /// </summary>
        public static void Write(XmlWriter writer, string name, string value) {
            // A null value writes no child, so the header goes out empty, and Read turns that back
            // into null.
            if ((value != null)) {
                writer.WriteElementString(name, Namespace, value);
            }
        }
        
        /// <summary>
        /// Consumes the whole header element, so the reader ends up just past it. For
        /// &lt;SessionHeader&gt;&lt;sessionId&gt;abc&lt;/sessionId&gt;&lt;x/&gt;&lt;/SessionHeader&gt;
        /// it skips &lt;x/&gt; and returns "abc". If the child appears twice, the last one wins.
        /// </summary>
        public static string Read(XmlReader reader, string name) {
            string value = null;
            // An empty element has no end tag, so ReadEndElement below would fail on it.
            if (reader.IsEmptyElement) {
                reader.Read();
                return value;
            }
            reader.ReadStartElement();
            // MoveToContent steps over whitespace and comments. The loop stops at the wrapper's
            // end tag.
            while ((reader.MoveToContent() == XmlNodeType.Element)) {
                if ((reader.LocalName == name)) {
                    value = reader.ReadElementContentAsString();
                }
                else {
                    reader.Skip();
                }
            }
            reader.ReadEndElement();
            return value;
        }
    }
}
