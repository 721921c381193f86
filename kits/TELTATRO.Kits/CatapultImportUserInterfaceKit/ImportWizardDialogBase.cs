using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportUserInterfaceKit
{
    /// <summary>
    /// Base of the Windows Forms import wizards: pages (dialogs keyed by name) shown one at a time
    /// under a heading, with Back, Next, Finish and Cancel; the pages edit the wizard's property
    /// bag. Leaving the source-files page scans the sources (ScanSourceFiles); Finish writes the
    /// import file (WriteImportDocument) and runs the importer's controller into the open project.
    /// </summary>
    public abstract class ImportWizardDialogBase : Dialog
    {
        private readonly List<Dialog> mPages = new List<Dialog>();
        private readonly List<string> mHistory = new List<string>();
        private readonly Label mHeading = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font(Control.DefaultFont, System.Drawing.FontStyle.Bold) };
        private readonly Label mSubheading = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly Panel mPageHost = new Panel { Dock = DockStyle.Fill };
        private readonly Button mBack = new Button { Name = "Back", Text = "< Back", Dock = DockStyle.Right };
        private readonly Button mNext = new Button { Name = "Next", Text = "Next >", Dock = DockStyle.Right };
        private string mNextPage;

        /// <summary>
        /// The project the import goes into.
        /// </summary>
        protected CatapultProject mWorkingProject;

        /// <summary>
        /// The sources as the last scan left them.
        /// </summary>
        protected UrlList mSourceFiles;

        protected ImportWizardDialogBase()
        {
            FinishButton = new Button { Name = "Finish", Text = "Finish", Dock = DockStyle.Right };
            var cancel = new Button { Name = "Cancel", Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            ClientSize = new System.Drawing.Size(640, 460);
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { mBack, mNext, FinishButton, cancel });
            Controls.AddRange(new Control[] { mPageHost, mSubheading, mHeading, buttons });
            CancelButton = cancel;
            mBack.Click += (o, e) => Back();
            mNext.Click += (o, e) => Next();
            FinishButton.Click += async (o, e) =>
            {
                if (await FinishAsync())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            mWorkingProject = CurrentProject ?? new CatapultProject();
        }

        public string ImportType { get; set; }

        public string WizardHeading
        {
            get { return mHeading.Text; }
            set { mHeading.Text = value; }
        }

        public override string WizardSubheading
        {
            get { return mSubheading.Text; }
            set { mSubheading.Text = value; }
        }

        public override string FinishAction
        {
            get { return FinishButton.Text; }
            set { FinishButton.Text = value; }
        }

        /// <summary>
        /// The project open in the program, if any.
        /// </summary>
        public CatapultProject CurrentProject => TELTATRO.AppKit.Application.Shared?.PrimaryEditor?.GetCurrentProject() as CatapultProject;

        /// <summary>
        /// A file the wizard was opened for.
        /// </summary>
        public IUrl StartupUrl { get; set; }

        /// <summary>
        /// Files dropped on the program to import.
        /// </summary>
        public UrlList DroppedUrls { get; set; }

        public IUrl TempFolder { get; set; }

        public Button FinishButton { get; }

        /// <summary>
        /// The bag whose values Finish uses.
        /// </summary>
        public PropertyBag AcceptPropertyBag { get; set; }

        /// <summary>
        /// The key of the page shown.
        /// </summary>
        public string CurrentPage { get; private set; }

        public IEnumerable<Dialog> Pages => mPages;

        public void AddPage(Dialog page, string key)
        {
            page.Name = key;
            page.TopLevel = false;
            page.FormBorderStyle = FormBorderStyle.None;
            page.Dock = DockStyle.Fill;
            page.WizardDialog = this;
            mPages.Add(page);
        }

        public Dialog FindPage(string key)
        {
            return mPages.FirstOrDefault(page => page.Name == key);
        }

        /// <summary>
        /// Shows the page of that key (its next page is GetNextPage's until it sets another).
        /// </summary>
        public void SelectPage(string key)
        {
            var page = FindPage(key);
            if (page == null)
                return;
            mPageHost.Controls.Clear();
            mPageHost.Controls.Add(page);
            CurrentPage = key;
            mNextPage = GetNextPage(key);
            if (mHistory.LastOrDefault() != key)
                mHistory.Add(key);
            page.Show();
            page.ActivatePage();
            mBack.Enabled = mHistory.Count > 1;
            mNext.Enabled = mNextPage != null;
        }

        public override void SetNextPage(string key)
        {
            mNextPage = key;
            mNext.Enabled = key != null;
        }

        /// <summary>
        /// Goes to the next page; leaving the source-files page scans the sources first, and a
        /// failed scan stays.
        /// </summary>
        public void Next()
        {
            if (CurrentPage == "SourceFiles" + ImportType && !ScanSourceFiles())
                return;
            if (mNextPage != null)
                SelectPage(mNextPage);
        }

        public void Back()
        {
            if (mHistory.Count < 2)
                return;
            mHistory.RemoveAt(mHistory.Count - 1);
            SelectPage(mHistory[mHistory.Count - 1]);
        }

        /// <summary>
        /// The page after the given one, or null at the last page.
        /// </summary>
        public virtual string GetNextPage(string currentPage)
        {
            return null;
        }

        /// <summary>
        /// Whether the program the import needs is there (reported to the user when not).
        /// </summary>
        public virtual bool CheckRequiredProgramInstalled()
        {
            return true;
        }

        public abstract IImporterController CreateImporterController(Control refc);

        /// <summary>
        /// Points the controller at the project: a new one is built in the working project's folder
        /// and goes to targetFolder\targetName; an existing one's earlier import is replaced.
        /// </summary>
        protected virtual bool SetImporterSettings(IImporterController importer, string targetName, string targetFolder, bool isNewProject)
        {
            if (isNewProject)
            {
                importer.TempFolder = TempFolder;
                importer.TempTargetFolder = mWorkingProject.BaseUrl;
                importer.RealTargetFolder = new Url(targetFolder).AddFolder(targetName);
            }
            else
            {
                importer.DeleteOld = true;
                importer.TempTargetFolder = Url.GenerateTemporaryDirectory(mWorkingProject.TempFolder, "Project");
                importer.RealTargetFolder = mWorkingProject.BaseUrl;
            }
            importer.Project = mWorkingProject;
            return true;
        }

        /// <summary>
        /// Reads the chosen sources before the later pages use them.
        /// </summary>
        public virtual bool ScanSourceFiles()
        {
            return true;
        }

        /// <summary>
        /// Saves the import file from the pages' values.
        /// </summary>
        protected virtual void WriteImportDocument(string targetFolder)
        {
        }

        /// <summary>
        /// Where the import file is saved: its name in TempFolder, made unique among the import
        /// files of the project in targetFolder (main.flimpxls, main_1.flimpxls, ...).
        /// </summary>
        protected IUrl GenerateUniqueSavePath(Url first, string targetFolder)
        {
            if (targetFolder != null)
            {
                var existing = FileSystem.Shared.CollectFiles(new Url(targetFolder).AddFolder(CatapultProject.ProjectDataFolderName).AddFolder(CatapultImportFile.TypeFolder), CatapultImportFile.FilePatterns);
                if (existing.ToFileNameAndExtensionStringList().Contains(first.GetFileNameAndExtension()))
                    first = FileSystem.Shared.GenerateUniqueUrl(existing.FindFileName(first.GetFileNameAndExtension()));
            }
            return (TempFolder ?? (TempFolder = Url.GenerateTemporaryDirectory("Import"))).AddFile(first.GetFileNameAndExtension());
        }

        /// <summary>
        /// The open project's stylesheets.
        /// </summary>
        public UrlList CollectStylesheets()
        {
            var project = CurrentProject;
            return project == null ? new UrlList() : FileSystem.Shared.CollectFiles(project.StylesheetFolder, CatapultCssFile.FilePatterns);
        }

        /// <summary>
        /// Writes the import file and runs the import into the open project.
        /// </summary>
        protected virtual async Task<bool> FinishAsync()
        {
            var project = CurrentProject;
            if (project == null)
            {
                UA.ReportException(StringManager.Get(typeof(ImportWizardDialogBase), 1, "Open the project to import into first."));
                return false;
            }
            string folder = project.BaseUrl.ToFileSystemPath();
            WriteImportDocument(folder);
            var controller = CreateImporterController(this);
            return SetImporterSettings(controller, project.SourceUrl.NameWithoutExtension, folder, false) && await controller.ImportAsync();
        }

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
            if (mPages.Count > 0)
                SelectPage(mPages[0].Name);
        }

        /// <summary>
        /// The wizard closes at once when the program the import needs is not there.
        /// </summary>
        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);
            if (!CheckRequiredProgramInstalled())
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
    }
}
