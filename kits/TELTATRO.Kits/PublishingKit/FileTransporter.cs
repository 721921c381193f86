using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// Base of the destinations' transporters: what the Publisher drives over an output folder.
    /// The life-cycle is ApplySettings, InitializeAsync, DownloadLogFileAsync, the log entries
    /// (ProcessProjectLogEntry, ProcessLogEntry, RequiresReupload), Accepts for each file,
    /// PreprocessFiles and CompressFiles, UploadFileAsync and RemoveFileAsync, then
    /// PostProcessAndUploadFilesAsync (when PostProcessAndUpload), the new log (SetFileUploadStatus,
    /// UpdateLogFile), UploadLogFileAsync and CleanupAsync. Every step does nothing unless a
    /// destination overrides it.
    /// </summary>
    public abstract class FileTransporter
    {
        public Publisher Publisher { get; set; }

        public Url SourceFolder => (Url)Publisher?.SourceFolder;

        public string DestinationName { get; set; }

        public string ProjectName { get; set; }

        public virtual IPluginLicenseController PluginLicenseController => null;

        /// <summary>
        /// The error number of the warning that the destination runs in its trial.
        /// </summary>
        protected virtual int TrialWarningErrorID => 0;

        /// <summary>
        /// Whether the work is done in PostProcessAndUploadFilesAsync, after all files are handed
        /// over, rather than file by file.
        /// </summary>
        public virtual bool PostProcessAndUpload => false;

        /// <summary>
        /// Whether the log is uploaded after a publish that failed.
        /// </summary>
        public virtual bool UploadLogOnError => false;

        public virtual void ApplySettings(Dictionary<string, string> settings)
        {
        }

        public virtual Task InitializeAsync(string user, string password)
        {
            InitializeCredentials(user, password);
            return Task.CompletedTask;
        }

        public virtual void InitializeCredentials(string user, string password)
        {
        }

        public virtual Exception CreateDirectory(IUrl url)
        {
            return null;
        }

        /// <summary>
        /// Fetches the log of the last publish to Publisher.ZipFile.
        /// </summary>
        public virtual Task DownloadLogFileAsync()
        {
            return DownloadLogFileAsync(Publisher.ZipFile);
        }

        public virtual Task DownloadLogFileAsync(IUrl targetPath)
        {
            return Task.CompletedTask;
        }

        public virtual Task UploadLogFileAsync()
        {
            return Task.CompletedTask;
        }

        public virtual void ProcessProjectLogEntry(XmlNode node)
        {
        }

        /// <summary>
        /// One file entry of the last log; file is relative to the output folder.
        /// </summary>
        public virtual void ProcessLogEntry(string file, XmlNode node)
        {
        }

        /// <summary>
        /// Whether a file that did not change since the last publish goes up again.
        /// </summary>
        public virtual bool RequiresReupload(Url fullPath, XmlNode logEntryNode)
        {
            return false;
        }

        public virtual bool Accepts(IUrl file)
        {
            return true;
        }

        /// <summary>
        /// Sees (and may change) the lists of files to upload and to remove before either happens.
        /// </summary>
        public virtual void PreprocessFiles(UrlList uploadFiles, UrlList removeFiles)
        {
        }

        /// <summary>
        /// The files to upload in place of the given ones (e.g. one archive of them).
        /// </summary>
        public virtual UrlList CompressFiles(UrlList uploadFiles, bool remove = false)
        {
            return uploadFiles;
        }

        public virtual Task<Exception> UploadFileAsync(IUrl file)
        {
            return UploadFileAsync(file, ToRelative(file));
        }

        /// <summary>
        /// Uploads the file to the target path; the failure, or null.
        /// </summary>
        public virtual Task<Exception> UploadFileAsync(IUrl source, IUrl target)
        {
            return Task.FromResult<Exception>(null);
        }

        public virtual Task<Exception> RemoveFileAsync(IUrl url)
        {
            return Task.FromResult<Exception>(null);
        }

        public virtual Task PostProcessAndUploadFilesAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Adds what the destination keeps about the file to its entry in the new log.
        /// </summary>
        public virtual void SetFileUploadStatus(XmlNode node, IUrl rel)
        {
        }

        /// <summary>
        /// Sees (and may rewrite) the new log before it is saved and uploaded.
        /// </summary>
        public virtual void UpdateLogFile(XmlDocument doc)
        {
        }

        /// <summary>
        /// Whether the log is uploaded even when no file changed.
        /// </summary>
        public virtual bool ForceLogReupload()
        {
            return false;
        }

        public virtual Task CleanupAsync()
        {
            Clear();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Drops what a run kept.
        /// </summary>
        protected virtual void Clear()
        {
        }

        /// <summary>
        /// The name a file (the log) is kept under at the destination, unique per project and
        /// destination: "Project-Destination-Log.xml". The alternative form keeps the names as
        /// they are written, spaces included.
        /// </summary>
        protected virtual string GetUniqueName(IUrl file, bool alt = false)
        {
            string project = string.IsNullOrEmpty(ProjectName) ? "Project" : ProjectName;
            string destination = string.IsNullOrEmpty(DestinationName) ? "Destination" : DestinationName;
            string name = project + "-" + destination + "-" + file.GetFileNameAndExtension();
            if (alt)
                return name;
            return new string(name.Select(c => char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_' ? c : '_').ToArray());
        }

        /// <summary>
        /// The url relative to the output folder; a relative url is returned as it is.
        /// </summary>
        protected Url ToRelative(IUrl url)
        {
            return (Url)(url.IsRelative ? url : url.ToRelative(SourceFolder));
        }

        /// <summary>
        /// The url below the output folder; an absolute url is returned as it is.
        /// </summary>
        protected IUrl ToAbsolute(IUrl url)
        {
            return ToAbsolute(url, SourceFolder);
        }

        protected IUrl ToAbsolute(IUrl url, IUrl folder)
        {
            return url.IsRelative ? folder.AddFile(url.ToString()) : url;
        }
    }
}
