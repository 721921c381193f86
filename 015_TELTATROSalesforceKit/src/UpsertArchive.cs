/*
 * Turns registered article files into a JSON request for upserting Salesforce knowledge articles.
 * Close first fills the static SmartLinks map from source paths to article URLs. It then reads
 * each file, runs the inline filters, takes the HTML body and builds a field dictionary per
 * article. Records whose file exists and whose body fits the size limit go into the request.txt
 * entry of the zip, and the rest go to EjectionMapList. Patch, Exists, GetBase64 and
 * GetHelpControlItems resolve relative links against the static CurrentPath, which Close sets to
 * the file being processed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit
{
    public class UpsertArchive : BaseArchive
    {
        /// <summary>
        /// A body of this many characters or more is kept out of the request and goes to the
        /// ejection list instead.
        /// </summary>
        public const int _MAX_FIELD_SIZE = 32000;
        /// <summary>
        /// Counts the registered files, including any that end up in the ejection list.
        /// </summary>
        public int RecordsAwaitingInsert => Files.Count;

        public int RecordsInserted { get; set; }

        public static UpsertArchive Create(SalesforceFileTransporter fileTransporter, string path)
        {
            return new UpsertArchive(fileTransporter)
            {
                Archive = new ZipArchive(File.Open(path, FileMode.Create), ZipArchiveMode.Create),
                ArchivePath = path
            };
        }

        /// <summary>
        /// Maps source path to an existing record id. An entry adds Id to that record, turns
        /// language and channel handling into update behaviour, and in lightning mode is the only
        /// source of smart links.
        /// </summary>
        public Dictionary<string, string> UpsertMap { get; set; } = new Dictionary<string, string>();

        public List<Dictionary<string, object>> EjectionMapList => _EjectionMapList;
        /// <summary>
        /// Filled by Close with the records that were not sent, each carrying its source Path.
        /// </summary>
        private List<Dictionary<string, object>> _EjectionMapList = new List<Dictionary<string, object>>();

        public List<string> Channels { get; set; }

        public List<string> AllIds { get; set; }

        public string ArticleType { get; set; } = string.Empty;

        public HashSet<string> SupportedLanguages { get; set; }

        public string ContentRoot { get; set; }

        public string RecordTypeId { get; set; } = string.Empty;

        public bool GenerateLightningLinks { get; set; }

        public string OrganizationLocale { get; set; }

        /// <summary>
        /// Receives the file's Url and its title and returns the UrlName. GetUrlName calls it, so
        /// Close needs it set.
        /// </summary>
        public Func<IUrl, string, string> UrlGenerator { get; set; }
        public UpsertArchive(SalesforceFileTransporter fileTransporter)
            : base(fileTransporter)
        {

        }

        public override void Close()
        {
            RecordsInserted = 0;

            long total = 0L;
            // Both are cleared so each Close starts fresh. SmartLinks is static, so this also
            // drops links that any other instance built.
            _EjectionMapList.Clear();
            SmartLinks.Clear();

            List<Dictionary<string, object>> collection = new List<Dictionary<string, object>>();

            // Lightning links point at record views, so only files already in UpsertMap get one.
            // For example, id 123 gives /one/one.app?source=aloha#/sObject/123/view.
            if (GenerateLightningLinks)
            {
                // Creating the smart link map

                foreach (KeyValuePair<string, string> pair in UpsertMap)
                {
                    SmartLinks[pair.Key] = "/one/one.app?source=aloha#/sObject/" + pair.Value + "/view";
                }
            }
            else
            {
                // Creating the smart link map

                foreach (KeyValuePair<string, string> file in Files)
                {
                    // Articles in the organization locale or in an unsupported language get a path
                    // with no language. Others get a language prefix, so type FAQ__kav, language
                    // de and UrlName x give /articles/de/FAQ/x.
                    if (GetLanguage(file.Key) == OrganizationLocale || !SupportedLanguages.Contains(GetLanguage(file.Key)))
                    {
                        SmartLinks[file.Key] = "/articles/" + ArticleType.Replace("__kav", "") + "/" + GetUrlName(file.Key);
                    }
                    else
                    {
                        SmartLinks[file.Key] = @"/articles/" + GetLanguage(file.Key) + "/" + ArticleType.Replace("__kav", "") + "/" + GetUrlName(file.Key);
                    }
                }
            }

            // This runs in both link modes. Other .htm and .html files under ContentRoot that were
            // not registered get classic links too, so links to them can still be patched.
            if (!string.IsNullOrEmpty(ContentRoot))
            {
                List<string> otherFiles = new List<string>(Directory.EnumerateFiles(ContentRoot, "*.htm", SearchOption.AllDirectories)
                                                                  .Where(item => !Files.Keys.Contains(item)));
                otherFiles.AddRange(Directory.EnumerateFiles(ContentRoot, "*.html", SearchOption.AllDirectories)
                                                                   .Where(item => !Files.Keys.Contains(item)));

                foreach (string file in otherFiles)
                {
                    if (GetLanguage(file) == OrganizationLocale || !SupportedLanguages.Contains(GetLanguage(file)))
                    {
                        SmartLinks[file] = "/articles/" + ArticleType.Replace("__kav", "") + "/" + GetUrlName(file);
                    }
                    else
                    {
                        SmartLinks[file] = "/articles/" + GetLanguage(file) + "/" + ArticleType.Replace("__kav", "") + "/" + GetUrlName(file);
                    }
                }
            }

            // This files entries are each source files to be sent to Salesforce.
            ExecContext.SetProgress2(0, Files.Count);

            foreach (KeyValuePair<string, string> kvp in Files)
            {
                ExecContext.IncProgress2(1);

                bool exists = false;
                string inner = string.Empty;
                string title = string.Empty;
                string description = string.Empty;

                Uri file = null;
                // Set before any title, language or URL lookup so that relative paths resolve
                // against this file's folder.
                CurrentPath = kvp.Key;
                // A missing file keeps an empty title, description and body, and so always lands
                // in the ejection list.
                if (File.Exists(kvp.Key))
                {
                    exists = true;

                    Url info = new Url(kvp.Key);
                    file = new Uri(kvp.Key);
                    title = FileTransporter.GetTitle(info);
                    description = FileTransporter.GetDescription(info);

                    // The bytes are copied into a MemoryStream so each relevant filter can rewrite
                    // the content in place before it is parsed.
                    byte[] content = File.ReadAllBytes(kvp.Key);
                    using (MemoryStream fileContent = new MemoryStream())
                    {
                        fileContent.Write(content, 0, content.Length);
                        fileContent.Seek(0, SeekOrigin.Begin);
                        foreach (IFilter filter in Filters)
                        {
                            if (filter.Relevant(file))
                            {
                                filter.FilterInline(fileContent);
                            }
                        }
                        XmlDocument document = new XmlDocument();
                        try
                        {
                            document.Load(fileContent);
                        }
                        catch (XmlException)
                        {
                            // We can expect an exception if the target content is not XML-based, and that's okay.
                        }
                        // If parsing failed, the document is empty, the node is null and the body
                        // becomes empty. Otherwise only a root html element with a body child
                        // matches.
                        XmlNode node = document.SelectSingleNode("/html/body");
                        inner = node != null ? node.InnerXml : string.Empty;
                    }
                }
                String urlName = GetUrlName(kvp.Key);

                // Deferred so both branches build the same fields. It captures this iteration's
                // title, description, body, UrlName and file.
                Func<Dictionary<string,object>> fn = () =>
                {
                    Dictionary<string, object> middle = new Dictionary<string, object>();
                    middle["Title"] = title;
                    middle["Summary"] = description;
                    middle["UrlName"] = urlName;

                    middle[kvp.Value] = inner;

                    string lang = GetLanguage(kvp.Key);

                    // Language is sent only for new records in a supported language. Records with
                    // an UpsertMap id leave it out.
                    if (!String.IsNullOrEmpty(lang) && !UpsertMap.ContainsKey(kvp.Key) && SupportedLanguages.Contains(lang))
                    {
                        middle["Language"] = lang;
                    }

                    // Logs for new and existing records alike whenever the language is not in
                    // SupportedLanguages.
                    if(!SupportedLanguages.Contains(lang))
                    {
                        ExecContext.LogOutput(string.Format(S.Get(120,"Language '{0}' of topic '{1}' is not configured for this organization, the default organization language will be used."), lang, file));
                    }

                    if (!string.IsNullOrEmpty(RecordTypeId))
                    {
                        middle["RecordTypeId"] = RecordTypeId;
                    }

                    string id;
                    if (UpsertMap != null && UpsertMap.TryGetValue(kvp.Key, out id))
                    {
                        middle["Id"] = id;
                    }

                    // For each of the three channels, a listed channel sets visibility true. An
                    // unlisted one is set false only for records with an id and is omitted for new
                    // ones.
                    if (Channels != null)
                    {
                        foreach (string channel in new[] { "Pkb", "Csp", "Prm" })
                        {
                            if (Channels.Contains(channel))
                            {
                                middle["IsVisibleIn" + channel] = true;
                            }
                            else if (UpsertMap.ContainsKey(kvp.Key))
                            {
                                middle["IsVisibleIn" + channel] = false;
                            }
                        }
                    }

                    return middle;
                };

                // Only an existing file whose body is under the limit is added and counted in
                // RecordsInserted. Every other file is kept in EjectionMapList together with its
                // source Path.
                if (exists && inner.Length < _MAX_FIELD_SIZE)
                {
                    ExecContext.LogOutput(String.Format(S.Get(121,"adding: {0}"), urlName));
                    collection.Add(fn());
                    RecordsInserted++;
                }
                else
                {
                    Dictionary<string, object> middle = fn();
                    middle["Path"] = kvp.Key;
                    _EjectionMapList.Add(middle);
                }
            }

            using (Stream stream = Archive.CreateEntry("request.txt").Open())
            {
                string content = Codecs.Utf8String(Codecs.Json.Encode(collection));

                // Turns escaped forward slashes in the JSON back into plain slashes, which JSON
                // treats as the same character.
                content = content.Replace("\\/", "/");

                byte[] buffer = Encoding.UTF8.GetBytes(content);
                stream.Write(buffer, 0, buffer.Length);
                total += buffer.Length;
            }

            // Ratio of the zip size on disk to the JSON bytes written.
            long infoLength = new FileInfo(ArchivePath).Length;
            CompressionRatio = (double)infoLength / total;

            Archive.Dispose();
        }

        /// <summary>
        /// Looks the title up through the transporter, then leaves the final name to UrlGenerator.
        /// </summary>
        public string GetUrlName(string path)
        {
            string titleName = FileTransporter.GetTitle(new Url(path));

            return UrlGenerator(new Url(path), titleName);
        }

        protected bool IsValidPathName(string rel)
        {
            if (rel.Where(item => Path.GetInvalidPathChars().Contains(item) || (!(item == '\\' || item == '/') && Path.GetInvalidFileNameChars().Contains(item))).Count() == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A valid relative path is resolved against the folder of CurrentPath, so CurrentPath
        /// C:\kb\a.htm and img\b.png give C:\kb\img\b.png. Anything else comes back as given.
        /// </summary>
        protected string GetAbsolutePath(string rel)
        {
            string frag = rel.IndexOf("#") > 0 ? rel.Substring(rel.IndexOf("#")) : string.Empty;
            if (IsValidPathName(rel) && !Path.IsPathRooted(rel))
            {
                return new FileInfo(System.IO.Path.Combine(new FileInfo(CurrentPath).DirectoryName, rel)).FullName + frag;
            }
            return rel;
        }

        protected string GetLanguage(string rel)
        {
            Url url = new Url(GetAbsolutePath(rel));

            return FileTransporter.GetLanguage(url, OrganizationLocale);
        }

        public string Patch(string rel)
        {
            // The link is escaped as the output writes it ("Codling%20Moth.htm").
            string abs = GetAbsolutePath(Uri.UnescapeDataString(rel));
            // The original fragment is added back only for classic links, because lightning links
            // already carry a # part.
            string hash = rel.IndexOf("#") > -1 && !GenerateLightningLinks ? rel.Substring(rel.IndexOf("#")) : string.Empty;
            string no_hash = abs.IndexOf("#") > -1 ? abs.Substring(0, abs.IndexOf("#")) : abs;
            // The fragment is stripped and the path resolved again so the key matches the absolute
            // paths stored in SmartLinks. A link that does not match comes back unchanged.
            if (SmartLinks.ContainsKey(GetAbsolutePath(no_hash)))
            {
                return SmartLinks[GetAbsolutePath(no_hash)] + hash;
            }
            return rel;
        }

        public string GetFileNameAlt(string rel)
        {
            return new Url(rel).GetFileName();
        }

        public string GetMimeType(string rel)
        {
            return System.Web.MimeMapping.GetMimeMapping(rel);
        }

        public bool Exists(string rel)
        {
            return FileSystem.Shared.DoesFileExist(new Url(GetAbsolutePath(Uri.UnescapeDataString(rel))));
        }

        /// <summary>
        /// Relative or local references are unescaped, resolved and read from disk. Anything else
        /// is fetched over HTTP, blocking on the async calls.
        /// </summary>
        public string GetBase64(string rel)
        {
            Url url = new Url(rel);
            if (url.IsRelative || url.IsLocalFile)
            {
                return Convert.ToBase64String(File.ReadAllBytes(GetAbsolutePath(Uri.UnescapeDataString(rel))));
            }

            HttpResponseMessage response = HttpClientFactory.Shared.CreateClient(rel, null).GetAsync(rel).ConfigureAwait(false).GetAwaiter().GetResult();
            using (Stream stream = response.Content.ReadAsStreamAsync().ConfigureAwait(false).GetAwaiter().GetResult())
            {
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, (int)stream.Length);
                return Convert.ToBase64String(buffer);
            }
        }

        /// <summary>
        /// Static, so every instance shares the one map that Close clears and refills.
        /// </summary>
        protected static Dictionary<string, string> SmartLinks { get; } = new Dictionary<string, string>();

        protected static string CurrentPath { get; set; } = string.Empty;

        /// <summary>
        /// Picks a heading from how the class name ends, so "topic keywordLink" gives Search Index.
        /// Patterns are tried in order, and no match gives an empty string.
        /// </summary>
        public string GetHelpControlTitle(string clz)
        {
            Regex regexFirst = new Regex("keywordLink$");
            Regex regexSecond = new Regex("conceptLink$");
            Regex regexThird = new Regex("relatedTopics$");

            string output = string.Empty;
            if (regexFirst.IsMatch(clz))
            {
                output = "Search Index";
            }
            else if (regexSecond.IsMatch(clz))
            {
                output = "See Also";
            }
            else if (regexThird.IsMatch(clz))
            {
                output = "Related Topics";
            }
            return output;
        }

        /// <summary>
        /// Input is title|href pairs joined by ||. For example, "A|a.htm||B|b.htm" gives two
        /// anchors with patched hrefs, and an item without '|' throws on parts[1].
        /// </summary>
        public XPathNodeIterator GetHelpControlItems(string items)
        {
            XElement root = new XElement("p");
            foreach (string item in items.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split('|');
                XElement wrapper = new XElement("a");
                wrapper.Add(new XAttribute("href", Patch(parts[1])));
                wrapper.Add(new XText(parts[0]));
                root.Add(wrapper);
            }
            return CreateIterator(root, "a");
        }

        public XPathNodeIterator CreateIterator(XNode who, string sel)
        {
            // The reader is created only for its name table, which the navigator and the namespace
            // manager share when the selection runs.
            XmlReader innerReader = XmlReader.Create(new StringReader(who.ToString()));
            XmlNamespaceManager innerResolver = new XmlNamespaceManager(innerReader.NameTable);
            return who.CreateNavigator(innerReader.NameTable).Select(sel, innerResolver);
        }
    }
}
