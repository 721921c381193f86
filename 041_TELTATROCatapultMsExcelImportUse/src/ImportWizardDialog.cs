/*
 * Drives the Excel import wizard. The constructor registers five pages under keys made from a page
 * name plus the ImportType "MS Excel", seeds a shared property bag from a default import document,
 * and sets an MsExcelImporter as Importer. GetNextPage chains the pages in a fixed order, and a
 * startup URL or dropped files open the wizard on the source-file page. ScanSourceFiles passes the
 * '|'-separated source list from the bag through an ImporterController and keeps the controller's
 * XmlFiles; SetImporterSettings later hands those files and the import document to the controller.
 * WriteImportDocument copies the bag values back into the document and saves it.
 */
using System;

using System.IO;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CatapultImportUserInterfaceKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

using TELTATRO.XmlKit;

namespace TELTATRO.CatapultMsExcelImportUserInterfaceKit
{
    public class ImportWizardDialog : ImportWizardDialogBase, IExcelImportDialog
    {
        /// <summary>
        /// Null unless InitializeComponent runs; Dispose releases it only when it was set.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Export/Import Properties
        /// <summary>
        /// Import settings: created with defaults in the constructor, filled from the property bag
        /// by WriteImportDocument, and passed to each controller.
        /// </summary>
        private CatapultImportExcelFile mImportDocument;
        public CatapultImportExcelFile ImportDocument {
            get { return mImportDocument; }
            set { mImportDocument = value; }
        }

        private TELTATRO.CommonInterfacesKit.IImporter mImporter;
        public TELTATRO.CommonInterfacesKit.IImporter Importer {
            get { return mImporter; }
            set { mImporter = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportWizardDialog"/> class.
        /// </summary>
        /// <param name="newProject">Whether the import creates a new project.</param>
        public ImportWizardDialog(bool newProject=false)
        {
            this.HelpSystemCSHID = "Excel_Import_Wizard";

            // A new project is assumed whenever the caller asks for one or no project is open.
            bool isNewProject = newProject || CurrentProject == null;
            WizardHeading = StringResources.Get(33, "Import Microsoft Excel Workbooks...");
            WizardSubheading = "";

            this.Text = StringResources.Get(34, "Import Microsoft Excel Wizard");

            // Page keys and the literal strings in GetNextPage and OnDialogInit depend on this
            // exact value: "ProjectInfo" plus "MS Excel" gives "ProjectInfoMS Excel".
            this.ImportType = "MS Excel";

            // Add all the individual dialog pages to the dialog.
            ImportEnterProjectInfoDialogPage projectInfoPage = new ImportEnterProjectInfoDialogPage(ImportType);
            projectInfoPage.ForNewProject = isNewProject;
            this.AddPage(projectInfoPage, string.Format("ProjectInfo{0}", ImportType));

            this.AddPage(new ImportSelectSourceFilesDialogPage(this.ImportType), string.Format("SourceFiles{0}", this.ImportType));

            this.AddPage(new ImportOptionsDialogPage(), string.Format("Options{0}", this.ImportType));
            this.AddPage(new ImportSelectStylesDialogPage(), string.Format("Styles{0}", this.ImportType));
            this.AddPage(new ImportFilterSheetsDialogPage(), string.Format("Filters{0}", this.ImportType));

            // Each default of the new document is mirrored into the bag under an "attribute_" key,
            // the same names WriteImportDocument reads back.
            ImportDocument = new CatapultImportExcelFile(null);
            ImportDocument.SetDefaults();

            this.PropertyBag = new PropertyBag(DialogPropertyPath.Delimiter);
            this.PropertyBag["attribute_SaveWorkbookToFolder"] = ImportDocument.SaveWorkbookToFolder;
            this.PropertyBag["attribute_WorksheetImportType"] = ImportDocument.WorksheetImportType;
            this.PropertyBag["attribute_PersistFirstRowAsHeader"] = ImportDocument.PersistFirstRowAsHeader;
            this.PropertyBag["attribute_LimitRows"] = ImportDocument.LimitRows;
            this.PropertyBag["attribute_LimitRowsCount"] = ImportDocument.LimitRowsCount;
            this.PropertyBag["attribute_SaveChartsAs"] = ImportDocument.SaveChartsAs;
            this.PropertyBag["attribute_SaveChartsAsType"] = ImportDocument.SaveChartsAsType;
            this.PropertyBag["attribute_ConvertEquations"] = ImportDocument.ConvertEquations;
            this.PropertyBag["attribute_Stylesheet"] = ImportDocument.Stylesheet;
            this.PropertyBag["attribute_PreserveSourceStyles"] = ImportDocument.PreserveSourceStyles;
            this.PropertyBag["attribute_ExclusionFilters"] = ImportDocument.ExclusionFilters;
            this.PropertyBag["attribute_KeepSourceLinks"] = ImportDocument.KeepSourceLinks;
            this.PropertyBag["attribute_AutoSync"] = ImportDocument.AutoSync;

            // The same bag instance also serves as AcceptPropertyBag.
            this.AcceptPropertyBag = this.PropertyBag;

            // ScanSourceFiles casts Importer back to MsExcelImporter to give it the converted
            // files, so any importer set here must be of that type.
            this.Importer = new TELTATRO.CatapultMsExcelImportKit.MsExcelImporter();
        }
        #endregion

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);

            // A startup URL fills the source list only when it has an Excel extension; either way,
            // the wizard opens on the source-file page.
            if (StartupUrl != null)
            {
                if (StartupUrl.HasExtensionIn(FileExtensions.ExcelFile))
                {
                    PropertyBag["attribute_SourceFiles"] = StartupUrl.ToFileSystemPath();
                }
                this.SelectPage("SourceFilesMS Excel");
            }
            else if (DroppedUrls != null)
            {
                ImportEnterProjectInfoDialogPage page = (ImportEnterProjectInfoDialogPage)this.FindPage(string.Format("ProjectInfo{0}", ImportType));
                // For dropped files, the project page gets the current project's source URL, and
                // the files are joined with '|', the separator that ScanSourceFiles and
                // WriteImportDocument split on.
                page.ProjectUrl = CurrentProject.SourceUrl;
                PropertyBag["attribute_SourceFiles"] = (DroppedUrls.ToString("|"));
                this.SelectPage("SourceFilesMS Excel");
            }
        }

