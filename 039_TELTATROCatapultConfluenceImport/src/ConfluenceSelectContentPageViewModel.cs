/*
 * Page model for choosing content, backed by the importer view model's ContentSelector.
 */
using TELTATRO.CatapultImportWpfKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class ConfluenceSelectContentPageViewModel : ImportWizardPageViewModel<ConfluenceImporterViewModel>
    {
        #region Initialization

        public ConfluenceSelectContentPageViewModel(ImportWizardViewModel parent, PageType type, string name, string title) : base(parent, type, name, title)
        {
        }

        #endregion

        public ContentSelectorViewModel ContentSelector
        {
            get { return Importer.ContentSelector; }
        }

        /// <summary>
        /// The page is enabled only when a client exists and reports a connection, so a failed
        /// login blocks this step.
        /// </summary>
        public override bool IsEnabled
        {
            get { return Importer.Client != null && Importer.Client.HasConnection; }
        }
    }
}
