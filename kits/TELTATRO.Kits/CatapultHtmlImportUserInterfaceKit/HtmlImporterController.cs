using System;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CatapultHtmlImportKit;
using TELTATRO.CatapultImportUserInterfaceKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using DialogResult = System.Windows.Forms.DialogResult;

namespace TELTATRO.CatapultHtmlImportUserInterfaceKit
{
    /// <summary>
    /// Wizard-side controller for an import of HTML pages: runs the derived controller's importer
    /// into a temporary project, adds a TOC (GenerateToc), lets the user review the result, then
    /// replaces the earlier import's files in the project with the new ones and saves the import
    /// file in the project's Imports folder.
    /// </summary>
    public abstract class HtmlImporterController : BaseImportController
    {
        protected HtmlImporterController(CatapultImportHtmlFile importDocument)
        {
            mImportDocument = importDocument;
        }

        protected abstract HtmlImporter CreateImporter();

        /// <summary>
        /// Fills the TOC document (its CatapultTree root) with entries for the imported topics.
        /// </summary>
        protected virtual void GenerateToc(XmlDocument tocDoc)
        {
        }

        /// <summary>
        /// Reads the sources again before an import: folders among them stand for the HTML files
        /// they hold. False stops the import.
        /// </summary>
        protected virtual bool ReScanSource()
        {
            var files = new UrlList();
            foreach (var source in SourceFiles)
            {
                if (source.DoesDirectoryExist())
                    files.AddRange(FileSystem.Shared.CollectFiles(source, "*.htm;*.html", FileTreeOperation.Recursive));
                else
                    files.Add(source);
            }
            SourceFiles = new ObservableUrlList(files);
            return true;
        }

        protected virtual void InitResultDialog(ResultDialog rdlg)
        {
            rdlg.OutUrls = mOutputFiles;
            rdlg.ProjectRoot = mTempTargetFolder;
            rdlg.ImporterController = this;
        }

        /// <summary>
        /// Saves the import file at its place in the project, through the editor that has it open
        /// if one does, stamped with the import's time.
        /// </summary>
        protected virtual void SaveImportFileToProject(IUrl projImportFile)
        {
            var editor = Application.Shared?.PrimaryMdiEditor?.FindContainedEditor(projImportFile);
            if (editor != null)
            {
                editor.Save();
                return;
            }
            mImportDocument.Save(projImportFile);
            FileSystem.Shared.SetLastWriteTime(projImportFile, mImportDocument.LastImport);
        }

        public override async Task<bool> ImportAsync()
        {
            if (!ReScanSource())
                return false;

            // On a re-import the earlier import's files are replaced; the project's other files
            // keep their names.
            var nonOverwritableFiles = new StringList();
            if (DeleteOld)
            {
                FilesToDelete = OutputFiles.ToUrlList();
                var changed = OutputFiles.ToChangedList();
                changed.RemoveAll(file => !file.Url.DoesFileExist());
                if (changed.Count > 0 && !mRunWithoutUI && !GlobalVariables.IsMadbuild)
                {
                    using (var dlg = new ConfirmDeleteDialog(mImportDocument.ImportType))
                    {
                        dlg.OutUrls = changed;
                        if (dlg.Run() == DialogResult.Cancel)
                            return false;
                        FilesToDelete.RemoveEqual(dlg.FilesToKeep);
                    }
                }
                var files = FileSystem.Shared.CollectFiles(mProject.ContentFolder, CatapultTopicFile.FilePatterns + ";" + Url.ExtensionListToPatternList(CatapultProject.ImageFileExtensionList), FileTreeOperation.Recursive);
                files.AppendUnique(FileSystem.Shared.CollectFiles(mProject.TocFolder, CatapultTocFile.FilePatterns, FileTreeOperation.Recursive));
                files.RemoveEqual(FilesToDelete);
                files.MakeRelative(mProject.BaseUrl);
                nonOverwritableFiles = files.ToStringList();
            }

            NewProjectFileUrl = (Url)mProject.SourceUrl.ToRelative(mTempTargetFolder).ToAbsolute(mRealTargetFolder);
            var temporaryProject = new CatapultProject();
            temporaryProject.SourceUrl = mTempTargetFolder.AddFile("temporary." + CatapultProject.Extension);

            var importer = CreateImporter();
            importer.ExecContext = ExecContext;
            importer.Project = mProject;
            importer.TemporaryProject = temporaryProject;
            importer.Settings = (CatapultImportHtmlFile)mImportDocument;
            importer.SourceUrls = new UrlList(SourceFiles);
            importer.NonOverwritableFiles = nonOverwritableFiles;
            if (!await importer.ImportAsync())
            {
                DeleteFolder(mTempTargetFolder);
                return false;
            }

            var tocDoc = new XmlDocument();
            tocDoc.LoadXml(CatapultTocFile.RootNodeMarkup);
            GenerateToc(tocDoc);
            var tocUrl = new Url(temporaryProject.TocFolder, mImportDocument.SourceUrl?.NameWithoutExtension ?? mImportDocument.ImportType, CatapultTocFile.Extension);
            XmlKit.XmlDocumentWrapper.Save(tocDoc, tocUrl);
            importer.OutputUrls.Add(tocUrl);
            OutputFiles = new UrlTimeStampList(importer.OutputUrls);

            if (!mRunWithoutUI)
            {
                using (var rdlg = new ResultDialog())
                {
                    InitResultDialog(rdlg);
                    if (rdlg.Run() == DialogResult.Cancel)
                    {
                        DeleteFolder(mTempTargetFolder);
                        return false;
                    }
                }
            }

            var targets = mOutputFiles.ToUrlList();
            targets.ReplacePrefix(mTempTargetFolder, mRealTargetFolder);
            if (mProject.SourceControlProvider != null && !mProject.SourceControlProvider.CheckOut(targets, mShowSourceControlDialogs, true, ExecContext))
                return false;
            if ((FilesToDelete?.Count > 0 && !DeleteFiles(FilesToDelete)) || !CopyFolder(mTempTargetFolder, mRealTargetFolder))
            {
                DeleteFolder(mTempTargetFolder);
                return false;
            }
            mOutputFiles.ReplacePrefix(mTempTargetFolder, mRealTargetFolder);
            mImportDocument.GeneratedFiles = mOutputFiles;
            mImportDocument.LastImport = DateTime.Now;
            SaveImportFileToProject(mRealTargetFolder.AddFolder(CatapultProject.ProjectDataFolderName).AddFolder(CatapultImportFile.TypeFolder)
                .AddFile(mImportDocument.SourceUrl?.Name ?? mImportDocument.ImportType + ".flimp"));
            DeleteFolder(mTempTargetFolder);
            if (TempFolder != null)
                FileSystem.Shared.TryDeleteFolder(TempFolder);
            return true;
        }

        public override void CleanUp()
        {
        }
    }
}
