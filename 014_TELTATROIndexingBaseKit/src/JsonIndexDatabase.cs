/*
 * Writes a search index as a set of JavaScript files, each wrapping an object literal in
 * define({...}), built from the source files and the phrase cache inherited from IndexDatabase.
 * SaveChunked runs the writers in a fixed order because they pass data to each other through the
 * private maps. Micro-content ids feed the topic pass, and topic ids feed the URL pass. The topic
 * pass also fills the micro-content-to-file lists used for scopes, and the stem pass builds the
 * phrase rankings that the phrase pass writes. Each chunked writer records the first key that
 * lands in each chunk, and WriteSearchJson writes those maps into the main file.
 */
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlKit;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Linq;

namespace TELTATRO.IndexingBaseKit
{
    public class JsonIndexDatabase : IndexDatabase
    {
        /// <summary>
        /// Readers get the stored base URL given a js extension, so the main search file and the
        /// chunk folder follow it; a null base stays null.
        /// </summary>
        public override IUrl DatabaseUrl
        {
            get
            {
                if (base.DatabaseUrl == null) return null;
                return base.DatabaseUrl.ToExtension("js");
            }
            // Stores the value as given; the extension change happens only on read.
            set
            {
                base.DatabaseUrl = value;
            }
        }

        /// <summary>
        /// Maps phrase text to topic id to word positions and weights. It is filled while stems are
        /// written and read by WritePhraseChunks, sorted with the same comparer as the stems.
        /// </summary>
        private SortedDictionary<string, Dictionary<int, JsonIndexPhrase>> _phraseIndexRankMap;
        /// <summary>
        /// Maps a relative topic URL to its source-file index. WriteTopicChunks fills it and
        /// WriteUrlChunks reads it in key order.
        /// </summary>
        private SortedDictionary<string, int> _urlTopicIdMap;
        /// <summary>
        /// Maps a root-relative micro-content path to its id. It also serves as the set of files
        /// already written, so a repeated path gets one record, and WriteTopicChunks reads ids back
        /// from it.
        /// </summary>
        private SortedDictionary<string, int> _urlMicroContentIdMap;
        /// <summary>
        /// Maps the chunk count reported by the writer after a write to the first topic index that
        /// landed in that chunk.
        /// </summary>
        private Dictionary<int, int> _topicChunkMap = new Dictionary<int, int>();
        /// <summary>
        /// Same scheme as the topic map, holding micro-content ids.
        /// </summary>
        private Dictionary<int, int> _microContentChunkMap = new Dictionary<int, int>();
        /// <summary>
        /// Maps a chunk to two strings, the phrase and its topic id as text, which WriteSearchJson
        /// writes as ['phrase',id].
        /// </summary>
        private Dictionary<int, string[]> _phraseChunkMap = new Dictionary<int, string[]>();
        /// <summary>
        /// Maps a chunk to a lowercased stem; gaps between recorded chunks are filled, so every
        /// chunk up to the last seen has an entry.
        /// </summary>
        private Dictionary<int, string> _stemChunkMap = new Dictionary<int, string>();
        /// <summary>
        /// Maps a chunk to the first URL key written into it.
        /// </summary>
        private Dictionary<int, string> _urlChunkMap = new Dictionary<int, string>();
        /// <summary>
        /// Maps a scope name, still wrapped in its double quotes, to the micro-content ids in that
        /// scope.
        /// </summary>
        private Dictionary<string, List<int>> _microContentScopeMap = new Dictionary<string, List<int>>();
        /// <summary>
        /// Maps a micro-content id to the indices of the source files that carry it; the topic pass
        /// fills it.
        /// </summary>
        private Dictionary<int, List<int>> _microContentTopicMap = new Dictionary<int, List<int>>();

        /// <summary>
        /// All three sorted maps use the same shared comparer that sorts the stems, so keys are
        /// enumerated in one consistent order.
        /// </summary>
        public JsonIndexDatabase()
        {
            _phraseIndexRankMap = new SortedDictionary<string, Dictionary<int, JsonIndexPhrase>>(UnicodeStringComparer.Shared);
            _urlTopicIdMap = new SortedDictionary<string, int>(UnicodeStringComparer.Shared);
            _urlMicroContentIdMap = new SortedDictionary<string, int>(UnicodeStringComparer.Shared);
        }

