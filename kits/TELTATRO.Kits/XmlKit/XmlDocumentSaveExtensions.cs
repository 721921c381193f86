using System.IO;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    public static class XmlDocumentSaveExtensions
    {
        /// <summary>
        /// Saves the document to the file, making its folder.
        /// </summary>
        public static void Save(this XmlDocument document, IUrl url)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(url.ToFileSystemPath()));
            document.Save(url.ToFileSystemPath());
        }
    }
}
