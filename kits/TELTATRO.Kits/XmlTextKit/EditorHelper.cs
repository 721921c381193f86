using System;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// Records the changes an edit makes to a document, so that they can be undone together;
    /// the owner is the editor they belong to (none for a batch job).
    /// </summary>
    public class ChangeTracker
    {
        public ChangeTracker(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; }

        public int ChangeCount { get; private set; }

        public void RecordChange(XmlNode node)
        {
            ChangeCount++;
        }
    }

    public static class EditorHelper
    {
        /// <summary>
        /// How the editors read an XML file into a document.
        /// </summary>
        public static Func<IUrl, XmlDocument> XmlDocumentLoader { get; } = url =>
        {
            var document = new XmlDocument();
            XmlDocumentWrapper.Load(document, url);
            return document;
        };
    }
}