        /// <summary>
        /// Writes the same files as SaveChunked, passing -1 as the chunk size and dropping the
        /// returned list; mChunkFiles is still set.
        /// </summary>
        public override void Save(bool saveXmlWithBom, List<double> pageRankings = null, float relevanceWeight = 0.0f, string searchType = null, int nGramSize = 0, bool removeExtension = false)
        {
            SaveChunked(-1, saveXmlWithBom, pageRankings, relevanceWeight, searchType, nGramSize, removeExtension);
        }

        /// <summary>
        /// Returns every file written, with chunk files first and the main search file last, and
        /// also stores the list in mChunkFiles. With no Cache nothing is written and the list is
        /// empty. With a Cache but no stems, only the main file is written, holding whatever the
        /// chunk maps already contain.
        /// </summary>
        public override UrlList SaveChunked(int chunkSize, bool saveXmlWithBom, List<double> pageRankings = null, float relevanceWeight = 0.0f, string searchType = null, int nGramSize = 0, bool removeExtension = false)
        {
            var chunkFiles = new UrlList();

            if (Cache != null)
            {
                var stems = Cache.GetStems();

                stems.Sort(UnicodeStringComparer.Shared);

                if (stems.Count > 0)
                {
                    // Order matters. Micro-content comes before topics, which look up its ids.
                    // Topics come before URLs, which read _urlTopicIdMap. Stems come before
                    // phrases, which read _phraseIndexRankMap. Scopes come after topics, which
                    // fill _microContentTopicMap.
                    chunkFiles.AddRange(WriteMicroContentChunks(chunkSize, saveXmlWithBom));
                    chunkFiles.AddRange(WriteTopicChunks(pageRankings, chunkSize, saveXmlWithBom, removeExtension));
                    chunkFiles.AddRange(WriteUrlChunks(chunkSize, saveXmlWithBom));
                    chunkFiles.AddRange(WriteStemChunks(stems, chunkSize, saveXmlWithBom));
                    chunkFiles.AddRange(WritePhraseChunks(chunkSize, saveXmlWithBom));
                    chunkFiles.Add(WriteMicroContentScopes(saveXmlWithBom));
                }

                // Written last because it lists the chunk maps that the writers above fill.
                chunkFiles.Add((Url)WriteSearchJson(relevanceWeight, searchType, nGramSize, saveXmlWithBom));
            }

            mChunkFiles = chunkFiles;

            return chunkFiles;
        }

        /// <summary>
        /// Builds numChunks URLs in the database folder from the base name alone by inserting the
        /// index before the extension. For example, 2 with "SearchUrl_Chunk.js" gives
        /// SearchUrl_Chunk0.js and SearchUrl_Chunk1.js; zero gives an empty list.
        /// </summary>
        protected UrlList GetChunkFiles(int numChunks, string fileName)
        {
            var databaseFolderUrl = DatabaseUrl.ToFolder();
            var chunkFiles = new UrlList();

            for (var i = 0; i < numChunks; i++)
            {
                var chunkUrl = databaseFolderUrl.AddFile(fileName).ToUrl();
                chunkUrl.Name = StringHelpers.FormatInvariant("{0}{1}.{2}", chunkUrl.NameWithoutExtension, i, chunkUrl.Extension);

                chunkFiles.Add(chunkUrl);
            }

            return chunkFiles;
        }

