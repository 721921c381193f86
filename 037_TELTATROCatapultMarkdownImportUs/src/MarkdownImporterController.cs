/*
 * Drives a Markdown import into a project. It copies the Markdown files found in the chosen files
 * and folders into a temporary folder and runs a MarkdownImporter into a temporary target folder.
 * It then shows the result for review, checks that the targets are writable, deletes superseded
 * output and copies the temporary result into the real target folder. ConfirmDeleteOld runs first
 * inside ImportAsync and fills FilesToDelete and NonOverwritableFiles, which the importer and the
 * copy step read later. MdFiles is reused when it is already filled and is cleared after a
 * successful copy or a cancel in the result dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CatapultImportUserInterfaceKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultMarkdownImportKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using DialogResult = System.Windows.Forms.DialogResult;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
    public class MarkdownImporterController : BaseImportController
    {
        #region Propterties

        /// <summary>
        /// Project-relative paths of existing images, topics, stylesheets, TOCs, master pages and
        /// page layouts that are not in FilesToDelete; ConfirmDeleteOld builds it when DeleteOld is
        /// set, and it is handed to the importer.
        /// </summary>
        StringList NonOverwritableFiles { get; set; } = new StringList();

        /// <summary>
        /// Empty project whose source file sits in the temporary target folder; it is created anew
        /// on each ImportAsync call and passed to the importer.
        /// </summary>
        CatapultProject TemporaryProject { get; set; }

        /// <summary>
        /// Keys are the original Markdown files and values are their uniquely named copies in
        /// TempFolder; only the first copy of a given source is recorded.
        /// </summary>
        public Dictionary<IUrl, IUrl> MdFiles { get; set; } = new Dictionary<IUrl, IUrl>();

        /// <summary>
        /// Built once in the constructor from whatever ImportDocument holds at that moment;
        /// ImportAsync builds its own Importer rather than using this one.
        /// </summary>
        public MarkdownImporter StyleImporter { get; private set; }

        /// <summary>
        /// Importer from the latest ImportAsync call; the copy step reads its MdFiles to delete the
        /// temporary copies.
        /// </summary>
        MarkdownImporter Importer { get; set; }

        #endregion //Propterties

        #region Constructors

        public MarkdownImporterController()
        {
            StyleImporter = new MarkdownImporter((CatapultImportMarkdownFile)ImportDocument);
        }

        #endregion //Constructors

        #region Content

        /// <summary>
        /// Breadth-first walk over SourceFiles. Each entry is first tried as a Markdown file; if it
        /// is an existing folder instead, its direct files are tried and its subfolders are queued,
        /// so nested folders are covered without recursion. Example: for [a.md, docs] with docs
        /// holding b.md, x.png and sub/c.md, the map gets a.md and b.md, and then c.md once sub is
        /// dequeued. Entries that are neither are skipped, and the method returns true in every
        /// case.
        /// </summary>
        public bool ScanSourceFiles()
        {
            MdFiles.Clear();
            var sourceFiles = new Queue<IUrl>(SourceFiles);
            while (sourceFiles.Count > 0)
            {
                var fileOrFolder = sourceFiles.Dequeue();

                // False covers non-Markdown files, missing files and failed copies; each of these
                // falls through to the folder check, which is false for a file.
                if (AddMarkdownFile(sourceFiles, fileOrFolder))
                {
                    continue;
                }

                if (!FileSystem.Shared.TryDoesDirectoryExist(fileOrFolder))
                {
                    continue;
                }

                var files = FileSystem.Shared.CollectFiles(fileOrFolder);
                foreach (var file in files)
                {
                    AddMarkdownFile(sourceFiles, file);
                }

                var folders = FileSystem.Shared.CollectFolders(fileOrFolder);
                foreach (var folder in folders)
                {
                    sourceFiles.Enqueue(folder);
                }
            }

            return true;
        }

        /// <summary>
        /// Copies one existing Markdown file into TempFolder under its own name, made unique by
        /// GenerateUniqueUrl so that two sources both named readme.md keep separate copies. Returns
        /// false when the extension is not Markdown, the file is missing or the copy fails.
        /// </summary>
        bool AddMarkdownFile(Queue<IUrl> sourceFiles, IUrl sourceFile)
        {
            if (!sourceFile.HasExtensionIn(FileExtensions.MarkdownFile) ||
                !FileSystem.Shared.TryDoesFileExist(sourceFile))
            {
                return false;
            }

            var newName = TempFolder.AddFile(sourceFile.GetFileNameAndExtension());

            newName = FileSystem.Shared.GenerateUniqueUrl(newName);
            if (!FileSystem.Shared.TryCopyFile(sourceFile, newName))
            {
                return false;
            }

            // A source that is already mapped keeps its first copy; the copy just made is not
            // recorded in the map.
            if (!MdFiles.ContainsKey(sourceFile))
            {
                MdFiles.Add(sourceFile, newName);
            }

            return true;
        }
        #endregion //Content

        #region Actions for Wizard
        /// <summary>
        /// Sequence: confirm and plan deletions, scan if nothing has been scanned yet, import into
        /// mTempTargetFolder, show the result dialog, then run copyAction on a progress dialog or
        /// directly. Returns false on any cancel or failed step.
        /// </summary>
        public override async Task<bool> ImportAsync()
        {
            // Must run before the importer is built, because it sets FilesToDelete and
            // NonOverwritableFiles, both used below.
            if (!ConfirmDeleteOld())
            {
                return false;
            }

            // A wrapper may already have filled MdFiles with a pre-scan; only an empty map
            // triggers a new scan here.
            if (MdFiles.Count == 0)
            {
                ExecContext.LogStandard(S.Get("Scanning source files..."));

                if (!ScanSourceFiles())
                {
                    return false;
                }
            }

            // Re-roots the project file from the temporary target folder to the real one: with
            // temp folder T and real folder R, T/p/a becomes R/p/a.
            NewProjectFileUrl = (Url)Project.SourceUrl.ToRelative(mTempTargetFolder).ToAbsolute(mRealTargetFolder);

            TemporaryProject = new CatapultProject();
            TemporaryProject.SourceUrl = mTempTargetFolder.AddFile("temporary." + CatapultProject.Extension);



            Importer = new MarkdownImporter((CatapultImportMarkdownFile)ImportDocument);
            Importer.Project = mProject;
            Importer.TemporaryProject = TemporaryProject;
            Importer.MdFiles = MdFiles;
            Importer.NewProjectImport = !DeleteOld;
            Importer.NonOverwritableFiles = NonOverwritableFiles;

            await Importer.ImportAsync();
            OutputFiles = new UrlTimeStampList(Importer.OutputUrls);

            if (!mRunWithoutUI)
            {
                using (var dlg = new ResultDialog())
                {
                    dlg.OutUrls = mOutputFiles;
                    dlg.ProjectRoot = mTempTargetFolder;
                    dlg.ImporterController = this;
                    // Cancelling discards the whole temporary output and the scan, so the next
                    // call scans again.
                    if (dlg.Run() == DialogResult.Cancel)
                    {
                        DeleteFolder(mTempTargetFolder);
                        MdFiles.Clear();
                        return false;
                    }
                }
            }

            // Stays null while copyAction succeeds; any failing step sets it to false and leaves
            // the lambda, which cannot return the method's result itself.
            bool? returnVal = null;
            var copyAction = new Action(() =>
            {
                // Everything that will be overwritten or deleted in the real folder, plus the
                // import document, must be writable before anything changes.
                var urlsToCheckout = new UrlList();
                if (mOutputFiles != null)
                {
                    var outputFilesList = mOutputFiles.ToUrlList();
                    // The output paths still point into the temporary folder; re-rooting them
                    // gives the real files that will be overwritten.
                    outputFilesList.ReplacePrefix(mTempTargetFolder, mRealTargetFolder);
                    urlsToCheckout.AddRange(outputFilesList);
                }

                if (FilesToDelete != null)
                {
                    urlsToCheckout.AddRange(FilesToDelete);
                }

                urlsToCheckout.AddUnique(mImportDocument.SourceUrl.ToUrl());

                // With source control, a refused checkout aborts; without it, any read-only target
                // aborts before any file is deleted or copied.
                if (mProject.SourceControlProvider != null)
                {
                    if (!mProject.SourceControlProvider.CheckOut(urlsToCheckout, mShowSourceControlDialogs, true, ExecContext))
                    {
                        returnVal = false;
                        return;
                    }
                }
                else
                {
                    foreach (var url in urlsToCheckout)
                    {
                        if (FileSystem.Shared.IsReadOnly(url))
                        {
                            returnVal = false;
                            return;
                        }
                    }
                }

                // always delete files that will be overwritten by import
                if (FilesToDelete?.Count > 0 && !DeleteFiles(FilesToDelete))
                {
                    returnVal = false;
                    return;
                }

                if (!CopyFolder(mTempTargetFolder, mRealTargetFolder))
                {
                    returnVal = false;
                    return;
                }

                // Re-roots the stored output list as well, so GeneratedFiles records the real
                // paths.
                mOutputFiles.ReplacePrefix(mTempTargetFolder, mRealTargetFolder);
                var importDocument = (CatapultImportMarkdownFile)mImportDocument;
                importDocument.GeneratedFiles = mOutputFiles;

                var importFileUrl = mRealTargetFolder
                    .AddFolder(CatapultProject.ProjectDataFolderName)
                    .AddFolder(CatapultImportFile.TypeFolder)
                    .AddFile(mImportDocument.SourceUrl.Name);
                // Set before saving so that SaveImportFile stamps the file's write time with this
                // same value.
                importDocument.LastImport = DateTime.Now;
                SaveImportFile(importDocument, importFileUrl);

                // Deletes the temporary Markdown copies; TempFolder itself is deleted once
                // copyAction has succeeded.
                if (Importer.MdFiles != null)
                {
                    foreach (var fle in Importer.MdFiles.Values)
                    {
                        if (fle.DoesFileExist())
                        {
                            FileSystem.Shared.TryDeleteFile(fle);
                        }
                    }
                }

                MdFiles.Clear();
            });

            if (!mRunWithoutUI)
            {
                using (var tdlg = new ThreadProgressDialog())
                {
                    // The copy runs through tdlg.Invoke from the dialog's background job; any
                    // dialog result other than OK returns false without deleting the temporary
                    // target folder.
                    tdlg.BackgroundJob += (e, s) => { tdlg.Invoke(copyAction); };
                    if (tdlg.Run() != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            else
            {
                copyAction();
            }

            // A set returnVal means a copy step failed, so the temporary target folder is removed
            // and false is returned.
            if (returnVal != null)
            {
                DeleteFolder(mTempTargetFolder);
                return returnVal.Value;
            }

            FileSystem.Shared.TryDeleteFolder(TempFolder);
            return true;
        }

        /// <summary>
        /// If an open editor holds the url, saves that editor and skips both the direct save and
        /// the timestamp; otherwise saves the file itself.
        /// </summary>
        static void SaveImportFile(CatapultImportFile importFile, IUrl url)
        {
            // if the file is already open in a editor, we need to save there or it will overwrite our save next time it is saved
            Editor editorContainingUrl = null;
            if (Application.Shared != null)
            {
                editorContainingUrl = Application.Shared.PrimaryMdiEditor?.FindContainedEditor(url);
            }

            if (editorContainingUrl != null)
            {
                editorContainingUrl.Save();
                return;
            }
            importFile.Save(url);
            // Sets the write time to LastImport rather than leaving it at the moment of saving.
            FileSystem.Shared.SetLastWriteTime(url, importFile.LastImport);
        }

        /// <summary>
        /// Returns true at once unless DeleteOld is set. It checks out the old output, the project
        /// file and the import document, and lets the user keep some changed outputs. FilesToDelete
        /// becomes the old outputs minus the kept ones. It then collects existing content and TOC
        /// files of the listed types, drops the ones being deleted and stores the rest as
        /// NonOverwritableFiles.
        /// </summary>
        protected bool ConfirmDeleteOld()
        {
            if (!DeleteOld)
            {
                return true;
            }

            var urls = OutputFiles.ToUrlList();
            urls.AddUnique(CatapultProject.SourceUrl.ToUrl());
            urls.AddUnique(ImportDocument.SourceUrl.ToUrl());

            var editor = Application.Shared?.PrimaryEditor;

            // as we will need to delete other (settings) files, we need to make sure we are able to
            if (editor != null)
            {
                if (editor.TryCheckOut(urls, CheckOutAction.Check) == DialogAllResult.Cancel)
                {
                    return false;
                }
            }

            // Only filtered outputs that still exist on disk count, so outputs already removed by
            // hand do not bring up the dialog.
            var filteredList = OutputFiles.ToChangedList();
            var changedFiles = new UrlTimeStampList();

            foreach (var changedFile in filteredList)
            {
                if (changedFile.Url.DoesFileExist())
                {
                    changedFiles.Add(changedFile);
                }
            }

            // With no such files, or when GlobalVariables.IsMadbuild is set, no dialog is shown:
            // every old output is deleted, plus the master stylesheet if there is one.
            if (changedFiles.Count != 0 && !GlobalVariables.IsMadbuild)
            {
                using (var dlg = new ConfirmDeleteDialog("Markdown"))
                {
                    dlg.OutUrls = changedFiles;

                    if (dlg.Run() == DialogResult.Cancel)
                    {
                        return false;
                    }

                    FilesToDelete = mOutputFiles.ToUrlList();
                    FilesToDelete.RemoveEqual(dlg.FilesToKeep);
                }
            }
            else
            {
                FilesToDelete = mOutputFiles.ToUrlList();

                if (CatapultProject.GetMasterStylesheetUrl() is Url masterStylesheetUrl && !masterStylesheetUrl.IsEmpty)
                {
                    FilesToDelete.AddUnique(masterStylesheetUrl);
                }
            }


            // Builds one semicolon-separated pattern string: the image patterns followed by the
            // topic, stylesheet, TOC, master page and page layout patterns.
            var fileTypeFilesList = Url.ExtensionListToPatternList(CatapultProject.ImageFileExtensionList);
            fileTypeFilesList = fileTypeFilesList + ";" + CatapultTopicFile.FilePatterns;
            fileTypeFilesList = fileTypeFilesList + ";" + CatapultCssFile.FilePatterns;
            fileTypeFilesList = fileTypeFilesList + ";" + CatapultTocFile.FilePatterns;
            fileTypeFilesList = fileTypeFilesList + ";" + CatapultMasterPageFile.FilePatterns;
            fileTypeFilesList = fileTypeFilesList + ";" + CatapultPageLayoutFile.FilePatterns;
            var nonOverwritableFiles =
                FileSystem.Shared.CollectFiles(CatapultProject.ContentFolder, fileTypeFilesList,
                    FileTreeOperation.Recursive);
            nonOverwritableFiles.AppendUnique(FileSystem.Shared.CollectFiles(CatapultProject.TocFolder, fileTypeFilesList,
                FileTreeOperation.Recursive));

            if (FilesToDelete != null && FilesToDelete.Count > 0)
            {
                nonOverwritableFiles.RemoveEqual(FilesToDelete);
            }

            // Paths are made relative to CatapultProject.BaseUrl before they are turned into
            // strings.
            nonOverwritableFiles.MakeRelative(CatapultProject.BaseUrl);
            NonOverwritableFiles = nonOverwritableFiles.ToStringList();
            return true;
        }
        public override void CleanUp()
        {
        }
        #endregion
    }
}
