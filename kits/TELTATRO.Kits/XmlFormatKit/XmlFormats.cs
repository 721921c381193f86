using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlFormatKit
{
    /// <summary>
    /// A database of format commands by category (resources:XmlFormats/Formats.xml, the
    /// section the derived class names): enumerates the category names; this["$all$"] is every
    /// command, this[name] the commands of a category (Command elements with Name, Comment and an
    /// optional Template).
    /// </summary>
    public abstract class XmlFormatsBase : IEnumerable<string>
    {
        private readonly XmlElement _section;

        protected XmlFormatsBase(string section)
        {
            var doc = new XmlDocument();
            doc.Load(new Url("resources:XmlFormats/Formats.xml").ToFileSystemPath());
            _section = (XmlElement)doc.DocumentElement.SelectSingleNode(section);
        }

        public IEnumerable<XmlNode> this[string category]
        {
            get
            {
                if (category == "$all$")
                    return _section.SelectNodes("Category/Command").Cast<XmlNode>();
                return _section.SelectNodes("Category").Cast<XmlElement>().Where(c => c.GetAttribute("Name") == category).SelectMany(c => c.SelectNodes("Command").Cast<XmlNode>());
            }
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _section.SelectNodes("Category").Cast<XmlElement>().Select(c => c.GetAttribute("Name")).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The commands of cross-reference formats.
    /// </summary>
    public class XmlFormats : XmlFormatsBase
    {
        public XmlFormats() : base("CrossReference")
        {
        }
    }

    /// <summary>
    /// The commands of auto-number formats.
    /// </summary>
    public class XmlAutoNumberFormats : XmlFormatsBase
    {
        public XmlAutoNumberFormats() : base("AutoNumber")
        {
        }
    }
}