        /// <summary>
        /// Writes the main file at DatabaseUrl as
        /// define({r:…,st:'…',n:…,t:[…],m:[…],u:[…],s:[…],p:[…]});. It holds the settings plus, for
        /// each chunk map, the first key of each chunk in the map's enumeration order.
        /// </summary>
        protected IUrl WriteSearchJson(float relevanceWeight, string searchType, int nGramSize, bool saveWithBOM)
        {
            StreamWriter writer = null;
            // Encoding.UTF8 makes StreamWriter emit a byte order mark, while the path-only
            // constructor writes UTF-8 without one; WriteMicroContentScopes uses the same pattern.
            if (saveWithBOM)
            {
                writer = new StreamWriter(DatabaseUrl.ToFileSystemPath(), append: false, encoding: Encoding.UTF8);
            }
            else
            {
                writer = new StreamWriter(DatabaseUrl.ToFileSystemPath());
            }

            using (writer)
            {
                writer.Write("define({");

                // relevanceWeight and nGramSize are written bare as numbers, and searchType inside
                // single quotes.
                writer.Write(StringHelpers.FormatInvariant("r:{0},st:'{1}',n:{2},", relevanceWeight, searchType, nGramSize));

                var topics = new StringList(',');
                // Only the map values are written, not the chunk keys, so a reader matches entries
                // to chunks by their position in each array.
                foreach (var t in _topicChunkMap)
                {
                    topics.Add(t.Value.ToString());
                }
                writer.Write(StringHelpers.FormatInvariant("t:[{0}],", topics));

                var mcs = new StringList(',');
                foreach (var m in _microContentChunkMap)
                {
                    mcs.Add(m.Value.ToString());
                }
                writer.Write(StringHelpers.FormatInvariant("m:[{0}],", mcs));

                var urls = new StringList(',');
                foreach (var u in _urlChunkMap)
                {
                    urls.Add(StringHelpers.FormatInvariant("'{0}'", HttpUtility.JavaScriptStringEncode(u.Value)));
                }
                writer.Write(StringHelpers.FormatInvariant("u:[{0}],", urls));

                var stems = new StringList(',');
                foreach (var s in _stemChunkMap)
                {
                    stems.Add(StringHelpers.FormatInvariant("'{0}'", HttpUtility.JavaScriptStringEncode(s.Value)));
                }
                writer.Write(StringHelpers.FormatInvariant("s:[{0}],", stems));

                var phrases = new StringList(',');
                // Each phrase entry pairs the first phrase recorded for a chunk with its topic id,
                // e.g. the value ["run","7"] becomes ['run',7].
                var keys = _phraseChunkMap.Keys;
                foreach (var k in keys)
                {
                    string[] strs;
                    _phraseChunkMap.TryGetValue(k, out strs);

                    phrases.Add(StringHelpers.FormatInvariant("['{0}',{1}]", HttpUtility.JavaScriptStringEncode(strs[0]), strs[1]));
                }
                writer.Write(StringHelpers.FormatInvariant("p:[{0}]", phrases));

                writer.Write("});");
            }
            return DatabaseUrl;
        }

        /// <summary>
        /// Writes the URL-to-topic-id map in sorted key order as "url":id entries and records the
        /// first URL of each chunk. It reads _urlTopicIdMap, so it must run after WriteTopicChunks.
        /// </summary>
        protected UrlList WriteUrlChunks(int chunkSize, bool saveWithBOM)
        {
            var databaseFolderUrl = DatabaseUrl.ToFolder();
            var baseFileName = "SearchUrl_Chunk.js";

            using (var writer = new ChunkWriter(databaseFolderUrl.AddFile(baseFileName), chunkSize, () =>
            {
                return "define({";
            }, () =>
            {
                return "});";
            }))
            {
                writer.SaveWithBOM = saveWithBOM;

                foreach (var url in _urlTopicIdMap)
                {
                    var uKey = url.Key;
                    var uVal = url.Value;

                    writer.Write(StringHelpers.FormatInvariant("\"{0}\":{1},", HttpUtility.JavaScriptStringEncode(uKey), uVal), true);

                    // The chunk count after the write identifies the chunk the entry went into;
                    // only the first entry seen for each count is kept.
                    var curChunk = writer.NumberOfChunks;
                    if (!_urlChunkMap.ContainsKey(curChunk))
                    {
                        _urlChunkMap.Add(curChunk, uKey);
                    }
                }

                return GetChunkFiles(writer.NumberOfChunks, baseFileName);
            }
        }

