using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.IndexingBaseKit
{
    /// <summary>
    /// What a source file of a search database is.
    /// </summary>
    public enum FileType
    {
        Topic = 0,
        MicroContent = 1
    }

    /// <summary>
    /// A search database of an output: the source files (topics and micro content, each with its
    /// type, text length and abstract) and the cache of their words. AddFile reads a file into
    /// it; a subclass writes it out (Save, SaveChunked).
    /// </summary>
    public abstract class IndexDatabase
    {
        private static readonly Regex Word = new Regex(@"\w+", RegexOptions.Compiled);
        private static readonly HashSet<string> Blocks = new HashSet<string> { "address", "blockquote", "br", "caption", "dd", "div", "dl", "dt", "h1", "h2", "h3", "h4", "h5", "h6", "hr", "li", "ol", "p", "pre", "table", "td", "th", "tr", "ul" };

        protected UrlList mSourceFiles = new UrlList();
        protected UrlList mChunkFiles = new UrlList();

        /// <summary>
        /// The database's master file; the chunks are written beside it.
        /// </summary>
        public virtual IUrl DatabaseUrl { get; set; }

        /// <summary>
        /// The folder the source files' addresses are written relative to.
        /// </summary>
        public IUrl RootUrl { get; set; }

        /// <summary>
        /// The folder of the stylesheets made for micro-content responses.
        /// </summary>
        public IUrl MicroContentCssUrl { get; set; }

        public bool GenerateSkinPreview { get; set; }

        public IndexCache Cache { get; set; } = new IndexCache();

        /// <summary>
        /// Per source file (same index as the source files): its FileType, its length in words.
        /// </summary>
        public List<int> FileTypes { get; } = new List<int>();
        public List<int> ContentLengths { get; } = new List<int>();

        /// <summary>
        /// The abstract of each topic, by its path from the root ("/Content/a.htm").
        /// </summary>
        public Dictionary<IUrl, string> TopicAbstracts { get; } = new Dictionary<IUrl, string>(new UrlTextComparer());

        public UrlList SourceFiles => mSourceFiles;

        public UrlList ChunkFiles => mChunkFiles;

        public abstract void Save(bool saveXmlWithBom, List<double> pageRankings = null, float relevanceWeight = 0.0f, string searchType = null, int nGramSize = 0, bool removeExtension = false);

        public abstract UrlList SaveChunked(int chunkSize, bool saveXmlWithBom, List<double> pageRankings = null, float relevanceWeight = 0.0f, string searchType = null, int nGramSize = 0, bool removeExtension = false);

        /// <summary>
        /// Reads an (X)HTML file into the database: its title (title element, else first h1, else
        /// file name), its words (the title's weigh more) under their stems, its length and its
        /// abstract (the description meta, else the start of its text).
        /// </summary>
        public void AddFile(IUrl file, FileType type)
        {
            var document = new XmlDocument { XmlResolver = null };
            XmlDocumentWrapper.Load(document, file);
            var root = document.DocumentElement;
            string title = Text(root.SelectSingleNode("//*[local-name()='title']"));
            if (string.IsNullOrEmpty(title))
                title = Text(root.SelectSingleNode("//*[local-name()='h1']"));
            var body = root.SelectSingleNode("//*[local-name()='body']") ?? root;
            string text = Text(body);

            int topicId = mSourceFiles.Count;
            Url url = file.ToUrl().Clone();
            url.Title = string.IsNullOrEmpty(title) ? url.NameWithoutExtension : title;
            mSourceFiles.Add(url);
            FileTypes.Add((int)type);

            int index = 0;
            foreach (Match word in Word.Matches(url.Title))
                Cache.AddPhrase(word.Value.ToLowerInvariant(), topicId, 10, index++);
            int bodyStart = index;
            foreach (Match word in Word.Matches(text))
                Cache.AddPhrase(word.Value.ToLowerInvariant(), topicId, 1, index++);
            ContentLengths.Add(index - bodyStart);

            if (type == FileType.Topic)
            {
                var description = root.SelectSingleNode("//*[local-name()='meta'][@name='description']") as XmlElement;
                string summary = description?.GetAttribute("content");
                if (string.IsNullOrEmpty(summary))
                    summary = text.Length > 150 ? text.Substring(0, 150) : text;
                TopicAbstracts[url.ToRootFrom(RootUrl.ToFolder())] = summary;
            }
        }

        /// <summary>
        /// The node's text as it stands, less scripts and styles, with a space between block
        /// elements and at line breaks (so "&lt;h1&gt;A&lt;/h1&gt;&lt;p&gt;B &lt;b&gt;C&lt;/b&gt;." gives "A B C.").
        /// </summary>
        private static string Text(XmlNode node)
        {
            if (node == null)
                return null;
            var text = new StringBuilder();
            AppendText(node, text);
            return Regex.Replace(text.ToString(), @"\s+", " ").Trim();
        }

        private static void AppendText(XmlNode node, StringBuilder text)
        {
            if (node is XmlElement)
            {
                if (node.LocalName == "script" || node.LocalName == "style")
                    return;
                bool block = Blocks.Contains(node.LocalName);
                if (block)
                    text.Append(' ');
                foreach (XmlNode child in node.ChildNodes)
                    AppendText(child, text);
                if (block)
                    text.Append(' ');
            }
            else if (node is XmlCharacterData && !(node is XmlComment))
                text.Append(node.Value);
        }

        private class UrlTextComparer : IEqualityComparer<IUrl>
        {
            public bool Equals(IUrl x, IUrl y)
            {
                return string.Equals(x?.ToString(), y?.ToString(), StringComparison.Ordinal);
            }

            public int GetHashCode(IUrl url)
            {
                return url.ToString().GetHashCode();
            }
        }
    }
}
