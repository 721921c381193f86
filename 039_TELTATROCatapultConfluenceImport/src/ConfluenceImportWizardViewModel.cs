/*
 * Sets up the Confluence version of the import wizard. The constructor passes its arguments to the
 * base wizard and sets the help context ID. InitWizard creates the Confluence importer and adds
 * three pages in order: General, WorkspaceSelection and AdvancedOptions.
 */
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class ConfluenceImportWizardViewModel : ImportWizardViewModel
    {
        public override string Header => SharedStrings.ImportConfluencePages;
        
        public ConfluenceImportWizardViewModel(
            IImportFile importFile,
            PropertyBag propertyBag,
            bool openedFromEditor,
            bool isNewProject = true,
            bool isInNewProjectWizard = false) : base(importFile, propertyBag, openedFromEditor, isNewProject, isInNewProjectWizard)
        {
            // Read by the wizard window, which copies it into the dialog's help context ID.
            this.WizardCSHID = "Import_Confluence_Wizard";
        }

        protected override void InitWizard(IImportFile importFile, PropertyBag propertyBag, bool openedFromEditor, bool isNewProject = true, bool isInNewProjectWizard = false)
        {
            // The importer keeps a reference to this wizard so it can raise CanFinish changes and
            // navigate between pages.
            this.Importer = new ConfluenceImporterViewModel(this, importFile, propertyBag, openedFromEditor, isNewProject, isInNewProjectWizard);
            this.Wizard.Pages.Add(new GeneralImportSettingsPageViewModel(this, PageType.Required, "General", S.Get(3, "General")));
            // The page name "WorkspaceSelection" is looked up by that string on the general
            // settings page after a successful login, so the two must match.
            this.Wizard.Pages.Add(new ConfluenceSelectContentPageViewModel(this, PageType.Required, "WorkspaceSelection", S.Get(4, "Workspace Selection")));
            this.Wizard.Pages.Add(new AdvancedImportSettingsPageViewModel(this, PageType.Optional, "AdvancedOptions", S.Get(5, "Advanced Options")));
        }
    }
}