        /// <summary>
        /// Writes one record per distinct micro-content file, read from its XHTML: body markup,
        /// phrase metas, link target, truncation flag, stylesheet list and scopes. Ids start at 0
        /// and rise by one per new file in source order.
        /// </summary>
        protected UrlList WriteMicroContentChunks(int chunkSize, bool saveWithBOM)
        {
            // Two fixed skin stylesheets, resolved against RootUrl, head every record's stylesheet
            // list.
            var common_css_url = new Url(RootUrl, "../Skins/Default/Stylesheets/TextEffects.micro-content.css");
            var table_css_url = new Url(RootUrl, "../Skins/Default/Stylesheets/Topic.micro-content.css");

            var rootFolderUrl = RootUrl.ToFolder();
            var databaseFolderUrl = DatabaseUrl.ToFolder();
            var baseFileName = "MicroContent_Chunk.js";

            using (var writer = new ChunkWriter(databaseFolderUrl.AddFile(baseFileName), chunkSize, () =>
            {
                return "define({";
            }, () =>
            {
                return "});";
            }))
            {
                writer.SaveWithBOM = saveWithBOM;

                var mcId = 0;
                for (var i = 0; i < mSourceFiles.Count; i++)
                {
                    var sourceFile = mSourceFiles[i];

                    // FileTypes runs parallel to mSourceFiles, so index i gives the type of the
                    // same file.
                    if (FileTypes[i] == (int)FileType.MicroContent)
                    {
                        IUrl fileUrl = sourceFile.ToPathOnly();
                        // This key, the path only and relative to the root folder, must match the
                        // one WriteTopicChunks builds when it looks up the id.
                        var fileRelativePath = fileUrl.ToPathOnly().ToRootFrom(rootFolderUrl);
                        var fileRelativeUrl = fileRelativePath.ToString();

                        // A path already seen is skipped entirely, so a later duplicate gets no
                        // id, record or scopes of its own.
                        if (!_urlMicroContentIdMap.ContainsKey(fileRelativeUrl))
                        {
                            // Record fields: u is the file URL, c the body markup, p the phrases,
                            // l the link, tr the truncated flag, s the stylesheets and sc the
                            // scopes. Doubled braces are literal braces for the formatter.
                            var record_template = "\"{0}\":{{u:\"{1}\",c:\"{2}\",p:[{3}],l:\"{4}\",tr:{5},s:[{6}],sc:[{7}]}},";
                            var xmlDoc = new System.Xml.XmlDocument();
                            XmlDocumentWrapper.Load(xmlDoc, fileUrl);

                            System.Xml.XmlNode contentNode = xmlDoc.SelectSingleNode("/html/body");
                            System.Xml.XmlNode scopeNode = xmlDoc.SelectSingleNode("/html/head/meta[@name='scopes']");
                            string scopes = XmlNodeWrapper.GetAttributeString(scopeNode, "value", "");
                            // Each comma-separated scope is wrapped in double quotes without
                            // trimming or encoding, so "a,b" becomes "a","b" and an empty value
                            // becomes the single entry "".
                            var scopesList = String.Join(",", scopes.Split(new String[] { "," }).Select(s => "\"" + s + "\"").ToArray());

                            Func<string, string> process_url = (link) =>
                            {
                                // Links are resolved against the micro-content file's own location
                                // and then made relative to RootUrl; a blank link gives an empty
                                // string.
                                return string.IsNullOrWhiteSpace(link) ? string.Empty : ((IUrl)new Url(fileUrl.ToBaseUrl(), link).ToRelative(RootUrl)).ToString();
                            };

                            // Only phrase metas with a non-empty value are kept, each
                            // JavaScript-encoded and quoted.
                            var phrases = xmlDoc.SelectNodes("/html/head/meta[@name='phrase']").OfType<System.Xml.XmlNode>().Select(x => { return XmlNodeWrapper.GetAttributeString(x, "value", (string)null); }).Where(x => !string.IsNullOrEmpty(x)).Select(x => { return "\"" + HttpUtility.JavaScriptStringEncode(x) + "\""; });
                            var linkto = xmlDoc.SelectSingleNode("/html/head/meta[@name='linkto']");
                            var link = process_url.Invoke(XmlNodeWrapper.GetAttributeString(linkto, "value", string.Empty));
                            var truncated = XmlNodeWrapper.GetAttributeBool(xmlDoc.SelectSingleNode("/html/head/meta[@name='truncated']"), "value", false);

                            var sanitized_styles_url = new List<string>();

                            foreach (var style_url in new[] { common_css_url, table_css_url })
                            {

                                var styleUrlRelative = style_url.ToRelative(rootFolderUrl);
                                // Outside skin preview the hashed text is prefixed by the root
                                // folder and a newline, so the micro-response tag differs between
                                // the two modes. Its value comes from string.GetHashCode and
                                // depends on the runtime's string hashing.
                                var realUrlNoHash = GenerateSkinPreview ? styleUrlRelative.ToString() : rootFolderUrl.ToString() + "\n" + styleUrlRelative.ToString();
                                var hash = realUrlNoHash.GetHashCode();

                                var sanitized_style_url = new Url(style_url.ToFolder(), style_url.Name, "micro-response" + hash.ToString());
                                var sanitized_style_url_relative = sanitized_style_url.ToRelative(RootUrl);

                                sanitized_styles_url.Add("\"" + HttpUtility.JavaScriptStringEncode(sanitized_style_url_relative.ToString()) + "\"");
                            }

                            var sanitized_css_file_paths = new List<string>();

                            // Outside skin preview the root folder leads the path list, mirroring
                            // the prefix hashed above.
                            if (!GenerateSkinPreview)
                            {
                                sanitized_css_file_paths.Add(rootFolderUrl.ToString());
                            }

                            // Stylesheet links marked data-mc-generated are ignored. Table styles
                            // join the record's list directly; all other stylesheets only feed the
                            // hash that names a combined micro-response CSS file.
                            foreach (var _node in xmlDoc.SelectNodes("/html/head/link[@rel='stylesheet']"))
                            {
                                var node = _node as System.Xml.XmlNode;
                                if (node != null && !XmlNodeWrapper.GetAttributeBool(node, "data-mc-generated", false))
                                {
                                    var href = XmlNodeWrapper.GetAttributeString(node, "href", null);
                                    if (!string.IsNullOrEmpty(href))
                                    {
                                        var ss_url = new Url(fileUrl.ToBaseUrl(), href);

                                        if (CssStylesheet.IsTableStyle(ss_url))
                                        {
                                            sanitized_styles_url.Add("\"" + HttpUtility.JavaScriptStringEncode(ss_url.ToRelative(RootUrl).ToString()) + "\"");
                                        }
                                        else
                                        {
                                            sanitized_css_file_paths.Add(ss_url.ToRelative(rootFolderUrl).ToString());
                                        }
                                    }
                                }
                            }

                            // Joining with newlines and hashing gives one file name per ordered
                            // set of paths, so files with the same root and stylesheets share one
                            // micro-response<hash>.css.
                            var fhash = string.Join("\n", sanitized_css_file_paths).GetHashCode();

                            var mc_css_path = new Url(MicroContentCssUrl, "micro-response" + fhash.ToString() + ".css");

                            sanitized_styles_url.Add("\"" + HttpUtility.JavaScriptStringEncode(mc_css_path.ToRelative(RootUrl).ToString()) + "\"");

                            // The file must contain /html/body; its inner markup is written
                            // JavaScript-encoded as c.
                            writer.Write(StringHelpers.FormatInvariant(record_template,
                                mcId,
                                HttpUtility.JavaScriptStringEncode(fileUrl.ToRelative(RootUrl).ToString()),
                                HttpUtility.JavaScriptStringEncode(contentNode.InnerXml),
                                String.Join(",", phrases),
                                HttpUtility.JavaScriptStringEncode(link),
                                truncated ? "true" : "false",
                                String.Join(",", sanitized_styles_url),
                                scopesList),
                                true);

                            int currentChunk = writer.NumberOfChunks;
                            if (!_microContentChunkMap.ContainsKey(currentChunk))
                            {
                                _microContentChunkMap.Add(currentChunk, mcId);
                            }

                            // record the scopes
                            if (!string.IsNullOrEmpty(scopesList))
                            {
                                foreach (var scope in scopesList.Split(new String[] { "," }))
                                {
                                    List<int> topicList;
                                    if (_microContentScopeMap.TryGetValue(scope, out topicList) == false)
                                    {
                                        _microContentScopeMap[scope] = topicList = new List<int>();
                                    }
                                    topicList.Add(mcId);
                                }
                            }

                            // mcId advances only here, after the record, chunk map and scopes have
                            // used the current value.
                            _urlMicroContentIdMap.Add(fileRelativeUrl, mcId++);
                        }
                    }
                }

                return GetChunkFiles(writer.NumberOfChunks, baseFileName);
            }
        }

