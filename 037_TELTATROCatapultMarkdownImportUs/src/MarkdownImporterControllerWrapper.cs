/*
 * Adapts the Markdown import to the shared importer wrapper. It creates a
 * MarkdownImporterController, feeds it settings, and runs source scans on it with UI turned off. A
 * FileChecksumCache of the last scanned list lets a repeated scan of unchanged files return at
 * once. Otherwise the old temporary copies are deleted and the controller scans again. For
 * existing projects, SetImporterSettings passes the scanned MdFiles and the previous outputs, so
 * the controller's ImportAsync can skip its own scan.
 */
using System;
using System.Collections.Generic;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
    public class MarkdownImporterControllerWrapper : ImporterControllerWrapper
    {
        /// <summary>
        /// Checksums of the file list from the last successful scan; null means the next scan
        /// always runs.
        /// </summary>
        FileChecksumCache _sourceFilesCache;

        public CatapultImportMarkdownFile ImportDocument => ImportFile as CatapultImportMarkdownFile;
        public MarkdownImporterController MarkdownImporterController => ImporterController as MarkdownImporterController;

        public Dictionary<IUrl, IUrl> MdFiles { get; set; } = new Dictionary<IUrl, IUrl>();

        /// <summary>
        /// A fresh temporary directory for each wrapper instance, shared with the controller during
        /// scans.
        /// </summary>
        public override Url TempFolder { get; set; } = Url.GenerateTemporaryDirectory("MarkdownImport");

        public MarkdownImporterControllerWrapper(PropertyBag propertyBag, ExecContext execContext,
            CatapultImportMarkdownFile importFile, bool isNewProject = true)
            : base(propertyBag, execContext, importFile, isNewProject)
        {
        }

        protected override IImporterController CreateImporterController(ExecContext execContext)
        {
            var importer = new MarkdownImporterController();
            importer.ExecContext = execContext;
            return importer;
        }

        /// <summary>
        /// Names the saved import document after the first source file, with the import extension,
        /// made unique inside targetFolder; nothing is written when there are no source files.
        /// </summary>
        protected override void WriteImportDocument(string targetFolder)
        {
            if (ImportFile.Files.Count > 0)
            {
                var fileName = ImportFile.Files[0].Clone();
                fileName.Extension = CatapultImportMarkdownFile.Extension;
                var newsave = GenerateUniqueSavePath(fileName, targetFolder);
                ImportFile.Save(newsave);
            }
        }

        public override bool ScanSourceFiles()
        {
            return ScanSourceFiles(ImportDocument.Files);
        }

        public override bool ScanSourceFiles(IUrlList files)
        {
            var cache = new FileChecksumCache(files);

            // Equal checksums mean the sources are unchanged since the last successful scan, so
            // the existing copies are reused.
            if (_sourceFilesCache?.Equals(cache) == true)
            {
                return true;
            }

            // Cleared before scanning again so that a failed scan leaves no stale match.
            _sourceFilesCache = null;

            if (MdFiles != null)
            {
                foreach (var file in MdFiles.Values)
                {
                    if (file.DoesFileExist())
                    {
                        FileSystem.Shared.TryDeleteFile(file);
                    }
                }
            }

            // RunWithoutUI is forced on for the scan and restored in finally, even if the scan
            // throws.
            var showUi = MarkdownImporterController.RunWithoutUI;
            try
            {
                MarkdownImporterController.RunWithoutUI = true;
                MarkdownImporterController.TempFolder = TempFolder;
                MarkdownImporterController.SourceFiles = files;
                MarkdownImporterController.ImportDocument = ImportDocument;

                if (MarkdownImporterController.ScanSourceFiles())
                {
                    SourceFiles = MarkdownImporterController.SourceFiles;
                    // The wrapper takes the controller's dictionary object itself, so later
                    // changes made through either are seen by both.
                    MdFiles = MarkdownImporterController.MdFiles;
                    _sourceFilesCache = cache;
                    return true;
                }

                return false;
            }
            finally
            {
                MarkdownImporterController.RunWithoutUI = showUi;
            }
        }

        protected override bool SetImporterSettings(IImporterController importer, PropertyBag propertyBag,
            string targetName,
            string targetFolder, bool isNewProject)
        {
            var markdownImporter = (MarkdownImporterController)importer;
            if (!base.SetImporterSettings(markdownImporter, propertyBag, targetName, targetFolder, isNewProject))
                return false;

            markdownImporter.ImportDocument = ImportDocument;

            if (ImportDocument.Stylesheet != null)
            {
                markdownImporter.PrimaryCss = ImportDocument.Stylesheet;
            }

            // For an existing project the controller works in the project's own temp area and
            // reuses the scan and the previous outputs; ImportAsync skips scanning unless MdFiles
            // is empty.
            if (!isNewProject)
            {
                markdownImporter.TempFolder = WorkingProject.TempFolder.AddFolder("MarkdownImport");
                markdownImporter.MdFiles = MdFiles;
                markdownImporter.OutputFiles = ImportDocument.GeneratedFiles;
                markdownImporter.SourceFiles = ImportDocument.Files;
            }

            return true;
        }

        protected override void CheckStylesheets()
        {
        }

        public override void CleanUp()
        {
            if (ImporterController != null)
            {
                ((IImporter)ImporterController).CleanUp();
            }
        }
    }
}
