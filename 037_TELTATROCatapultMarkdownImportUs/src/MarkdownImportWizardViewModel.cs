/*
 * Specializes the shared import wizard view model for Markdown by setting its header and help ID.
 * InitWizard creates the Markdown importer and registers the general, styles and advanced pages,
 * in that order.
 */
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
	public class MarkdownImportWizardViewModel : ImportWizardViewModel
	{
		public override string Header => MarkdownWizardStrings.ImportMarkdownDocuments;

		public MarkdownImportWizardViewModel(IImportFile importFile, PropertyBag propertyBag, bool openedFromEditor, bool isNewProject = true, bool isInNewProjectWizard = false)
			: base(importFile, propertyBag, openedFromEditor, isNewProject, isInNewProjectWizard)
		{
			// This runs after the base constructor returns, so this help ID is the one the view
			// model keeps.
			WizardCSHID = "Import_Markdown_Wizard";
		}

		protected override void InitWizard(IImportFile importFile, PropertyBag propertyBag, bool openedFromEditor, bool isNewProject = true, bool isInNewProjectWizard = false)
		{
			// Importer is assigned before the pages are added, so the page view models find it set
			// through their parent.
			Importer = new MarkdownImporterViewModel(importFile, propertyBag, openedFromEditor, isNewProject, isInNewProjectWizard);

			// General is Required while Styles and Advanced are Optional. The third argument is
			// the page key, and the fourth is a localized title with an English fallback.
			Wizard.Pages.Add(new GeneralImportSettingsPageViewModel(this, PageType.Required, "General", S.Get("/Strings/MarkdownWizard/Creation_GeneralPageTitle", "General")));
			Wizard.Pages.Add(new StylesImportSettingsPageViewModel(this, PageType.Optional, "Styles", S.Get("/Strings/MarkdownWizard/Creation_StylesPageTitle", "Styles")));
			Wizard.Pages.Add(new AdvancedImportSettingsPageViewModel(this, PageType.Optional, "AdvancedOptions", S.Get("/Strings/MarkdownWizard/Creation_AdvancedOptionsPageTitle", "Advanced Options")));
		}
	}
}
