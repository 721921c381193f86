using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// What a destination takes from a published topic: its title, description (summary), CSH
    /// identifier and the TOC paths (entry titles from the top) that lead to it.
    /// </summary>
    public class TopicInfo
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string CshId { get; set; }

        /// <summary>
        /// The topic's language (its html element's xml:lang or lang); null when it names none.
        /// </summary>
        public string Language { get; set; }

        public List<StringList> TocPaths { get; set; } = new List<StringList>();
    }

    public static class TopicInfoHelper
    {
        /// <summary>
        /// The topic's information read from the output file: the title (the title element, else
        /// the first h1), the description meta tag and the language; and the TOC paths from the
        /// master TOC of the publish that runs; what the file does not give, or a file that does
        /// not load, keeps the defaults' values.
        /// </summary>
        public static TopicInfo TryLoadTopicInfo(IUrl file, TopicInfo defaults)
        {
            var info = new TopicInfo { Title = defaults.Title, Description = defaults.Description, CshId = defaults.CshId, Language = defaults.Language, TocPaths = defaults.TocPaths ?? new List<StringList>() };
            try
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(file.ToFileSystemPath());
                string title = Text(doc.SelectSingleNode("//*[local-name()='title']")) ?? Text(doc.SelectSingleNode("//*[local-name()='h1']"));
                info.Title = title ?? info.Title;
                info.Description = Meta(doc, "description") ?? info.Description;
                var root = doc.DocumentElement;
                string language = root?.GetAttribute("xml:lang");
                info.Language = string.IsNullOrEmpty(language) ? root?.GetAttribute("lang") : language;
                info.Language = string.IsNullOrEmpty(info.Language) ? defaults.Language : info.Language;
                info.TocPaths = ReadTocPaths(file) ?? info.TocPaths;
            }
            catch (Exception e) when (e is XmlException || e is System.IO.IOException || e is UnauthorizedAccessException)
            {
            }
            return info;
        }

        /// <summary>
        /// For each entry of the publish's master TOC that links to the file, the titles of the
        /// entries above it (from the top); null outside a publish or without a TOC.
        /// </summary>
        private static List<StringList> ReadTocPaths(IUrl file)
        {
            var publisher = Publisher.Current;
            XmlDocument toc = publisher?.MasterToc;
            if (toc == null)
                return null;
            // The links name the project's files; the output may hold Content's files at its root.
            string rel = file.ToRelative(publisher.SourceFolder).ToString();
            if (string.Equals(publisher.Target?.LookupAttribute("MoveOutputContentToRoot"), "true", StringComparison.OrdinalIgnoreCase))
                rel = "Content/" + rel;
            return toc.SelectNodes("//TocEntry[@Link]").Cast<XmlElement>()
                .Where(entry => string.Equals(new Url(entry.GetAttribute("Link")).PlainPath.TrimStart('/'), rel, StringComparison.OrdinalIgnoreCase))
                .Select(entry => new StringList(entry.SelectNodes("ancestor::TocEntry").Cast<XmlElement>().Select(a => a.GetAttribute("Title"))))
                .ToList();
        }

        private static string Text(XmlNode node)
        {
            string text = node?.InnerText.Trim();
            return string.IsNullOrEmpty(text) ? null : text;
        }

        private static string Meta(XmlDocument doc, string name)
        {
            var node = doc.SelectSingleNode($"//*[local-name()='meta'][@name='{name}']/@content");
            return string.IsNullOrEmpty(node?.Value) ? null : node.Value;
        }
    }
}
