using System;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    public partial class CatapultFile
    {
        /// <summary>
        /// Why the file's XML could not be read, when it was loaded but did not parse (the
        /// project's TryLoadFile keeps such a file as plain bytes).
        /// </summary>
        public Exception XmlLoadException { get; set; }

        /// <summary>
        /// The links (href, src, Link) of the file's document, as written; filled by CacheLinkSet.
        /// </summary>
        public StringList LinkSet { get; private set; }

        public virtual void CacheLinkSet()
        {
            LinkSet = new StringList();
            if (Document == null)
                return;
            foreach (XmlAttribute attribute in Document.SelectNodes("//@*").Cast<XmlAttribute>())
            {
                if ((attribute.LocalName == "href" || attribute.LocalName == "src" || attribute.LocalName == "Link") && attribute.Value.Length > 0)
                    LinkSet.Add(attribute.Value);
            }
        }

        /// <summary>
        /// Forgets what was cached of the document (its links), after the document changed.
        /// </summary>
        public void Recache()
        {
            LinkSet = null;
        }

        /// <summary>
        /// The glossary terms the document uses (TorbeTra:glossaryTerm elements, by their text).
        /// </summary>
        public StringList GetGlossaryTerms()
        {
            var terms = new StringList();
            if (Document != null)
            {
                foreach (XmlNode term in Document.SelectNodes("//*[local-name()='glossaryTerm']"))
                    terms.AddUnique(term.InnerText.Trim());
            }
            return terms;
        }

        /// <summary>
        /// Makes the project-root links of the document ("/Content/a.htm") relative to the
        /// folder of file, where the document is about to be written.
        /// </summary>
        public void MakeRelativeLinks(IUrl file)
        {
            if (Document == null || Project == null)
                return;
            foreach (XmlAttribute attribute in Document.SelectNodes("//@*").Cast<XmlAttribute>().ToList())
            {
                if ((attribute.LocalName == "href" || attribute.LocalName == "src") && attribute.Value.StartsWith("/"))
                    attribute.Value = Project.BaseUrl.AddFile(attribute.Value).ToRelative(file.ToFolder()).ToString();
            }
        }

        /// <summary>
        /// A copy of the file object that shares its document (replace it to change the copy).
        /// </summary>
        public CatapultFile ShallowClone()
        {
            return (CatapultFile)MemberwiseClone();
        }
    }
}