        /// <summary>
        /// Writes MicroContentScopes.js with one entry per scope, listing the source-file indices
        /// of every micro-content file in it. For example, scope "a" holding ids 0 and 2, found in
        /// files 4 and 9, gives "a":{t:[4,9]}. Needs _microContentTopicMap from WriteTopicChunks;
        /// an id missing there throws KeyNotFoundException.
        /// </summary>
        protected Url WriteMicroContentScopes(bool saveWithBOM)
        {
            var baseFileName = "MicroContentScopes.js";

            var databaseFolderUrl = DatabaseUrl.ToFolder();
            var url = databaseFolderUrl.AddFile(baseFileName).ToUrl();

            StreamWriter writer = null;
            if (saveWithBOM)
            {
                writer = new StreamWriter(url.ToFileSystemPath(), append: false, encoding: Encoding.UTF8);
            }
            else
            {
                writer = new StreamWriter(url.ToFileSystemPath());
            }

            using (writer)
            {
                writer.Write("define({");
                foreach (var key in _microContentScopeMap.Keys)
                {
                    var topics = _microContentScopeMap[key].SelectMany(mcID => _microContentTopicMap[mcID]).ToArray();
                    // The key goes in unquoted because it already carries its quotes from
                    // WriteMicroContentChunks.
                    var template = "{0}:{{t:[{1}]}},";
                    writer.Write(StringHelpers.FormatInvariant(template, key, String.Join(",", topics)));
                }
                writer.Write("});");
            }
            return url;
        }

