/*
 * Publishes a built target to a remote document service through SyndicateClient. ApplySettings
 * must run first: it fills the folder, document name and description that InitializeAsync then
 * uses to authenticate, find the target folder and any existing document, and check write access.
 * CompressFiles zips HTML outputs, or reuses an LMS package zip; UploadFileAsync uploads each
 * file, either as a new version of the existing document or as a new document in the folder. For
 * non-eLearning uploads it sends a navigation JSON built from the table of contents, topic files
 * and other files of each language. CleanupAsync deletes the zip that CompressFiles made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CompressionKit;
using TELTATRO.CoreKit;
using TELTATRO.FileBrowserKit;
using TELTATRO.PublishingKit;
using TELTATRO.ReplicatedFileSystemKit;
using TELTATRO.XmlKit;
using Newtonsoft.Json;

namespace TELTATRO.MitaFen
{
    public class SyndicateFileTransporter : FileTransporter
    {
        /// <summary>
        /// Its ExecContext is only set in InitializeAsync; logging before that writes nothing.
        /// </summary>
        internal LogFilter Logger { get; } = new();
        /// <summary>
        /// File extensions of non-topic content kept in navigation: Word, PDF and "txt".
        /// </summary>
        protected readonly string SupportedContentExts = FileExtensions.Union(FileExtensions.MsWord, FileExtensions.PDF, "txt");
        
        /// <summary>
        /// Lazily filled by the Languages property and reused afterwards.
        /// </summary>
        private List<LanguageOutputData> _languages;
        /// <summary>
        /// Null until IsElearning is first read, then the cached result.
        /// </summary>
        private bool? _isElearning;

        /// <summary>
        /// Internal setter, so a client can be assigned before InitializeAsync; that method only
        /// creates one when none is set.
        /// </summary>
        internal SyndicateClient Client { get; set; }
        
        protected Folder Folder { get; set; }
        protected Document Document { get; set; }

        protected string FolderName { get; set; }
        protected string DocumentName { get; set; }
        protected string DocumentDescription { get; set; }

        protected Folder RootFolder { get; set; }
        protected IUrl ZipFile { get; set; }

        /// <summary>
        /// Language outputs to describe, built on first use. When the output lists more than one
        /// language, one entry is kept for each language whose root folder exists. For example,
        /// with en, fr and de listed and no de folder, the list holds en and fr. If none qualify,
        /// or only one language is listed, the list holds only the default output, so it is never
        /// empty.
        /// </summary>
        private List<LanguageOutputData> Languages
        {
            get
            {
                if (_languages == null)
                {
                    _languages = new List<LanguageOutputData>();
                    LanguageOutputData defaultData = new LanguageOutputData(Publisher, null);
                    StringList languages = defaultData.OutputFile.Languages;
                    if (languages?.Count > 1)
                    {
                        foreach (string language in languages)
                        {
                            LanguageOutputData data = new LanguageOutputData(Publisher, language);
                            if (data.RootFolder.DoesDirectoryExist())
                            {
                                _languages.Add(data);
                            }
                        }
                    }

                    // Falls back to the default data so that Languages[0] in
                    // GenerateNavigationJSON always has an entry.
                    if (_languages.Count == 0)
                    {
                        _languages.Add(defaultData);
                    }
                }
                
                return _languages;
            }
        }
        
        /// <summary>
        /// Null when SourceFolder is null, which makes IsElearning false.
        /// </summary>
        protected IUrl LmsFolder => SourceFolder?.AddFolder("LMSPackage");

        protected bool IsElearning
        {
            get
            {
                if (_isElearning == null)
                {
                    // Checked once; later changes to the LMSPackage folder are not seen.
                    _isElearning = LmsFolder?.DoesDirectoryExist() ?? false;
                }
                return (bool)_isElearning;
            }
        }
        
        public string ElevateUrl { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        /// <summary>
        /// Links met while walking the TOC; GenerateTocContent resets it for each language, and the
        /// topic and other sections read it to leave those files out.
        /// </summary>
        protected UrlDictionary TocLinks { get; set; }
        
        /// <summary>
        /// Folders and documents with an access level below this value are rejected in
        /// InitializeAsync.
        /// </summary>
        private const int WriteAccessLevel = 3;

        /// <summary>
        /// Needs ApplySettings to have run. Throws for unsupported target types, when the folder
        /// cannot be found, or when the folder or existing document is below the write access
        /// level.
        /// </summary>
        public override async Task InitializeAsync(string user, string password)
        {
            await base.InitializeAsync(user, password);

            // Ties the log filter to the publisher's context so later warnings and errors are
            // written.
            Logger.ExecContext = Publisher.ExecContext;

            string targetType = Publisher.Target.Type;
            if (!(targetType == "WebHelp2" || targetType == "CleanXHTML" || targetType == "MsWord" || targetType == "PDF" || targetType == "MsPowerPoint"))
            {
                throw new Exception(S.Get(14, "Target not supported."));
            }

            if (Client == null)
            {
                // Uses the publisher host over https unless a client was already assigned.
                Client = new SyndicateClient() { Root = new Url("https://" + Publisher.Host, UrlParseOptions.None, UriKind.RelativeOrAbsolute) };
            }

            if (!GlobalVariables.IsTorbeTraCentralInstance)
            {
                await Client.Authenticate(Publisher.BasicLogin, user, password);
            }
            else
            {
                // On a central instance, a second client at ElevateUrl trades ClientId and
                // ClientSecret for a bearer token, and that token is set on the main client in
                // place of user and password login.
                SyndicateClient client = new SyndicateClient { Root = new Url("https://" + ElevateUrl, UrlParseOptions.None, UriKind.RelativeOrAbsolute) };
                string bearerToken = await client.GetPlatformClientAuthenticationToken(ClientId, ClientSecret);
                Client.SetAuthenticationHeader(bearerToken);
            }

            // Fetched before FindFolderAsync, which walks from RootFolder.
            RootFolder = await Client.GetFolderDetailsAsync("root");

            // If null, upload to root
            if (string.IsNullOrEmpty(FolderName))
            {
                Folder = RootFolder;
            }
            else
            {
                // A FolderName like "a/b" is resolved segment by segment from the root; null comes
                // back if any segment is missing.
                Folder = await FindFolderAsync(FolderName);
            }

            if (Folder == null)
            {
                throw new Exception(string.Format(S.Get(10, "Unable to locate folder: {0}."), FolderName));
            }

            // Null when no document of this name exists; UploadFileAsync then creates a new
            // document instead of a version.
            Document = await FindDocumentAsync(Folder, DocumentName);

            if (Folder.AccessLevel < WriteAccessLevel)
            {
                string folderPath = string.IsNullOrEmpty(FolderName) ? Folder.Name : FolderName; // FolderName is short path name not full path name; it just goes to the root folder specified in the TPF

                throw new Exception("You don't have write access to folder " + folderPath + ".");
            }

            if (Document != null && Document.AccessLevel < WriteAccessLevel)
            {
                throw new Exception("You don't have write access to document " + Document.Name + ".");
            }
        }

        /// <summary>
        /// No-op that returns null, the value that UploadFileAsync also returns on success.
        /// </summary>
        public override Exception CreateDirectory(IUrl url)
        {
            return null;
        }

        public override async Task DownloadLogFileAsync()
        {
        }

        public override async Task DownloadLogFileAsync(IUrl targetPath)
        {
        }

        public override void InitializeCredentials(string user, string password)
        {
        }

        public override async Task<Exception> RemoveFileAsync(IUrl url)
        {
            return null;
        }

        /// <summary>
        /// Ignores target and sends source to the service. A null return means success; when the
        /// service reports no created documents, the call throws an exception listing its errors.
        /// </summary>
        public override async Task<Exception> UploadFileAsync(IUrl source, IUrl target)
        {
            // eLearning packages are sent without navigation JSON.
            string jsonStr = IsElearning ? null : GenerateNavigationJSON();

            UploadResult result;

            if (Document != null)
            {
                result = await Client.PostUploadDocumentVersionAsync(source, Document.Id, jsonStr);

                if (result?.DocumentVersions != null)
                {
                    // Each new version gets the description; ApplySettings makes it at least " ",
                    // so it is never empty.
                    foreach (int id in result.DocumentVersions)
                    {
                        await Client.PutUpdateVersionAsync(id, new DocumentDetails { Description = DocumentDescription });
                    }
                }
            }
            else
            {
                result = await Client.PostUploadFileToFolderAsync(source, Folder.Id.ToString(), jsonStr);
            }

            // No document in the result is treated as failure. With two errors A and B, the
            // message is the header line, then "A.Name A.Details", a newline and "B.Name
            // B.Details", with no trailing newline.
            if (result.Documents.Count == 0)
            {
                StringBuilder error = new StringBuilder();
                error.AppendLine(S.Get(12, "Publish failed with the following errors:"));
                
                for (int index = 0; index < result.Errors.Count; index++)
                {
                    IssueMessage issue = result.Errors[index];

                    error.Append(issue.Name + " " + issue.Details);

                    if (index < result.Errors.Count - 1)
                    {
                        error.AppendLine();
                    }
                }

                throw new Exception(error.ToString());
            }

            return null;
        }

        public override async Task UploadLogFileAsync()
        {
        }

        /// <summary>
        /// Direct files are accepted only for PDF, MsWord and MsPowerPoint targets, by matching
        /// extension; every other target type returns false here, and its output goes through the
        /// zip from CompressFiles.
        /// </summary>
        public override bool Accepts(IUrl file)
        {
            if (Publisher.Target.Type == "PDF")
            {
                return file.HasExtensionIn(FileExtensions.PDF);
            }
            
            if (Publisher.Target.Type == "MsWord")
            {
                return file.HasExtensionIn(FileExtensions.MsWord);
            }
            
            return Publisher.Target.Type == "MsPowerPoint" && file.HasExtensionIn(FileExtensions.MsPowerPoint);
        }

        /// <summary>
        /// "Folder", "DocumentName" and "DocumentDescription" are read with the indexer and must be
        /// present; ClientId, ClientSecret and ElevateUrl are optional and leave the current values
        /// when missing.
        /// </summary>
        public override void ApplySettings(Dictionary<string, string> settings)
        {
            FolderName = settings["Folder"];
            DocumentName = settings["DocumentName"];

            if (string.IsNullOrEmpty(DocumentName))
            {
                DocumentName = Publisher.Target.Name;
            }

            DocumentDescription = settings["DocumentDescription"];

            // An empty description takes the target comment. The "(none)" check is an else branch,
            // so it applies only to a value given in settings, not to a target comment put in
            // here.
            if (string.IsNullOrEmpty(DocumentDescription))
            {
                DocumentDescription = Publisher.Target.Comment;
            }
            // We use (none) as a pre-populated value in the sidebar for target comment to tell the user that there is no comment
            // Given that the comment field in the API cannot be null, that path will break, so null is used as an indication
            else if (DocumentDescription == "(none)")
            {
                DocumentDescription = null;
            }

            // target description has to have some value for document version update
            if (string.IsNullOrEmpty(DocumentDescription))
            {
                // Any description still null or empty ends as a single space; for example "(none)"
                // turns into null and then into " ".
                DocumentDescription = " ";
            }

            string clientId;
            if (settings.TryGetValue("ClientId", out clientId))
            {
                ClientId = clientId;
            }

            string clientSecret;
            if (settings.TryGetValue("ClientSecret", out clientSecret))
            {
                ClientSecret = clientSecret;
            }

            string elevateUrl;
            if (settings.TryGetValue("ElevateUrl", out elevateUrl))
            {
                ElevateUrl = elevateUrl;
            }
        }

        /// <summary>
        /// With remove set, the list comes back unchanged. Only WebHelp2 and CleanXHTML targets add
        /// a zip; other targets also get the list back unchanged.
        /// </summary>
        public override UrlList CompressFiles(UrlList uploadFiles, bool remove = false)
        {
            if (remove)
            {
                return uploadFiles;
            }
            
            if (Publisher.Target.Type == "WebHelp2" || Publisher.Target.Type == "CleanXHTML")
            {
                if (IsElearning)
                {
                    // An existing zip in the LMS folder is uploaded as it is; ZipFile stays unset,
                    // so CleanupAsync does not delete it.
                    IUrl file = FileSystem.Shared.FindFirstFile(LmsFolder, "*.zip");
                    if (file != null)
                    {
                        uploadFiles.Add(file.ToUrl());
                        return uploadFiles;
                    }
                }

                // The package is named after the target, for example "Help.zip" inside
                // SourceFolder; any older file of that name is deleted first so the move can
                // succeed.
                IUrl packageZipUrl = SourceFolder.AddFile(Publisher.Target.Name + ".zip");
                FileSystem.Shared.TryDeleteFile(packageZipUrl);
                IUrl orgPackageZipUrl = CompressionHelper.CompressFolder(SourceFolder);
                
                // Only a successful move records ZipFile and adds it; if the move fails, no zip is
                // uploaded.
                if (FileSystem.Shared.TryMoveFile(orgPackageZipUrl, packageZipUrl))
                {
                    ZipFile = packageZipUrl;
                    uploadFiles.Add(packageZipUrl.ToUrl());
                }
            }

            return uploadFiles;
        }

        /// <summary>
        /// Asks the service for up to 999 subfolders filtered by name, then returns the first one
        /// whose name equals name ignoring case, or null.
        /// </summary>
        protected async Task<Folder> FindSubfolderAsync(Folder folder, string name)
        {
            List<Folder> subfolders = await Client.GetSubfoldersAsync(folder.Id.ToString(), name, 999);

            foreach (Folder sub in subfolders)
            {
                if (sub.Name.EqualsIgnoreCase(name))
                {
                    return sub;
                }
            }

            return null;
        }

        protected async Task<Folder> FindFolderAsync(string path)
        {
            // Both '/' and '\' separate segments, so "a\b" and "a/b" resolve the same way.
            string[] parts = path.Split('/', '\\');

            Folder folder = null;
            if (parts.Length > 0)
            {
                folder = RootFolder;
                foreach (string subname in parts)
                {
                    // Once a segment is not found, the rest are skipped and null is returned.
                    if (folder == null)
                    {
                        break;
                    }

                    folder = await FindSubfolderAsync(folder, subname);
                }
            }

            return folder;
        }

        /// <summary>
        /// Documents are requested newest id first, so when several match the name ignoring case,
        /// the one with the highest id wins.
        /// </summary>
        protected async Task<Document> FindDocumentAsync(Folder folder, string name)
        {
            List<Document> documents = await Client.GetFolderDocumentsAsync(folder.Id.ToString(), filterText: name, max: 999, orderBy: "id", orderDirection: "desc");

            foreach (Document doc in documents)
            {
                if (doc.Name.EqualsIgnoreCase(name))
                {
                    return doc;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the navigation tree, writes it indented, without null members, to
        /// syndicate-publish.json in the target's temp folder, and returns the same text for the
        /// upload.
        /// </summary>
        protected string GenerateNavigationJSON()
        {
            ContentObjectRoot navigation = new ContentObjectRoot
            {
                DocumentProperties = new ContentObject
                {
                    Title = DocumentName,
                    ResourceType = ResourceType.Flare,
                    IndexFile = Languages[0].IndexFile,
                    Description = DocumentDescription
                }
            };

            // Document-type targets send only the document properties; a null list is left out of
            // the JSON.
            if (Publisher.Target.Type == "PDF" || Publisher.Target.Type == "MsWord" || Publisher.Target.Type == "MsPowerPoint")
            {
                navigation.ContentObjects = null;
            }
            else
            {
                navigation.ContentObjects = new List<ContentObject>
                {
                    new ContentObject
                    {
                        // With one language, its sections hang directly under this node; with
                        // several, each language gets its own node named by its native language
                        // name, holding its sections.
                        Name = DocumentName,
                        Type = ContentType.Structure,
                        ResourceType = ResourceType.Course,
                        Languages = "English",
                        Children = Languages.Count == 1
                            ? GenerateLanguageContent(Languages[0])
                            : Languages.Select(language => new ContentObject
                            {
                                Name = XmlLanguageManager.Shared.GetFullNativeNameHtmlCoded(language.Language),
                                Type = ContentType.Node,
                                ResourceType = ResourceType.Lesson,
                                FilePath = language.IndexFile,
                                Children = GenerateLanguageContent(language)
                            }).ToList()
                    }
                };
            }
            

            string json = JsonConvert.SerializeObject(navigation, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            // The temp folder is created first, because WriteAllText does not create missing
            // directories.
            System.IO.Directory.CreateDirectory(Publisher.Target.TempFolder.ToFileSystemPath());
            System.IO.File.WriteAllText(new Url(Publisher.Target.TempFolder).AddFile("syndicate-publish.json").ToFileSystemPath(), json);

            return json;
        }

        /// <summary>
        /// Order matters: the TOC section is built first and fills TocLinks, which the topic and
        /// other sections then read to skip files already linked. Sections with no children are
        /// dropped.
        /// </summary>
        protected List<ContentObject> GenerateLanguageContent(LanguageOutputData language)
        {
            return new[] { GenerateTocContent(language), GenerateTopicContent(language), GenerateOtherContent(language) }
                .Where(content => content.Children.Count > 0)
                .ToList();
        }
        
        protected ContentObject GenerateTocContent(LanguageOutputData language)
        {
            // Returns the node's own leaf, if it has a usable Link, followed by one entry per
            // child. A child with no child nodes becomes a leaf or is skipped; a child with
            // children becomes a node named by its Title and recurses. An entry with both a link
            // and children therefore shows up as the first child of its own node.
            List<ContentObject> GenerateTocChildren(XmlNode node)
            {
                List<ContentObject> result = new List<ContentObject>();
                if (node == null)
                {
                    return result;
                }

                // Handle differences between node being an element and the root (document) node
                ContentObject rootContent = GenerateTocLeaf(node);
                if (rootContent != null)
                {
                    result.Add(rootContent);
                }

                foreach (XmlNode child in node.ChildNodes)
                {
                    // Skipped when GenerateTocLeaf returns null, which happens when there is no
                    // link or the link has an unsupported extension.
                    if (child.ChildNodes.Count == 0)
                    {
                        ContentObject content = GenerateTocLeaf(child);
                        if (content != null)
                        {
                            result.Add(content);
                        }
                    }
                    else
                    {
                        result.Add(new ContentObject
                        {
                            Name = XmlNodeWrapper.GetAttributeString(child, "Title", ""),
                            Type = ContentType.Node,
                            ResourceType = ResourceType.Lesson,
                            FilePath = language.IndexFile,
                            Children = GenerateTocChildren(child)
                        });
                    }
                }

                return result;
            }

            // Returns null unless the node's Link resolves, against the language root, to a topic
            // file or to a supported document. For example, a link to an image returns null and
            // leaves TocLinks untouched.
            ContentObject GenerateTocLeaf(XmlNode node)
            {
                string link = XmlNodeWrapper.GetAttributeString(node, "Link");
                if (!string.IsNullOrEmpty(link))
                {
                    Url topicUrl = new Url(link, UrlParseOptions.None, UriKind.RelativeOrAbsolute).ToResolved(language.RootFolder);
                    
                    ResourceType? contentType = null;
                    if (topicUrl.HasExtensionIn(language.TopicFileExtensions))
                    {
                        contentType = ResourceType.Topic;
                    }
                    else if (topicUrl.HasExtensionIn(SupportedContentExts))
                    {
                        contentType = ResourceType.Other;
                    }

                    if (contentType != null)
                    {
                        // Recorded so the topic and other sections leave this file out; AddUnique
                        // keeps a file linked twice as a single entry.
                        TocLinks.AddUnique(topicUrl);

                        // The title falls back to the file name without extension; the path is
                        // made relative to the target's output folder.
                        return new ContentObject
                        {
                            Name = XmlNodeWrapper.GetAttributeString(node, "Title", topicUrl.NameWithoutExtension),
                            Type = ContentType.Leaf,
                            ResourceType = (ResourceType)contentType,
                            FilePath = topicUrl.ToRelative(Publisher.Target.OutputFolder).ToString()
                        };
                    }
                }

                return null;
            }

            XmlDocument toc;
            // FullToc.xml is read from the language's publish metadata folder; if it is missing or
            // unreadable, the call throws and asks for a rebuild.
            IUrl tocUrl = Publisher.Target.GetPublishMetadataFolder(language.Language).AddFile("FullToc.xml");
            
            try
            {
                toc = new XmlDocument();
                toc.Load(tocUrl.ToFileSystemPath());
            }
            catch (Exception e)
            {
                throw new Exception(S.Get(13, "Failed to load TOC. Try rebuilding the target."), e);
            }

            // Reset here, so TocLinks only holds the links of the language currently being built.
            TocLinks = new UrlDictionary();

            return new ContentObject
            {
                Name = "TOC",
                Type = ContentType.Node,
                ResourceType = ResourceType.Lesson,
                FilePath = language.IndexFile,
                Children = GenerateTocChildren(toc.DocumentElement)
            };
        }

        /// <summary>
        /// Lists every topic file under the language root that no TOC entry links to, as leaves
        /// named by file name with paths relative to the output folder.
        /// </summary>
        protected ContentObject GenerateTopicContent(LanguageOutputData language)
        {
            IEnumerable<Url> topics = language.ContentFileSystem.CollectFilesWithExtensions(language.RootFolder, language.TopicFileExtensions);
            // The filter is lazy, but ToList below runs it within this call, while TocLinks still
            // belongs to this language.
            topics = topics.Where(topic => !TocLinks.Contains(topic));

            return new ContentObject
            {
                Name = "Topics",
                Type = ContentType.Node,
                ResourceType = ResourceType.Lesson,
                FilePath = language.IndexFile,
                Children = topics.Select(topic => new ContentObject { Name = topic.Name, Type = ContentType.Leaf, ResourceType = ResourceType.Topic, FilePath = topic.ToRelative(Publisher.Target.OutputFolder).ToString() })
                    .ToList()
            };
        }

        /// <summary>
        /// Same as GenerateTopicContent, but for Word, PDF and txt files not already linked from
        /// the TOC.
        /// </summary>
        protected ContentObject GenerateOtherContent(LanguageOutputData language)
        {
            var files = language.ContentFileSystem.CollectFilesWithExtensions(language.RootFolder, SupportedContentExts);

            return new ContentObject
            {
                Name = "Other",
                Type = ContentType.Node,
                ResourceType = ResourceType.Lesson,
                FilePath = language.IndexFile,
                Children = files.Where(file => !TocLinks.Contains(file))
                    .Select(file => new ContentObject { Name = file.Name, Type = ContentType.Leaf, ResourceType = ResourceType.Other, FilePath = file.ToRelative(Publisher.Target.OutputFolder).ToString() })
                    .ToList()
            };
        }

        /// <summary>
        /// Deletes only the zip that CompressFiles built and moved into place, then runs the base
        /// cleanup.
        /// </summary>
        public override async Task CleanupAsync()
        {
            if (ZipFile != null)
            {
                FileSystem.Shared.TryDeleteFile(ZipFile);
            }

            await base.CleanupAsync();
        }
    }
}
