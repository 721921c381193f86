using System.Xml;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    public partial class CatapultTopicFile
    {
        public XmlNode XmlRoot => Document?.DocumentElement;

        /// <summary>
        /// The file's name without extension, the title of last resort.
        /// </summary>
        public string FileTitle => SourceUrl?.GetFileName();

        /// <summary>
        /// An attribute of the topic's root ("TorbeTra:pageCount"); null when it has none.
        /// </summary>
        public string LookupAttribute(string name)
        {
            return XmlRoot == null ? null : XmlNodeWrapper.GetAttributeString(XmlRoot, name);
        }
    }

    public partial class CatapultTocFile
    {
        public XmlNode XmlRoot => AcquireDocument().DocumentElement;
    }

    public partial class CatapultSkinFile
    {
        public static string FilePatterns => "*." + Extension;

        public string Name => SourceUrl?.GetFileName();
    }
}
