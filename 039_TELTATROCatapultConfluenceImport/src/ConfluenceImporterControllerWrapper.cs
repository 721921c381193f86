/*
 * Adapts a Confluence import file to the generic importer wrapper. It creates the Confluence
 * controller, takes the source files from the import document, and saves that document under the
 * selected space name. When configuring the controller, it hands over the document and stylesheet.
 * For an existing project it also points the controller at the project's temp folder and reuses
 * the files recorded earlier.
 */
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultHtmlImportKit;
using TELTATRO.CatapultHtmlImportUserInterfaceKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using System.Security.Cryptography;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class ConfluenceImporterControllerWrapper : ImporterControllerWrapper
    {
        public CatapultImportConfluenceFile ImportDocument => this.ImportFile as CatapultImportConfluenceFile;
        /// <summary>
        /// Each wrapper gets its own generated temporary directory unless one is assigned.
        /// </summary>
        public override Url TempFolder { get; set; } = Url.GenerateTemporaryDirectory("ConfluenceImport");

        public ConfluenceImporterControllerWrapper(PropertyBag propertyBag, ExecContext execContext, CatapultImportConfluenceFile importFile, bool isNewProject = true)
            : base(propertyBag, execContext, importFile, isNewProject)
        { }

        protected override IImporterController CreateImporterController(ExecContext execContext)
        {
            var importer = new ConfluenceImporterController();
            importer.ExecContext = execContext;
            return importer;
        }

        protected override void WriteImportDocument(string targetFolder)
        {
            // Nothing is written when the import file lists no files.
            if (ImportFile.Files.Count > 0)
            {
                // The file name comes from the "SelectedSpace" property, with its extension
                // replaced by the Confluence import extension. GenerateUniqueSavePath then picks a
                // path inside targetFolder for it.
                var url = new Url(PropertyBag.GetString("SelectedSpace"));
                url.Extension = CatapultImportConfluenceFile.Extension;
                var svpath = GenerateUniqueSavePath(url, targetFolder);
                ImportFile.Save(svpath);
            }
        }

        public override bool ScanSourceFiles()
        {
            // Always succeeds, because the document already holds the file list.
            SourceFiles = ImportDocument.Files;
            return true;
        }

        protected override bool SetImporterSettings(IImporterController importer, PropertyBag propertyBag, string targetName, string targetFolder, bool isNewProject)
        {
            // The cast requires the controller made by CreateImporterController; any other
            // controller type throws here.
            var importerController = (ConfluenceImporterController)importer;

            // If the base settings fail, this method returns false before any Confluence-specific
            // setting is applied.
            if (!base.SetImporterSettings(importerController, propertyBag, targetName, targetFolder, isNewProject))
                return false;

            importerController.ImportDocument = ImportDocument;

            if (ImportDocument.Stylesheet != null)
                importerController.PrimaryCss = ImportDocument.Stylesheet;

            if (!isNewProject)
            {
                // Existing projects reuse the project's temp folder and the generated and source
                // files that the import document recorded earlier.
                importerController.TempFolder = WorkingProject.TempFolder.AddFolder("ConfluenceImport");
                importerController.OutputFiles = ImportDocument.GeneratedFiles;
                importerController.SourceFiles = ImportDocument.Files;
            }

            return true;
        }
    }
}
