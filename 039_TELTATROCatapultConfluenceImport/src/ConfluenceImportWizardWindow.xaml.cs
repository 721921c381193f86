/*
 * Dialog window that hosts the import wizard view model and sends window-level commands to it. The
 * constructor sets the DataContext, the title and the help ID before loading the XAML. Cancel is
 * handled synchronously and always closes the window. Finish is handled through the async
 * responder path: it is enabled from the view model's CanFinish and runs DoImportAsync. Cleanup of
 * the window also cleans up the view model.
 */
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.WpfKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public partial class ConfluenceImportWizardWindow : WpfDialog, IResponderAsync
    {
        private ImportWizardViewModel _viewModel;

        public ConfluenceImportWizardWindow(ImportWizardViewModel viewModel)
        {
            this._viewModel = viewModel;
            this.DataContext = this._viewModel;
            // The title is set only for a standalone launch; when opened from the editor, the XAML
            // or default title is kept.
            if (!this._viewModel.OpenedFromEditor)
            {
                this.Title = S.Get(6, "Import Confluence Wizard");
            }
            this.HelpSystemCSHID = this._viewModel.WizardCSHID;
            this.InitializeComponent();
        }

        public override bool OnCommand(CommandContext cc)
        {
            return cc.Command switch
            {
                CancelCommand _ => OnCancelCommand(cc),
                _ => false
            };
        }

        /// <summary>
        /// Returns true even when the import fails, so the command counts as handled. The window
        /// stays open only when DoImportAsync reports failure.
        /// </summary>
        public async Task<bool> OnFinishCommandAsync(CommandContext cc)
        {
            var viewModel = this.DataContext as ImportWizardViewModel;
            var success = viewModel != null;
            if (success)
            {
                success = await viewModel.DoImportAsync();
            }

            if (success)
            {
                this.Close();
            }

            return true;
        }

        public bool OnUpdateFinishCommand(CommandContext cc)
        {
            var viewModel = this.DataContext as ImportWizardViewModel;
            // Disabled both when the DataContext is not an import wizard view model and while
            // CanFinish is false.
            cc.Enabled = viewModel != null && viewModel.CanFinish;
            return true;
        }

        public bool OnCancelCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                cc.Enabled = true;
                return true;
            }

            this.Close();
            return true;
        }

        protected override void CleanUp()
        {
            base.CleanUp();
            // Runs after the base cleanup; the null check covers a window built without a view
            // model.
            this._viewModel?.CleanUp();
        }

        public bool OnUpdateCommand(CommandContext cc)
        {
            return cc.Command switch
            {
                FinishCommand _ => OnUpdateFinishCommand(cc),
                _ => false
            };
        }

        public async Task<bool> OnCommandAsync(CommandContext cc)
        {
            return cc.Command switch
            {
                FinishCommand _ => await OnFinishCommandAsync(cc),
                _ => false
            };
        }
    }
}
