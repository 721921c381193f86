/*
 * Wizard page view model for the general Markdown import settings, typed to
 * MarkdownImporterViewModel. It only forwards its wizard, page type, name and title to the base
 * page.
 */
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit;

public class GeneralImportSettingsPageViewModel : ImportWizardPageViewModel<MarkdownImporterViewModel>
{
    public GeneralImportSettingsPageViewModel(
        WizardViewModel parentWizard,
        PageType type,
        string name,
        string title
    ) : base(parentWizard, type, name, title)
    {
    }
}