        /// <summary>
        /// Writes one record per source file, keyed by its index i in mSourceFiles; that index is
        /// the topic id used by the URL, stem and phrase files.
        /// </summary>
        protected UrlList WriteTopicChunks(List<double> pageRankings, int chunkSize, bool saveWithBOM, bool removeExtension)
        {
            var databaseFolderUrl = DatabaseUrl.ToFolder();
            var baseFileName = "SearchTopic_Chunk.js";

            using (var writer = new ChunkWriter(databaseFolderUrl.AddFile(baseFileName), chunkSize, () =>
            {
                return "define({";
            }, () =>
            {
                return "});";
            }))
            {
                writer.SaveWithBOM = saveWithBOM;

                for (var i = 0; i < mSourceFiles.Count; i++)
                {
                    var sourceFile = mSourceFiles[i];
                    
                    // The root-relative path keys TopicAbstracts and the micro-content id lookup.
                    // The RootUrl-relative URL, with its extension optionally stripped, is what
                    // gets written and stored in _urlTopicIdMap.
                    var sourceFileRelativePath = sourceFile.ToRootFrom(RootUrl.ToFolder());
                    var sourceFileRelativeUrl = sourceFile.ToRelative(RootUrl).ToString();
                    if (removeExtension)
                    {
                        // The relative URL is given a leading slash so it parses as a rooted path
                        // before its extension is removed.
                        sourceFileRelativeUrl = ((IUrl)new Url("/" + sourceFileRelativeUrl, UrlParseOptions.None, UriKind.RelativeOrAbsolute)).RemoveExtension().ToString();
                    }
                    var fileType = (FileType)FileTypes[i];
                    // Common fields are y (the file type as an integer), u (URL), l (content
                    // length) and t (title); per-type fields are appended before the closing
                    // braces.
                    var template = "\"{0}\":{{y:{1},u:\"{2}\",l:{3},t:\"{4}\"";
                    var s = new List<object>() { i, (int)fileType, HttpUtility.JavaScriptStringEncode(sourceFileRelativeUrl), ContentLengths[i], HttpUtility.JavaScriptStringEncode(sourceFile.Title) };
                    
                    switch (fileType)
                    {
                        // Topics add i, the page ranking at the same index or 0 without rankings,
                        // and a, the abstract; TopicAbstracts must hold an entry for the path.
                        case FileType.Topic:
                            template += ",i:{5},a:\"{6}\"";
                            s.Add(pageRankings == null ? 0 : pageRankings[i]);
                            s.Add( System.Web.HttpUtility.JavaScriptStringEncode(TopicAbstracts[sourceFileRelativePath]));
                            break;
                        // Micro-content files add m, their id, and record this file index under
                        // that id for the scope file. The indexer throws if
                        // WriteMicroContentChunks gave the path no id.
                        case FileType.MicroContent:
                            var mcId = _urlMicroContentIdMap[sourceFileRelativePath.ToPathOnly().ToString()];
                            template += ",m:{5}";
                            s.Add(mcId);

                            List<int> tList;
                            if (_microContentTopicMap.TryGetValue(mcId, out tList) == false)
                            {
                                _microContentTopicMap[mcId] = tList = new List<int>();
                            }
                            tList.Add(i);
                            break;
                    }

                    template += "}},";
                    writer.Write(StringHelpers.FormatInvariant(template, s.ToArray()), true);

                    int currentChunk = writer.NumberOfChunks;
                    if (!_topicChunkMap.ContainsKey(currentChunk))
                    {
                        _topicChunkMap.Add(currentChunk, i);
                    }

                    // Add throws ArgumentException if two files produce the same URL, for example
                    // a.htm and a.html once extensions are removed.
                    _urlTopicIdMap.Add(sourceFileRelativeUrl, i);
                }

                return GetChunkFiles(writer.NumberOfChunks, baseFileName);
            }
        }

