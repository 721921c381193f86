/*
 * An abstract wizard that hosts an importer. Subclasses create the pages and the importer in
 * InitWizard, and the constructor then groups the pages by Type into a view and selects the first
 * one. Pages and ListViewPages forward to the inner Wizard, so the selected page lives on Wizard
 * rather than on this object. CanFinish depends on the file count and page errors, and settings
 * are saved only after a successful import.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    using TELTATRO.CatapultProjectKit;
    using TELTATRO.CommonInterfacesKit;
    using TELTATRO.CoreKit;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Data;

    public abstract class ImportWizardViewModel : WizardViewModel
    {
        public string WizardCSHID { get; set; }
        public bool OpenedFromEditor { get; set; }
        public virtual string Header { get; }
        public bool IsInNewProjectWizard { get; set; }

        public WizardViewModel Wizard { get; private set; } = new WizardViewModel();
        public override ObservableCollection<PageViewModel<WizardViewModel>> Pages => Wizard.Pages;
        public override ListCollectionView ListViewPages { get => Wizard.ListViewPages; set => Wizard.ListViewPages = value; }
        public ImporterViewModel Importer { get; protected set; }

        public ImportWizardViewModel(IImportFile importFile, PropertyBag propertyBag, bool openedFromEdtior, bool isNewProject = true, bool isInNewProjectWizard = false)
        {
            OpenedFromEditor = openedFromEdtior;
            IsInNewProjectWizard = isInNewProjectWizard;

            // InitWizard must set Importer and fill Pages before the view below is built;
            // GetItemAt(0) needs at least one page.
            InitWizard(importFile, propertyBag, OpenedFromEditor, isNewProject, isInNewProjectWizard);

            CanFinish = false;

            ListViewPages = new ListCollectionView(Pages.ToList());
            // Grouping by page Type lets the page list show filter pages and the others under
            // separate headers.
            ListViewPages.GroupDescriptions.Add(new PropertyGroupDescription(nameof(PageViewModel<WizardViewModel>.Type)));

            Wizard.SelectedPage = ListViewPages.GetItemAt(0) as PageViewModel<WizardViewModel>;
        }

        protected abstract void InitWizard(IImportFile importFile, PropertyBag propertyBag, bool openedFromEditor, bool isNewProject = true, bool isInNewProjectWizard = false);

        /// <summary>
        /// False while no files are chosen; otherwise true only when the page error counts sum to
        /// zero, e.g. pages with 0, 2 and 0 errors give 2, so CanFinish is false.
        /// </summary>
        protected override void OnCanFinishPropertyChanged() => CanFinish = Importer.ImportFile.Files.Count == 0 ? false : Pages.Select(x => x.Errors.Count).ToList().Sum() <= 0;

        public async Task<bool> DoImportAsync()
        {
            // Recent values are written only after the import succeeds, so a failed import leaves
            // the remembered lists unchanged.
            var result = await Importer.DoImportAsync();
            if (result)
            {
                Importer.Save();
            }
            return result;
        }

        public virtual void CleanUp() => Importer.CleanUp();
    }
}
