using System;
using System.IO;
using System.Threading.Tasks;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportUserInterfaceKit
{
    /// <summary>
    /// Base of the controllers that run an import for a wizard: the import builds its files in a
    /// temporary target folder, and the controller then replaces the earlier import's files
    /// (DeleteOld) and copies the new ones into the real target folder (the project's folder).
    /// </summary>
    public abstract class BaseImportController : Controller, IImporterController, IImporter
    {
        protected CatapultImportFile mImportDocument;
        protected CatapultProject mProject;
        protected IUrl mTempTargetFolder;
        protected IUrl mRealTargetFolder;
        protected UrlTimeStampList mOutputFiles = new UrlTimeStampList();
        protected bool mRunWithoutUI;
        protected bool mShowSourceControlDialogs = true;

        /// <summary>
        /// The settings of the import.
        /// </summary>
        public CatapultImportFile ImportDocument
        {
            get { return mImportDocument; }
            set { mImportDocument = value; }
        }

        public IUrlList SourceFiles { get; set; }

        /// <summary>
        /// Where the sources are copied to before they are imported.
        /// </summary>
        public IUrl TempFolder { get; set; }

        public IUrl TempTargetFolder
        {
            get { return mTempTargetFolder; }
            set { mTempTargetFolder = value; }
        }

        public IUrl RealTargetFolder
        {
            get { return mRealTargetFolder; }
            set { mRealTargetFolder = value; }
        }

        /// <summary>
        /// The project the import goes into.
        /// </summary>
        public CatapultProject Project
        {
            get { return mProject; }
            set { mProject = value; }
        }

        public CatapultProject CatapultProject => mProject;

        public IUrl NewProjectFileUrl { get; set; }

        /// <summary>
        /// Whether the files of the earlier import are replaced (an import into an existing
        /// project).
        /// </summary>
        public bool DeleteOld { get; set; }

        /// <summary>
        /// No dialog is shown (a scan, or a run without a user).
        /// </summary>
        public bool RunWithoutUI
        {
            get { return mRunWithoutUI; }
            set { mRunWithoutUI = value; }
        }

        public bool ShowSourceControlDialogs
        {
            get { return mShowSourceControlDialogs; }
            set { mShowSourceControlDialogs = value; }
        }

        /// <summary>
        /// The files the import produced (before the copy: in the temporary target folder).
        /// </summary>
        public UrlTimeStampList OutputFiles
        {
            get { return mOutputFiles; }
            set { mOutputFiles = value ?? new UrlTimeStampList(); }
        }

        /// <summary>
        /// The earlier import's files to delete before the copy.
        /// </summary>
        public UrlList FilesToDelete { get; set; }

        /// <summary>
        /// The stylesheet the import brings.
        /// </summary>
        public Url PrimaryCss { get; set; }

        public abstract Task<bool> ImportAsync();

        public abstract void CleanUp();

        /// <summary>
        /// Deletes the folder with everything in it.
        /// </summary>
        protected bool DeleteFolder(IUrl folder)
        {
            return FileSystem.Shared.TryDeleteFolder(folder);
        }

        /// <summary>
        /// Deletes the files; false when one of them could not be deleted.
        /// </summary>
        protected bool DeleteFiles(UrlList files)
        {
            bool deleted = true;
            foreach (var file in files)
            {
                if (file.DoesFileExist() && !FileSystem.Shared.TryDeleteFile(file))
                {
                    ExecContext.LogException(new LogEntry { Message = "Unable to delete the file.", File = file.ToFileSystemPath() });
                    deleted = false;
                }
            }
            return deleted;
        }

        /// <summary>
        /// Copies the folder's files to the same places below the target, replacing files there
        /// and keeping their write times; false when a file could not be copied.
        /// </summary>
        protected bool CopyFolder(IUrl source, IUrl target)
        {
            string sourcePath = source.ToFileSystemPath();
            if (!Directory.Exists(sourcePath))
                return false;
            foreach (var file in FileSystem.Shared.CollectFiles(source))
            {
                var targetFile = file.ToRelative(source).ToAbsolute(target);
                try
                {
                    FileSystem.Shared.CopyFile(file, targetFile);
                    File.SetLastWriteTime(targetFile.ToFileSystemPath(), File.GetLastWriteTime(file.ToFileSystemPath()));
                }
                catch (Exception e)
                {
                    ExecContext.LogException(new LogEntry { Message = e.Message, File = targetFile.ToFileSystemPath() });
                    return false;
                }
            }
            return true;
        }
    }
}
