/*
 * Imports spreadsheet sources into a project in four steps: it confirms which earlier output files
 * may be replaced, converts each source workbook to XML, runs an MsExcelImporter into
 * TempTargetFolder, and then copies the result into RealTargetFolder. ImportAsync is the entry
 * point. It calls ConfirmDeleteOld only in interactive runs and ScanSourceFiles only while
 * XmlFiles is null. DeleteFiles, NonOverwritableFiles, XmlFiles and OutputFiles carry state from
 * one step to the next, and CleanUp removes whatever DeleteFiles still lists. When RunWithoutUI is
 * set, dialogs are skipped and each job runs inline on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CatapultImportUserInterfaceKit;
using TELTATRO.CatapultMsExcelImportKit;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.ReplicatedFileSystemKit;
using System.Threading.Tasks;

namespace TELTATRO.CatapultMsExcelImportUserInterfaceKit
{
    /// <summary>
    /// User interface controller for the MS Excel importer. Handles all importer related operations. This class
    /// should not manipulate the GUI controls directly, only through their owner property settings.
    /// </summary>
    public class ImporterController : BaseImportController
    {
        /// <summary> The Flare importer to use </summary>
        protected IImporter Importer { get; set; }

        /// <summary> Used to invoke UI operations </summary>
        protected Control Control { get; set; }

        /// <summary> Holds files to delete </summary>
        protected UrlList DeleteFiles { get; set; }

        /// <summary> List of files that the importer should not overwrite </summary>
        protected StringList NonOverwritableFiles { get; set; }

        /// <summary>
        /// The XML conversions of the source file, created before starting the import
        /// </summary>
        public UrlList XmlFiles { get; set; }

        /// <summary>
        /// Returns the MS Excel importer, if it is instantiated
        /// </summary>
        protected MsExcelImporter ExcelImporter
        {
            // This is null until ImportAsync assigns an MsExcelImporter, or when Importer holds
            // some other IImporter.
            get { return Importer as MsExcelImporter; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="control">Control used for UI operations</param>
        public ImporterController(Control control)
        {
            // The control owns the dialogs shown here, and ScanSourceFiles hooks its Disposed
            // event to CleanUp. It may be null, and ScanSourceFiles checks for that before hooking
            // the event.
            Control = control;
        }

        /// <summary>
        /// Use this to free up any allocated resources that must be removed, independent of the Dispose()
        /// function being called. This function may be invoked more than once, so it must support this.
        /// </summary>
        public override void CleanUp()
        {
            // DeleteFiles stays null until ConfirmDeleteOld or ScanSourceFiles creates it, so
            // before then there are no files to remove.
            if (DeleteFiles != null)
            {
                foreach (Url url in DeleteFiles)
                {
                    // Any URL that starts with the base of the project source URL is skipped, so
                    // this loop deletes nothing inside the project folder.
                    bool isInSource = CatapultProject != null && CatapultProject.SourceUrl.ToBaseUrl().IsPrefixOf(url);
                    // Files listed in SourceFiles are never deleted, and a missing file is skipped
                    // rather than treated as an error.
                    if (FileSystem.Shared.DoesFileExist(url) && !SourceFiles.Contains(url) && !isInSource)
                    {
                        FileSystem.Shared.Delete(url);
                    }
                }
                // Clearing the list makes a repeated call remove nothing further, which is what
                // lets CleanUp run more than once.
                DeleteFiles.Clear();
            }
            if (Importer != null)
            {
                // The importer's own cleanup is forwarded on every call once ImportAsync has set
                // Importer.
                Importer.CleanUp();
            }
        }

        /// <summary>
        /// Confirm overwrite of old files if if DeleteOld is true
        /// </summary>
        /// <returns>True if the import should still proceed</returns>
        protected bool ConfirmDeleteOld()
        {
            // Without DeleteOld there is nothing to confirm, and DeleteFiles and
            // NonOverwritableFiles keep their current values.
            if (!DeleteOld)
                return true;

            // The check-out set is the previous output files plus the project file and the import
            // document, and AddUnique keeps each URL only once.
            UrlList urls = OutputFiles.ToUrlList();
            urls.AddUnique(Project.SourceUrl.ToUrl());
            urls.AddUnique(ImportDocument.SourceUrl.ToUrl());

            // Check-out is tried only when an editor is found for the control. Only Cancel stops
            // the import; any other result lets it go on.
            Editor editor = CommandRouter.FindEditor(Control);
            if (editor != null)
            {
                DialogAllResult checkOutResult = editor.TryCheckOut(urls, CheckOutAction.SilentIfReadOnly);
                if (checkOutResult == DialogAllResult.Cancel)
                    return false;
            }

            // Only earlier outputs that still exist on disk are listed in the confirmation dialog.
            UrlTimeStampList dest = OutputFiles.ToChangedList();
            UrlTimeStampList exists = new UrlTimeStampList();
            foreach (UrlTimeStamp time in dest)
            {
                if (time.Url.DoesFileExist())
                    exists.Add(time);
            }
            if (exists.Count != 0)
            {
                using (ConfirmDeleteDialog dialog = new ConfirmDeleteDialog("MS Excel"))
                {
                    dialog.OutUrls = exists;
                    if (dialog.Run(Control) == DialogResult.Cancel)
                        return false;
                    // Every earlier output is scheduled for deletion except the files the user
                    // chose to keep. For example, with outputs a, b and c and b kept, DeleteFiles
                    // becomes a and c.
                    DeleteFiles = OutputFiles.ToUrlList();
                    DeleteFiles.RemoveEqual(dialog.FilesToKeep);
                }
            }
            else
            {
                // None of the earlier outputs exist, so no dialog is shown, but DeleteFiles still
                // receives the whole previous output list.
                DeleteFiles = OutputFiles.ToUrlList();
            }

            // Image extensions and the patterns of each project file type are joined into one
            // semicolon-separated pattern list, which is used to collect files from the content
            // and TOC folders.
            string extensions = Url.ExtensionListToPatternList(CatapultProject.ImageFileExtensionList);
            extensions += ";" + CatapultTopicFile.FilePatterns;
            extensions += ";" + CatapultCssFile.FilePatterns;
            extensions += ";" + CatapultTocFile.FilePatterns;
            extensions += ";" + CatapultMasterPageFile.FilePatterns;
            extensions += ";" + CatapultPageLayoutFile.FilePatterns;
            extensions += ";" + CatapultSnippetFile.FilePatterns;
            // The project's existing content and TOC files form the starting set that the importer
            // must not overwrite.
            UrlList nonOverwritable = FileSystem.Shared.CollectFiles(CatapultProject.ContentFolder, extensions);
            nonOverwritable.AppendUnique(FileSystem.Shared.CollectFiles(CatapultProject.TocFolder, extensions));

            //Remove files that should be overwritten
            if (DeleteFiles != null && DeleteFiles.Count > 0)
            {
                // Files already scheduled for deletion are taken out of that set, so the importer
                // is free to write them again.
                nonOverwritable.RemoveEqual(DeleteFiles);
            }
            // Paths are made relative to the project base URL and then handed to the importer as
            // strings.
            nonOverwritable.MakeRelative(CatapultProject.BaseUrl);

            NonOverwritableFiles = nonOverwritable.ToStringList();
            
            return true;
        }

        /// <summary>
        /// Run conversion for each of the source files. The result is stored in SourceFiles.
        /// </summary>
        public virtual bool ScanSourceFiles()
        {
            // The same scan job runs either as the dialog's background job or directly when
            // RunWithoutUI is set.
            using (ThreadProgressDialog tpd = new ThreadProgressDialog())
            {
                //NOTE! Don't use msexcel on the main thread.. if you create an instance of ApplicationClass
                //the main thread is coerced to an STA apartment. This prevents from picking up the task bar
                //notifications from Catapult when it has finished indexing
                //In addition ApplicationClass will show up msexcel in the taskbar, even if Visible is set to false.
                tpd.ExecContext = new ExecContext(tpd);
                // The job fills XmlFiles with one XML URL per usable source. Workbooks get a
                // converted .xml beside them, XML sources are used as they are, and other
                // extensions are only counted. The first failure sets tpd.Failed and returns,
                // which leaves XmlFiles partly filled.
                EventHandler scanJob = delegate(object o, EventArgs ea)
                {
                    // Both progress bars are sized to the number of sources, and IncProgress(1)
                    // advances them once per file.
                    tpd.SetProgress(0, SourceFiles.Count);
                    tpd.ExecContext.SetProgress2(0, SourceFiles.Count);
                    // XmlFiles is rebuilt on each scan, so the results of an earlier scan are
                    // discarded.
                    XmlFiles = new UrlList();
                    foreach (Url ht in SourceFiles)
                    {
                        IUrl convertSourceUrl = ht;
                        ExecContext.SetStatus(convertSourceUrl.ToUIString());
                        ExecContext.LogStandard(StringResources.Get(28, "Scanning {0}..."), convertSourceUrl.Name);
                        // A SharePoint source is first copied to a temporary file in TempFolder,
                        // and that copy is converted, so the XML is written next to the local
                        // copy.
                        if (FileSystem.Shared.IsSharePointUrl(ht))
                        {
                            IUrl tmp = Url.GenerateTemporary(TempFolder, "MCSP", ht.Extension);
                            FileSystem.Shared.CopyFile(ht, tmp);
                            convertSourceUrl = tmp;
                        }
                        if (convertSourceUrl.HasExtensionIn("xlsx;xls;csv"))
                        {
                            // For example, folder\Book1.xlsx gives folder\Book1.xml. Tag keeps the
                            // URL the XML was made from.
                            IUrl destFolder = convertSourceUrl.ToFolder();
                            Url converted = destFolder.AddFile(convertSourceUrl.Name).ToUrl();
                            converted.Extension = "xml";
                            converted.Tag = convertSourceUrl;

                            if (DeleteFiles == null)
                            {
                                DeleteFiles = new UrlList();
                            }
                            // The XML is recorded for deletion before conversion starts, so
                            // CleanUp can still remove it if a later step fails.
                            DeleteFiles.AddUnique(converted);

                            XmlFiles.Add(converted);

                            // A missing source is logged in headless runs and reported to the user
                            // otherwise. It marks the scan as failed and stops the job, so later
                            // sources are not scanned.
                            if (!convertSourceUrl.DoesFileExist())
                            {
                                string err = string.Format(StringResources.Get(29, "Missing MS Excel document.\n\n{0}"), convertSourceUrl.ToFileSystemPath());
                                if (RunWithoutUI)
                                {
                                    tpd.ExecContext.LogException(err);
                                }
                                else
                                {
                                    tpd.UA.ReportException(err);
                                }
                                tpd.Failed = true;
                                return;
                            }

                            try
                            {
                                // The "Office/DontUseExcel" registry flag, false by default, is
                                // passed to the loader. A conversion is attempted only when a
                                // wrapper comes back.
                                IMsExcelWrapper excel = ComponentLoader.TryLoadMsExcelWrapper(Registry.Shared.GetBool("Office/DontUseExcel", false));

                                (excel as IController).ExecContext = tpd.ExecContext;
                                if (excel != null)
                                {
                                    // A stale XML file from an earlier run is deleted first,
                                    // unless it is the source itself.
                                    if (converted.DoesFileExist() && !convertSourceUrl.Equals(converted))
                                    {
                                        FileSystem.Shared.DeleteFile(converted);
                                    }
                                    excel.SaveToXml(convertSourceUrl, converted);
                                    //Move the converted file aside and run it through the MaxColumns transform
                                    //back to the converted file
                                    Url delAway = new Url(converted);
                                    // The intermediate file keeps the same name with the extension
                                    // "away", for example Book1.away. Any leftover from an earlier
                                    // run is removed so that the move can succeed.
                                    delAway.Extension = "away";
                                    if (FileSystem.Shared.DoesFileExist(delAway))
                                    {
                                        FileSystem.Shared.DeleteFile(delAway);
                                    }
                                    FileSystem.Shared.MoveFile(converted, delAway);
                                    // The stylesheet reads the .away file and writes back to
                                    // converted. This controller and a CommonTableFunctions
                                    // instance are exposed to it as extension objects under
                                    // "urn:importer" and "urn:common".
                                    XmlKit.TransformExtension.Transform(
                                        this
                                       , delAway
                                       , converted
                                       , new Url("resources:MsExcelImporter\\MaxColumns.xslt")
                                       , new object[] { "urn:importer", this }
                                       , new object[] { "urn:common", new MsExcelImporter.CommonTableFunctions() }
                                       );
                                    // Once the transform has run, only the transformed XML is
                                    // left.
                                    FileSystem.Shared.DeleteFile(delAway);
                                    //Patch the xml so we will always have the msontss-namespace declared
                                    //in the root of the document
                                    MsExcelImporter.PatchIfRootNSMissing(converted);
                                }
                            }
                            catch (System.Exception)
                            {
                                // An exception during loading, saving or transforming ends the
                                // whole scan with this message, and any partly written XML is
                                // removed.
                                string err = string.Format(StringResources.Get(30, "Error converting the following document:\n{0}\n\nThe document can not be imported to Flare unless Microsoft Excel can save the file in XML format."), convertSourceUrl.ToFileSystemPath());
                                if (RunWithoutUI)
                                {
                                    tpd.ExecContext.LogException(err);
                                }
                                else
                                {
                                    tpd.UA.ReportException(err);
                                }
                                tpd.Failed = true;
                                //Delete converted destination file, it is incorrect
                                if (converted.DoesFileExist())
                                {
                                    FileSystem.Shared.DeleteFile(converted);
                                }
                                return;
                            }
                            // This covers a conversion that threw nothing yet wrote no file, for
                            // instance when no wrapper was loaded.
                            if (!converted.DoesFileExist())
                            {
                                string err = string.Format(StringResources.Get(31, "Not a valid MS Excel document.\n\n{0}"), convertSourceUrl.ToFileSystemPath());
                                if (RunWithoutUI)
                                {
                                    tpd.ExecContext.LogException(err);
                                }
                                else
                                {
                                    tpd.UA.ReportException(err);
                                }
                                tpd.Failed = true;
                                return;
                            }
                            //Make sure the XML file really is a Excel XML file (starts with Workbook as the root element)
                            System.Xml.XmlDocument tempX = new System.Xml.XmlDocument();
                            tempX.Load(converted.ToFileSystemPath());
                            // The root name is compared exactly with "Workbook". XML with any
                            // other root is reported as invalid and then deleted.
                            if (tempX.DocumentElement.Name != ("Workbook"))
                            {
                                string err = string.Format(StringResources.Get(32, "Not a valid MS Excel document.\n\n{0}"), convertSourceUrl.ToFileSystemPath());
                                if (RunWithoutUI)
                                {
                                    tpd.ExecContext.LogException(err);
                                }
                                else
                                {
                                    tpd.UA.ReportException(err);
                                }
                                tpd.Failed = true;
                                //Delete converted destination file, although it has .xml as extension it is not
                                //a valid Excel xml document
                                FileSystem.Shared.DeleteFile(converted);
                                return;
                            }
                            // Checked once per converted workbook; this throws if the user has
                            // aborted the scan.
                            ExecContext.ThrowOnAborted();
                        }
                        else if (convertSourceUrl.Extension.Equals("xml"))
                        {
                            // Plain XML sources are not added to DeleteFiles, and AddUnique keeps
                            // a repeated source from being listed twice.
                            XmlFiles.AddUnique(convertSourceUrl.ToUrl());
                        }

                        // Every source advances the progress, including those with extensions that
                        // are skipped.
                        tpd.ExecContext.IncProgress(1);

                        // A handler is attached for each scanned file, so disposing the control
                        // may call CleanUp several times; CleanUp allows this.
                        if (Control != null)
                        {
                            //Remove temporary converted files on dispose, not if  the importer controller is disposed since it might be used for a later
                            //import.
                            Control.Disposed += delegate(object obj, EventArgs e)
                            {
                                CleanUp();
                            };
                        }
                    }
                };
                // Registering the job does not start it; the branch below decides how it runs.
                tpd.BackgroundJob += scanJob;

                if (RunWithoutUI)
                {
                    // In a headless run the job runs synchronously on the calling thread, and the
                    // result is simply whether the scan failed.
                    scanJob(this, null);
                    return (!tpd.Failed);
                }
                else
                {
                    // Success requires both an OK result from the dialog and no recorded failure,
                    // so a cancel returns false even when no error occurred.
                    return tpd.Run(Control) == DialogResult.OK && !tpd.Failed;
                }

            }
        }

        /// <summary>
        /// Deletes the given files and reports success; a null list counts as success. Headless
        /// runs delete the files one by one, and interactive runs hand the list to a progress
        /// dialog.
        /// </summary>
        private bool TryDeleteFiles(UrlList files)
        {
            if (files == null)
            {
                return true;
            }
            if (RunWithoutUI)
            {
                bool success = true;
                foreach (Url u in files)
                {
                    success = FileSystem.Shared.TryDeleteFile(u);
                    // The first file that cannot be deleted ends the loop with false, and the
                    // remaining files are left in place. Between files an abort check throws if
                    // the run was aborted.
                    if (!success) break;
                    ExecContext.ThrowOnAborted();
                }
                return success;
            }
            else
            {
                using (FileBrowserKit.DeleteProgressDialog dialog = new FileBrowserKit.DeleteProgressDialog())
                {
                    dialog.SourceUrls = files;
                    // The dialog's file system is rooted at the folder of the first URL, so the
                    // list must not be empty; ImportAsync calls this only when DeleteFiles.Count
                    // is greater than zero.
                    dialog.Rfs = new RfsNativeFileSystem(files[0].ToFolder());
                    //Permanent delete
                    dialog.Recycle = false;
                    // The delete counts as successful only when the dialog closes with OK.
                    return (dialog.Run(Control) == DialogResult.OK);
                }

            }
        }

        /// <summary>
        /// Import all of the spcified files to a temporary directory, then copy that directory to the destination,
        /// optionally after confirming overwrites of the destination, and updating the source control system.
        /// </summary>
        /// <returns>True on success</returns>
        public override async Task<bool> ImportAsync()
        {
            // returnVal stays null unless the copy phase records a failure, in which case it is
            // set to false.
            bool? returnVal;
            if (!RunWithoutUI)
            {
                // Only interactive runs confirm deletion. Headless runs use whatever DeleteFiles
                // and NonOverwritableFiles already hold.
                if (!ConfirmDeleteOld())
                    return false;
            }
            //Scan files
            if (XmlFiles == null)
            {
                // The scan runs only while XmlFiles is null, so setting XmlFiles beforehand skips
                // conversion entirely.
                ExecContext.LogStandard(StringResources.Get(22, "Scanning source files..."));
                if (!ScanSourceFiles())
                    return false;
            }
            //
            //Set the NewProjectFileUrl so we are sure this is the one initialy created
            //
            NewProjectFileUrl = Project.SourceUrl.ToRelative(TempTargetFolder).ToAbsolute(RealTargetFolder);

            //Create temporary project whose identity can change
            CatapultProject temporaryProject = new CatapultProject();
            // The temporary project file is named "temporary" plus the project extension and is
            // placed in TempTargetFolder, where the importer writes all of its output first.
            temporaryProject.SourceUrl = TempTargetFolder.AddFile("temporary." + CatapultProject.Extension);

            //Setup the importer
            Importer = new MsExcelImporter();
            // importer and ExcelImporter refer to the same object; ImporterBase and
            // MsExcelImporter each expose some of the settings below.
            ImporterBase importer = ExcelImporter;
            importer.Project = CatapultProject;
            importer.TemporaryProject = temporaryProject;
            ExcelImporter.ImportDocument = ImportDocument as CatapultImportFile;
            importer.SourceUrls = XmlFiles;
            // NewProjectImport is true exactly when old files are not being deleted.
            ExcelImporter.NewProjectImport = !DeleteOld;
            importer.NonOverwritableFiles = NonOverwritableFiles;
            // The primary stylesheet is loaded only when its URL is set, not empty and points to
            // an existing file; otherwise the importer's PrimaryCss is left untouched.
            if (PrimaryCss != null && !PrimaryCss.IsEmpty)
            {
                if (PrimaryCss.DoesFileExist())
                {
                    importer.PrimaryCss = new TELTATRO.CssKit.CssStylesheet();
                    importer.PrimaryCss.Load(PrimaryCss, false);
                }
            }

            //Run the importer
            ExecContext.LogStandard(StringResources.Get(23, "Importing source files..."));
            
            if (RunWithoutUI)
            {
                // A headless run awaits the import directly, while an interactive run lets the
                // progress dialog drive the importer and treats a cancel as failure.
                await importer.ImportAsync();
            }
            else
            {
                using (ImportProgressDialog dialog = new ImportProgressDialog("MS Excel"))
                {
                    dialog.Importer = importer;
                    dialog.Run(Control);
                    if (dialog.DialogResult == DialogResult.Cancel)
                        return false;
                }
            }

            // If the import failed, the whole temporary folder is removed and nothing is copied.
            if (importer.Failed)
            {
                ExecContext.LogStandard(StringResources.Get(24, "Deleting temporary files..."));
                FileSystem.Shared.TryDeleteFolder(TempTargetFolder);
                return false;
            }

            // OutputFiles now holds the new output URLs, which are still under TempTargetFolder,
            // in place of the earlier list that ConfirmDeleteOld used.
            OutputFiles = new UrlTimeStampList(importer.OutputUrls);

            //Ask to replace existing files with new ones
            if (!RunWithoutUI)
            {
                // The result dialog shows the outputs relative to the temporary root, and
                // cancelling it discards the temporary folder.
                using (ResultDialog dialog = new ResultDialog())
                {
                    dialog.OutUrls = OutputFiles;
                    dialog.ProjectRoot = TempTargetFolder;
                    dialog.ImporterController = this;
                    if (dialog.Run(Control) == DialogResult.Cancel)
                    {
                        FileSystem.Shared.TryDeleteFolder(TempTargetFolder);
                        return false;
                    }
                }
            }

            returnVal = null;
            //Copy the generated files to destination content folder
            Action copyPhase = delegate()
            {
                // Files to check out are the new outputs remapped to the real folder, plus
                // DeleteFiles and the import document. For example, Temp\Content\a.htm becomes
                // Real\Content\a.htm.
                UrlList filesToCheckout = new UrlList();
                if (OutputFiles != null)
                {
                    UrlList output = OutputFiles.ToUrlList();
                    //Remap the outputfiles
                    output.ReplacePrefix(TempTargetFolder, RealTargetFolder);
                    filesToCheckout.AddRange(output);
                }
                if (DeleteFiles != null)
                {
                    filesToCheckout.AddRange(DeleteFiles);
                }
                filesToCheckout.AddUnique(ImportDocument.SourceUrl.ToUrl());
                // With a source control provider, a failed check-out stops the copy. Without one,
                // any read-only file in the list stops it. Either way returnVal becomes false.
                if (CatapultProject.SourceControlProvider != null)
                {
                    if (!CatapultProject.SourceControlProvider.CheckOut(filesToCheckout,
                        ShowSourceControlDialogs, true, ExecContext))
                    {
                        returnVal = false;
                        return;
                    }
                }
                else
                {
                    foreach (Url u in filesToCheckout)
                    {
                        if (FileSystem.Shared.IsReadOnly(u))
                        {
                            returnVal = false;
                            return;
                        }
                    }
                }
                //Delete old files
                if (DeleteFiles != null && DeleteFiles.Count > 0)
                {
                    // The deletion is invoked through the primary editor when one exists and
                    // called directly otherwise, and a failure records false in returnVal.
                    Action doDelete = new Action(delegate()
                           {
                               if (!TryDeleteFiles(DeleteFiles))
                               {
                                   returnVal = false;
                                   return;
                               }
                           });
                    if (AppKit.Application.Shared.PrimaryEditor != null)
                    {
                        AppKit.Application.Shared.PrimaryEditor.Invoke(doDelete);
                    }
                    else
                    {
                        doDelete();
                    }
                }
                ExecContext.LogStandard(StringResources.Get(25, "Copying generated files..."));
                // Everything under the temporary folder is copied recursively, overwriting
                // read-only targets, creating only non-empty folders and making copied files
                // writable on Windows.
                if (!FileSystem.Shared.TryCopyContents(FileCopy.OverwriteReadonly, TempTargetFolder, RealTargetFolder, "*", null,
                  FileTreeOperation.Recursive, FolderCopy.NonEmptyFoldersOnly, ReadOnlyAction.Ignore, PostCopyAction.MakeWritableOnWindows))
                {
                    returnVal = false;
                    return;
                }
                // From here on, OutputFiles points into the real target folder and is stored on
                // the import document as GeneratedFiles.
                OutputFiles.ReplacePrefix(TempTargetFolder, RealTargetFolder);
                
                //Save the import file
                (ImportDocument as CatapultImportExcelFile).GeneratedFiles = OutputFiles;
                // The import document is saved to
                // RealTargetFolder\ProjectDataFolderName\TypeFolder under its own name, and its
                // write time is set to LastImport so the two values match.
                IUrl destUrl = RealTargetFolder.AddFolder(CatapultProject.ProjectDataFolderName)
                    .AddFolder(CatapultImportFile.TypeFolder).AddFile(ImportDocument.SourceUrl.Name);
                ExecContext.LogStandard(StringResources.Get(26, "Saving import file {0}..."), ImportDocument.SourceUrl.Name);
                CatapultImportExcelFile import = ImportDocument as CatapultImportExcelFile;
                import.LastImport = DateTime.Now;
                import.Save(destUrl);
                FileSystem.Shared.SetLastWriteTime(destUrl, import.LastImport);

                //Delete converted xml source files
                if (ExcelImporter.SourceUrls != null)
                {
                    // Converted XML files are deleted after the copy, but any URL listed in
                    // SourceFiles is kept, so original XML sources survive.
                    foreach (Url u in ExcelImporter.SourceUrls)
                    {
                        if (u.DoesFileExist() && !SourceFiles.Contains(u))
                        {
                            FileSystem.Shared.TryDeleteFile(u);
                        }
                    }
                }

                //Reload the file in the source control (refresh it wont help)
                if (CatapultProject.SourceControlProvider != null)
                {
                    // For providers other than Subversion, every output file and collected import
                    // file is watched again and its item map entry reloaded. Pending changes for
                    // the working folder are then fetched for any provider.
                    if (!CatapultProject.SourceControlProvider.IsSubversion)
                    {
                        UrlList filesToRefresh = new UrlList(OutputFiles.Select(ts => ts.Url));
                        filesToRefresh.AddRange(CatapultProject.CollectImports());
                        foreach (Url u in filesToRefresh)
                        {
                            CatapultProject.SourceControlProvider.RefreshWatch(u);
                            CatapultProject.SourceControlProvider.ItemMap[u] = CatapultProject.SourceControlProvider.GetItem(u);
                        }
                    }
                    CatapultProject.SourceControlProvider.GetPendingChanges(CatapultProject.SourceControlProvider.WorkingFolder, true);
                }
            };
            // In interactive runs the copy phase is the background job of a progress dialog with
            // no owner, and any result other than OK returns false.
            if (!RunWithoutUI)
            {
                using (ThreadProgressDialog dialog = new ThreadProgressDialog())
                {
                    dialog.BackgroundJob += delegate (object o, EventArgs ea)
                    {
                        copyPhase();
                    };
                    if (dialog.Run(null) != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            else
            {
                copyPhase();
            }

            // returnVal is only ever set to false, so reaching this branch means the copy phase
            // failed; the temporary folder is removed and false is returned.
            if (returnVal != null)
            {
                ExecContext.LogStandard(StringResources.Get(27, "Deleting temporary files..."));
                FileSystem.Shared.TryDeleteFolder(TempTargetFolder);
                return (bool)returnVal;
            }

            return true;
        }
    }

}
