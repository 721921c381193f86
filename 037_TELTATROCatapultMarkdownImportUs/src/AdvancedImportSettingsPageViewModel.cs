/*
 * Wizard page view model for the advanced Markdown import settings, typed to
 * MarkdownImporterViewModel. It adds no members of its own and passes its wizard, page type, name
 * and title to the base page.
 */
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit;

public class AdvancedImportSettingsPageViewModel : ImportWizardPageViewModel<MarkdownImporterViewModel>
{
    public AdvancedImportSettingsPageViewModel
    (
        WizardViewModel parentWizard,
        PageType type,
        string name,
        string title
    ): base(parentWizard, type, name, title)
    {
    }
}