        /// <summary>
        /// Fixed order is ProjectInfo, SourceFiles, Options, Styles, Filters; Filters and any
        /// unknown key return null, which ends the chain.
        /// </summary>
        public override string GetNextPage(string currentPage)
        {
            switch (currentPage)
            {
                case "ProjectInfoMS Excel":
                    return "SourceFilesMS Excel";
                case "SourceFilesMS Excel":
                    return "OptionsMS Excel";
                case "OptionsMS Excel":
                    return "StylesMS Excel";
                case "StylesMS Excel":
                    return "FiltersMS Excel";
            }
            return null;
        }

        #region Import Hooks
        public override bool CheckRequiredProgramInstalled()
        {
            // Uses the same loader call and registry flag as the file browser. A null wrapper, or
            // one below the minimum version, is reported through UA and returns false.
            var em = ComponentLoader.TryLoadMsExcelWrapper(Registry.Shared.GetBool("Office/DontUseExcel", false));
            if (em == null || !em.IsMinimumVersionInstalled)
            {
                this.UA.Format(StringResources.Get(35, "Microsoft Excel is not installed. To import Excel workbooks without Microsoft Excel installed, open the Options dialog and on the General tab click \"Import Excel Files Without MS Office.\""));
                this.UA.ReportException();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the importer controller.
        /// </summary>
        public override IImporterController CreateImporterController(System.Windows.Forms.Control refc)
        {
            return new ImporterController(refc);
        }

        /// <summary>
        /// Sets the importer settings.
        /// </summary>
        protected override bool SetImporterSettings(IImporterController importer, string targetName, string targetFolder, bool isNewProject)
        {
            // The cast requires a controller made by CreateImporterController.
            ImporterController mcie = (ImporterController)importer;
            base.SetImporterSettings(mcie, targetName, targetFolder, isNewProject);
            mcie.ImportDocument = ImportDocument;
            // For an existing project, the controller gets a temp subfolder of the working project
            // plus the file lists: XML files from the last ScanSourceFiles, and the document's
            // generated and source files.
            if (!isNewProject)
            {
                mcie.TempFolder = mWorkingProject.TempFolder.AddFolder("MsExcelImport");
                mcie.XmlFiles = mSourceFiles;
                mcie.OutputFiles = ImportDocument.GeneratedFiles;
                mcie.SourceFiles = ImportDocument.Files;
            }
            return true;
        }

        /// <summary>
        /// Scans the source files.
        /// </summary>
        public override bool ScanSourceFiles()
        {
            // mSourceFiles holds the previous scan's output, so a rescan first removes what that
            // scan produced.
            if (mSourceFiles != null)
            {
                foreach (Url sf in mSourceFiles)
                {
                    // delete any leftover source files; only conversions carry their workbook in
                    // Tag, an XML source is the user's own file
                    if (sf.DoesFileExist() && sf.Tag != null)
                    {
                        FileSystem.Shared.TryDeleteFile(sf);
                    }
                }
            }

            // The bag holds one '|'-separated string; an empty list stops the scan with an error.
            UrlList source_files = new UrlList(RootDialog.PropertyBag.GetString("attribute_SourceFiles"), '|');
            if (source_files.Count == 0)
            {
                this.UA.ReportException(StringResources.Get(21, "Microsoft Excel workbooks have not been selected for import."));
                return false;
            }

            // Each scan gets a fresh temporary directory, which becomes the controller's working
            // folder.
            TempFolder = Url.GenerateTemporaryDirectory("MsExcelImport");
            ImporterController mcie = new ImporterController(ParentWizard);
            mcie.TempFolder = TempFolder;
            mcie.SourceFiles = source_files;
            mcie.ImportDocument = ImportDocument;
            // The source URL is the system temp path plus the first workbook's name, with the
            // extension then switched to flimpxls; Book1.xlsx becomes Book1.flimpxls under the
            // temp path.
            ImportDocument.SourceUrl = new Url(Path.Combine(Path.GetTempPath(), source_files[0].GetFileNameAndExtension()), UrlParseOptions.KeepUrlPartsEscaped, UriKind.RelativeOrAbsolute);
            ((Url)ImportDocument.SourceUrl).Extension = "flimpxls";
            bool b = mcie.ScanSourceFiles();
            if (b)
            {
                // On success, the controller's XmlFiles replace mSourceFiles, which
                // SetImporterSettings reads later, and become the importer's source URLs.
                mSourceFiles = mcie.XmlFiles;
                (Importer as TELTATRO.CatapultMsExcelImportKit.MsExcelImporter).SourceUrls = mcie.XmlFiles;
                return b;
            }

            // A failed scan disables Finish and returns false.
            this.FinishButton.Enabled = false;

            return b;
        }
        /// <summary>
        /// Each value falls back to the default given here when the bag lacks the key.
        /// ImportHiddenRowsColumns, IncludeWorksheetTitlesAsHeadings and CreateMasterTopic are not
        /// seeded by the constructor, so their fallbacks apply unless the bag receives them
        /// elsewhere.
        /// </summary>
        protected override void WriteImportDocument(string targetFolder)
        {
            ImportDocument.SaveWorkbookToFolder = this.PropertyBag.GetBoolean("attribute_SaveWorkbookToFolder", false);
            ImportDocument.WorksheetImportType = this.PropertyBag.GetString("attribute_WorksheetImportType", "topic");
            ImportDocument.PersistFirstRowAsHeader = this.PropertyBag.GetBoolean("attribute_PersistFirstRowAsHeader", false);
            
            ImportDocument.ImportHiddenRowsColumns = this.PropertyBag.GetBoolean("attribute_ImportHiddenRowsColumns", false);
            ImportDocument.ConvertEquations = (this.PropertyBag.GetBoolean("attribute_ConvertEquations", true));
            
            ImportDocument.LimitRows = this.PropertyBag.GetBoolean("attribute_LimitRows", false);
            ImportDocument.LimitRowsCount = this.PropertyBag.GetInt("attribute_LimitRowsCount", 30);
            ImportDocument.SaveChartsAs = this.PropertyBag.GetBoolean("attribute_SaveChartsAs", false);
            ImportDocument.SaveChartsAsType = this.PropertyBag.GetString("attribute_SaveChartsAsType", "Png");
            ImportDocument.KeepSourceLinks = this.PropertyBag.GetBoolean("attribute_KeepSourceLinks", true);
            ImportDocument.IncludeWorksheetTitlesAsHeadings = this.PropertyBag.GetBoolean("attribute_IncludeWorksheetTitlesAsHeadings", false);
            ImportDocument.CreateMasterTopic = this.PropertyBag.GetBoolean("attribute_CreateMasterTopic", false);
            ImportDocument.AutoSync = this.PropertyBag.GetBoolean("attribute_AutoSync", true);
            
            ImportDocument.Stylesheet = ( new Url( this.PropertyBag.GetString("attribute_Stylesheet", string.Empty), UrlParseOptions.KeepUrlPartsEscaped, UriKind.RelativeOrAbsolute));

            ImportDocument.PreserveSourceStyles = PropertyBag.GetBoolean("attribute_PreserveSourceStyles", true);
            ImportDocument.ExclusionFilters = PropertyBag.GetString("attribute_ExclusionFilters", string.Empty);

            // Files is always assigned, but the document is saved only when at least one source
            // file exists.
            UrlList source_files = new UrlList(this.PropertyBag.GetString("attribute_SourceFiles"),'|');
            ImportDocument.Files = source_files;
            if (source_files.Count > 0)
            {
                // The save path takes the first workbook's name with the import-file extension,
                // then GenerateUniqueSavePath makes it unique against targetFolder.
                Url save_path = source_files[0].Clone();
                save_path.Extension = CatapultImportExcelFile.Extension;
                IUrl save_as = GenerateUniqueSavePath(save_path, targetFolder);
                ImportDocument.Save(save_as);
            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Explicit interface members forward to the base dialog's TempUrl and CollectStylesheets.
        /// </summary>
        IUrl IExcelImportDialog.TempUrl
        {
            get { return base.TempUrl; }
            set { base.TempUrl = value; }
        }

        UrlList IExcelImportDialog.CollectStylesheets()
        {
            return base.CollectStylesheets();
        }
    }
}
