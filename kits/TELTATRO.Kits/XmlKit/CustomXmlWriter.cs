using System.IO;
using System.Text;
using System.Xml;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// The framework's writer of project XML files: indented, in the given encoding.
    /// </summary>
    public class CustomXmlWriter : XmlTextWriter
    {
        public CustomXmlWriter(Stream stream, Encoding encoding) : base(stream, encoding)
        {
            Formatting = Formatting.Indented;
        }
    }
}
