using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// A licensed transporter that also reads the project the output was built from: its
    /// languages, its tables of contents and the titles of their entries.
    /// </summary>
    public abstract class SourceBasedTransporter : LicensedFileTransporter
    {
        private const string LinkedTitlePlaceholder = "[%=System.LinkedTitle%]";

        /// <summary>
        /// The projects exported for the output's other languages, by language; removed again by
        /// CleanupExportedProjectsAsync.
        /// </summary>
        protected Dictionary<string, IUrl> ExportedProjects { get; } = new Dictionary<string, IUrl>();

        /// <summary>
        /// The project's master TOC (Publisher.LoadMasterToc) read; null when there is none.
        /// </summary>
        public XmlDocument GetMasterToc()
        {
            return Publisher.LoadMasterToc();
        }

        /// <summary>
        /// The TOC of each of the output's languages with the file it was read from; empty when
        /// the project has none. A language whose exported project has no TOC of its own uses the
        /// master TOC.
        /// </summary>
        public Dictionary<string, Tuple<XmlDocument, IUrl>> GetAllTocs()
        {
            var tocs = new Dictionary<string, Tuple<XmlDocument, IUrl>>();
            IUrl master = Publisher.GetMasterTocUrl();
            if (master == null)
                return tocs;
            foreach (string locale in TargetLocales)
            {
                IUrl url = master;
                if (ExportedProjects.TryGetValue(locale, out var exported))
                {
                    IUrl translated = exported.AddFile(master.ToRelative(Publisher.ProjectFolder).ToString());
                    if (translated.DoesFileExist())
                        url = translated;
                }
                var doc = new XmlDocument();
                doc.Load(url.ToFileSystemPath());
                tocs[locale] = Tuple.Create(doc, url);
            }
            return tocs;
        }

        public string GetTocNodeTitle(XmlNode node)
        {
            return GetTocNodeTitle(node, Publisher.ProjectFolder);
        }

        /// <summary>
        /// The entry's Title; for an entry without one (or with the linked-title placeholder) the
        /// title of the topic it links to (looked for below baseUrl, then in the output folder),
        /// else the link's file name.
        /// </summary>
        public string GetTocNodeTitle(XmlNode node, IUrl baseUrl)
        {
            string title = node.Attributes?["Title"]?.Value;
            if (!string.IsNullOrEmpty(title) && title != LinkedTitlePlaceholder)
                return title;
            string link = node.Attributes?["Link"]?.Value;
            if (string.IsNullOrEmpty(link))
                return title ?? string.Empty;
            foreach (IUrl folder in new[] { baseUrl, SourceFolder }.Where(f => f != null))
            {
                IUrl topic = folder.AddFile(new Url(link).PlainPath);
                if (topic.DoesFileExist())
                {
                    string topicTitle = ReadTopicTitle(topic);
                    if (!string.IsNullOrEmpty(topicTitle))
                        return topicTitle;
                }
            }
            return new Url(link).GetFileName();
        }

        /// <summary>
        /// The topic's title element, else its first h1; null when it has neither or cannot be read.
        /// </summary>
        protected static string ReadTopicTitle(IUrl topic)
        {
            try
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(topic.ToFileSystemPath());
                var element = doc.SelectSingleNode("//*[local-name()='title']") ?? doc.SelectSingleNode("//*[local-name()='h1']");
                string text = element?.InnerText.Trim();
                return string.IsNullOrEmpty(text) ? null : text;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Removes the exported projects that lie in the temporary folder and forgets them all.
        /// </summary>
        public Task CleanupExportedProjectsAsync()
        {
            string temp = Url.ApplicationTempPath.ToFileSystemPath();
            foreach (IUrl folder in ExportedProjects.Values)
            {
                string path = folder.ToFileSystemPath();
                if (path.StartsWith(temp) && Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            ExportedProjects.Clear();
            return Task.CompletedTask;
        }
    }
}