        /// <summary>
        /// Writes stems in sorted order as define({"stem":{"phrase":[topic ids],…},…}); and fills
        /// _phraseIndexRankMap from the phrase cache for WritePhraseChunks. The stem list must not
        /// be empty, since stems[0] seeds the first header.
        /// </summary>
        protected UrlList WriteStemChunks(List<string> stems, int chunkSize, bool saveWithBOM)
        {
            var databaseFolderUrl = DatabaseUrl.ToFolder();
            var baseFileName = "SearchStem_Chunk.js";

            var curStem = stems[0];
            var wroteClosingCurly = false;
            var prevChunk = -1;

            _stemChunkMap.Clear();

            // The header and footer lambdas capture curStem and wroteClosingCurly, so they read
            // the values current when a chunk opens or closes. A chunk starting mid-stem reopens
            // that stem's object, and the footer adds the stem's brace only if it is still open.
            using (var writer = new ChunkWriter(databaseFolderUrl.AddFile(baseFileName), chunkSize, () =>
            {
                return StringHelpers.FormatInvariant("define({{\"{0}\":{{", HttpUtility.JavaScriptStringEncode(curStem));
            }, () =>
            {
                return StringHelpers.FormatInvariant("{0}}});", wroteClosingCurly ? string.Empty : "}");
            }))
            {
                writer.SaveWithBOM = saveWithBOM;

                foreach (var stem in stems)
                {
                    /* Keep track of which chunk each stem maps to */
                    int curChunk = writer.NumberOfChunks;
                    // When the writer has moved past prevChunk, every chunk up to the current one
                    // maps to curStem, which still names the stem whose output filled them. For
                    // example, prevChunk 1 and curChunk 3 map chunks 2 and 3 to that stem.
                    if (!_stemChunkMap.ContainsKey(curChunk))
                    {
                        for (int i = prevChunk + 1; i <= curChunk; i++)
                        {
                            _stemChunkMap.Add(i, curStem.ToLower());
                        }
                    }
                    prevChunk = curChunk;

                    // The first stem's key comes from the opening header because curStem already
                    // equals it; later stems write their own key.
                    if (curStem != stem)
                    {
                        curStem = stem;
                        writer.Write(StringHelpers.FormatInvariant("\"{0}\":{{", HttpUtility.JavaScriptStringEncode(stem)), true, false);
                        wroteClosingCurly = false;
                    }
                    // vocabulary groups topic ids per phrase for this stem only, while
                    // _phraseIndexRankMap accumulates positions and weights across all stems.
                    var vocabulary = new Dictionary<string, HashSet<int>>();
                    using (var phrases = Cache.LookupPhrases(stem))
                    {
                        foreach (var phrase in phrases.Rows.OfType<DataRow>())
                        {
                            // The cache rows must carry Text as a string and TopicID, Ranking and
                            // WordIndex as ints for these casts.
                            var phraseText = (string)phrase["Text"];
                            var topicId = (int)phrase["TopicID"];
                            var weight = (int)phrase["Ranking"];
                            var index = (int)phrase["WordIndex"];

                            Dictionary<int, JsonIndexPhrase> ranks;
                            if (_phraseIndexRankMap.TryGetValue(phraseText, out ranks) == false)
                            {
                                ranks = new Dictionary<int, JsonIndexPhrase>();
                                _phraseIndexRankMap.Add(phraseText, ranks);
                            }

                            JsonIndexPhrase indices;
                            if (ranks.TryGetValue(topicId, out indices) == false)
                            {
                                indices = new JsonIndexPhrase();
                                ranks.Add(topicId, indices);
                            }
                            // Adds this word position and its ranking weight to the phrase's entry
                            // for this topic.
                            indices.AddWord(index, weight);

                            HashSet<int> docIndices;
                            if (vocabulary.TryGetValue(phraseText, out docIndices) == false)
                            {
                                docIndices = new HashSet<int>();
                                vocabulary.Add(phraseText, docIndices);
                            }
                            docIndices.Add(topicId);
                        }
                    }

                    foreach (var phrase in vocabulary.Keys)
                    {
                        HashSet<int> docIndices;
                        vocabulary.TryGetValue(phrase, out docIndices);

                        var docArray = new StringList(',');
                        foreach (var dIndex in docIndices)
                        {
                            docArray.Add(dIndex.ToString());
                        }

                        // Topic ids come from a HashSet, so each appears once per phrase, in no
                        // sorted order.
                        writer.Write(StringHelpers.FormatInvariant("\"{0}\":[{1}],", HttpUtility.JavaScriptStringEncode(phrase), docArray), true);
                    }

                    // Closes the stem's object; wroteClosingCurly then tells the footer not to
                    // close it again.
                    writer.Write("},", false);
                    wroteClosingCurly = true;
                }

                return GetChunkFiles(writer.NumberOfChunks, baseFileName);
            }
        }

