/*
 * Page model for the advanced settings step of the Confluence import wizard; it only forwards its
 * constructor arguments to the generic wizard page base.
 */
using TELTATRO.CatapultImportWpfKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class AdvancedImportSettingsPageViewModel : ImportWizardPageViewModel<ConfluenceImporterViewModel>
    {
        #region Initialization

        public AdvancedImportSettingsPageViewModel(ImportWizardViewModel parent, PageType type, string name, string title) : base(parent, type, name, title)
        {
        }

        #endregion
    }
}
