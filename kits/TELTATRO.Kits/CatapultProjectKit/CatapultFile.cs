using System.IO;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// A file of a project, held as an XML document: loaded from and saved to its SourceUrl.
    /// </summary>
    public partial class CatapultFile : ViewModelBase
    {
        public CatapultFile()
        {
        }

        public CatapultFile(CatapultProject project)
        {
            Project = project;
        }

        public CatapultProject Project { get; set; }

        public virtual IUrl SourceUrl { get; set; }

        public XmlDocument Document { get; set; }

        /// <summary>
        /// The root element a new, empty file of this kind starts with.
        /// </summary>
        protected virtual string RootNodeName => "CatapultFile";

        public virtual void Load(IUrl url)
        {
            var document = new XmlDocument();
            XmlDocumentWrapper.Load(document, url);
            Document = document;
            SourceUrl = url.ToUrl();
        }

        public bool TryLoad(IUrl url)
        {
            try
            {
                Load(url);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The file's document, made empty when none was loaded.
        /// </summary>
        protected XmlDocument AcquireDocument()
        {
            if (Document == null)
            {
                Document = new XmlDocument();
                Document.AppendChild(Document.CreateXmlDeclaration("1.0", "utf-8", null));
                Document.AppendChild(Document.CreateElement(RootNodeName));
            }
            return Document;
        }

        public virtual void Save()
        {
            Save(SourceUrl);
        }

        public virtual void Save(IUrl url)
        {
            var document = AcquireDocument();
            Directory.CreateDirectory(url.ToFolder().ToFileSystemPath());
            XmlDocumentWrapper.Save(document, url);
            SourceUrl = url.ToUrl();
        }
    }
}
