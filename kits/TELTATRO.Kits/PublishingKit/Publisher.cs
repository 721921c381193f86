using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// Publishes a target's output folder to one destination through its transporter, keeping a
    /// log of what went up (ZipFile): a root element with one "f" entry per published file (p: the
    /// path relative to the output folder, c: its checksum, plus what the transporter adds) and
    /// what the transporter keeps for the whole project. The log of the last publish tells which
    /// files changed and which were removed since.
    /// </summary>
    public partial class Publisher : Controller
    {
        public const string LogRootName = "CatapultPublishLog";
        public const string LogFileNode = "f";
        public const string LogProjectNode = "p";
        public const string LogPathAttribute = "p";
        public const string LogChecksumAttribute = "c";

        /// <summary>
        /// The registry folder of the password safe below a credentials root.
        /// </summary>
        public static string SafeRegistryFolder => "Passwords";

        /// <summary>
        /// The registry key the host keeps destination credentials below.
        /// </summary>
        public static Registry CredentialsRegistry => new Registry(Registry.Shared, "Destinations/Credentials");

        private static readonly AsyncLocal<Publisher> _current = new AsyncLocal<Publisher>();

        /// <summary>
        /// The publisher whose PublishAsync runs the calling code; null outside a publish.
        /// </summary>
        public static Publisher Current => _current.Value;

        /// <summary>
        /// The destination's server, host[:port], as "https://" + Host addresses it.
        /// </summary>
        public string Host { get; set; }

        public ICatapultTargetFile Target { get; set; }

        /// <summary>
        /// The output folder that is published.
        /// </summary>
        public IUrl SourceFolder { get; set; }

        public IUrl ProjectFolder { get; set; }

        /// <summary>
        /// The folder the target builds into; the output folder unless set.
        /// </summary>
        public IUrl TargetFolder
        {
            get { return _targetFolder ?? SourceFolder; }
            set { _targetFolder = value; }
        }

        private IUrl _targetFolder;

        /// <summary>
        /// The local copy of the publish log.
        /// </summary>
        public IUrl ZipFile { get; set; }

        public string LogFileName => ZipFile?.GetFileNameAndExtension();

        /// <summary>
        /// The project's language ("en-us") and the languages of its translations in the output.
        /// </summary>
        public string Language { get; set; } = "en-us";

        public StringList TargetLanguages { get; } = new StringList();

        public bool UsesClientCredentials { get; set; }

        /// <summary>
        /// Whether what was published from files that are gone is removed at the destination;
        /// false unless set.
        /// </summary>
        public bool RemoveStaleFiles { get; set; }

        /// <summary>
        /// Whether every file goes up, changed or not.
        /// </summary>
        public bool OverwriteAllFiles { get; set; }

        public bool UploadLogFile { get; set; } = true;

        /// <summary>
        /// The registry path (below Registry.Shared) that SaveCredentials writes to; null when
        /// credentials are not to be kept.
        /// </summary>
        public string CredentialsRegistryPath { get; set; } = "Destinations/Credentials";

        public string Directory { get; set; }

        public List<IUrl> Uploaded { get; } = new List<IUrl>();
        public List<IUrl> Unchanged { get; } = new List<IUrl>();
        public List<IUrl> Removed { get; } = new List<IUrl>();
        public List<IUrl> Failed { get; } = new List<IUrl>();

        /// <summary>
        /// The project's master TOC: the target's MasterToc, else the first TOC of the project's
        /// Project/TOCs folder; null when there is none.
        /// </summary>
        public IUrl GetMasterTocUrl()
        {
            if (ProjectFolder == null)
                return null;
            string named = Target?.LookupAttribute("MasterToc");
            if (!string.IsNullOrEmpty(named))
            {
                IUrl url = ProjectFolder.AddFile(named);
                if (url.DoesFileExist())
                    return url;
            }
            return FileSystem.Shared.CollectFiles(ProjectFolder.AddFolder("Project/TOCs"), FileTreeOperation.Flat)
                .FirstOrDefault(file => file.HasExtensionIn("fltoc"));
        }

        private Lazy<XmlDocument> _masterToc;

        /// <summary>
        /// The master TOC read (GetMasterTocUrl), a new document each time; null when there is none.
        /// </summary>
        public XmlDocument LoadMasterToc()
        {
            IUrl url = GetMasterTocUrl();
            if (url == null)
                return null;
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(url.ToFileSystemPath());
            return doc;
        }

        /// <summary>
        /// The master TOC read once for the publish that runs, for reading only; null when there
        /// is none.
        /// </summary>
        public XmlDocument MasterToc => (_masterToc ?? (_masterToc = new Lazy<XmlDocument>(LoadMasterToc))).Value;

        /// <summary>
        /// Keeps renewed credentials of the host (a new refresh and access token, say).
        /// </summary>
        public void SaveCredentials(string user, string password)
        {
            if (CredentialsRegistryPath == null)
                return;
            var safe = new PasswordSafe(SafeRegistryFolder, new Registry(Registry.Shared, CredentialsRegistryPath));
            safe.Load();
            safe.AddCredential(Host, Directory, user, password);
            safe.Save();
        }

        /// <summary>
        /// The file's content checksum (SHA-1, hex).
        /// </summary>
        public string GetChecksum(IUrl file)
        {
            using (var sha = SHA1.Create())
            using (var stream = File.OpenRead(file.ToFileSystemPath()))
                return string.Concat(sha.ComputeHash(stream).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Runs a publish: hands the transporter its settings and credentials, reads the last log,
        /// hands over the new or changed files and the removed ones, lets the transporter finish,
        /// writes the new log and has it uploaded, and cleans up.
        /// </summary>
        public async Task PublishAsync(FileTransporter transporter, Dictionary<string, string> settings, string user, string password)
        {
            _current.Value = this;
            _masterToc = null;
            Uploaded.Clear();
            Unchanged.Clear();
            Removed.Clear();
            Failed.Clear();
            transporter.Publisher = this;
            if (ZipFile == null)
                ZipFile = Url.ApplicationTempPath.AddFolder(Guid.NewGuid().ToString("N")).AddFile("PublishLog.xml");
            FileSystem.Shared.DeleteFile(ZipFile);

            transporter.ApplySettings(settings);
            await transporter.InitializeAsync(user, password);
            bool succeeded = false;
            try
            {
                await transporter.DownloadLogFileAsync();
                var logged = ReadLog(transporter);

                var upload = new UrlList();
                var accepted = new HashSet<string>();
                foreach (Url file in FileSystem.Shared.CollectFiles(SourceFolder, FileTreeOperation.Recurse))
                {
                    if (!transporter.Accepts(file))
                        continue;
                    string rel = file.ToRelative(SourceFolder).ToString();
                    accepted.Add(rel);
                    if (!OverwriteAllFiles && logged.TryGetValue(rel, out var node) &&
                        (node as XmlElement)?.GetAttribute(LogChecksumAttribute) == GetChecksum(file) &&
                        !transporter.RequiresReupload(file, node))
                        Unchanged.Add(file);
                    else
                        upload.Add(file);
                }
                var remove = new UrlList(logged.Keys.Where(rel => !accepted.Contains(rel)).Select(rel => SourceFolder.AddFile(rel)));

                transporter.PreprocessFiles(upload, remove);
                foreach (Url file in transporter.CompressFiles(upload))
                {
                    var exception = await transporter.UploadFileAsync(file, file.ToRelative(SourceFolder));
                    if (exception == null)
                    {
                        Uploaded.Add(file);
                        continue;
                    }
                    Failed.Add(file);
                    ExecContext.LogException(new LogEntry { Target = Target?.Name, Message = exception.Message, File = file.ToFileSystemPath(), Subsystem = "Publisher" });
                }
                foreach (Url file in remove)
                {
                    var exception = await transporter.RemoveFileAsync(file);
                    if (exception == null)
                        Removed.Add(file);
                    else
                        ExecContext.LogException(new LogEntry { Target = Target?.Name, Message = exception.Message, File = file.ToString(), Subsystem = "Publisher" });
                }

                if (transporter.PostProcessAndUpload)
                    await transporter.PostProcessAndUploadFilesAsync();
                succeeded = true;
            }
            finally
            {
                if (succeeded || transporter.UploadLogOnError)
                {
                    WriteLog(transporter);
                    if (UploadLogFile && (Uploaded.Count > 0 || Removed.Count > 0 || transporter.ForceLogReupload()))
                        await transporter.UploadLogFileAsync();
                }
                await transporter.CleanupAsync();
            }
        }

        /// <summary>
        /// Hands the entries of the downloaded log to the transporter; its file entries by path.
        /// </summary>
        private Dictionary<string, XmlNode> ReadLog(FileTransporter transporter)
        {
            var logged = new Dictionary<string, XmlNode>();
            if (!ZipFile.DoesFileExist())
                return logged;
            var doc = new XmlDocument();
            doc.Load(ZipFile.ToFileSystemPath());
            foreach (XmlNode node in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                if (node.Name == LogProjectNode)
                {
                    transporter.ProcessProjectLogEntry(node);
                }
                else if (node.Name == LogFileNode)
                {
                    string rel = ((XmlElement)node).GetAttribute(LogPathAttribute);
                    if (string.IsNullOrEmpty(rel))
                        continue;
                    transporter.ProcessLogEntry(rel, node);
                    logged[rel] = node;
                }
            }
            return logged;
        }

        private void WriteLog(FileTransporter transporter)
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            var root = doc.AppendChild(doc.CreateElement(LogRootName));
            foreach (IUrl file in Uploaded.Concat(Unchanged).Where(f => f.DoesFileExist()))
            {
                var rel = file.ToRelative(SourceFolder);
                var node = doc.CreateElement(LogFileNode);
                node.SetAttribute(LogPathAttribute, rel.ToString());
                node.SetAttribute(LogChecksumAttribute, GetChecksum(file));
                root.AppendChild(node);
                transporter.SetFileUploadStatus(node, rel);
            }
            transporter.UpdateLogFile(doc);
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(ZipFile.ToFileSystemPath()));
            doc.Save(ZipFile.ToFileSystemPath());
        }
    }
}