        /// <summary>
        /// Writes each phrase from _phraseIndexRankMap in the comparer's order as
        /// "phrase":{topicId:{…},…}, with each topic body from ToJson. It must follow
        /// WriteStemChunks, since phrases[0] needs at least one recorded phrase.
        /// </summary>
        protected UrlList WritePhraseChunks(int chunkSize, bool saveWithBOM)
        {
            var databaseFolderUrl = DatabaseUrl.ToFolder();
            var baseFileName = "SearchPhrase_Chunk.js";

            var phrases = new List<string>(_phraseIndexRankMap.Keys);
            var curPhrase = phrases[0];
            var wroteClosingCurly = false;

            // Same captured header and footer scheme as the stem file: a chunk starting inside a
            // phrase reopens it.
            using (var writer = new ChunkWriter(databaseFolderUrl.AddFile(baseFileName), chunkSize, () =>
            {
                return StringHelpers.FormatInvariant("define({{\"{0}\":{{", HttpUtility.JavaScriptStringEncode(curPhrase));
            }, () =>
            {
                return StringHelpers.FormatInvariant("{0}}});", wroteClosingCurly ? string.Empty : "}");
            }))
            {
                writer.SaveWithBOM = saveWithBOM;

                // The first phrase's key comes from the opening header because curPhrase already
                // equals it; later phrases write their own key.
                foreach (var phrase in _phraseIndexRankMap.Keys)
                {
                    if (!curPhrase.Equals(phrase))
                    {
                        curPhrase = phrase;
                        writer.Write(StringHelpers.FormatInvariant("\"{0}\":{{", HttpUtility.JavaScriptStringEncode(curPhrase)), true, false);
                        wroteClosingCurly = false;
                    }

                    Dictionary<int, JsonIndexPhrase> phraseRankings;
                    _phraseIndexRankMap.TryGetValue(phrase, out phraseRankings);

                    foreach (var topicId in phraseRankings.Keys)
                    {
                        writer.Write(StringHelpers.FormatInvariant("{0}:{{{1}}},", topicId, phraseRankings[topicId].ToJson()), true);

                        /* Keep track of which chunk each phrase maps to */
                        int curChunk = writer.NumberOfChunks;
                        string[] pData;
                        // Only the first topic written into each chunk is kept, as the phrase plus
                        // the topic id text, for the p array of the main file.
                        if (!_phraseChunkMap.TryGetValue(curChunk, out pData))
                        {
                            _phraseChunkMap.Add(curChunk, new string[] { phrase, topicId.ToString() });
                        }
                    }

                    // Closes the phrase's object, and the flag stops the footer from closing it
                    // twice.
                    writer.Write("},", false);
                    wroteClosingCurly = true;
                }
                return GetChunkFiles(writer.NumberOfChunks, baseFileName);
            }
        }
    }
}
