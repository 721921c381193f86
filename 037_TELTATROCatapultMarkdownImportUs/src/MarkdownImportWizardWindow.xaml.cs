/*
 * WPF dialog that hosts an import wizard view model and takes part in the async command responder
 * chain. Construction sets the DataContext and the help ID, and it sets the title only when the
 * wizard was not opened from the editor. The first Loaded event starts the importer's InitAsync,
 * once. Finish is enabled only while the view model can finish and the importer is not scanning.
 * Running Finish imports and closes on success, Cancel closes at once, and CleanUp also cleans the
 * view model after the base.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.WpfKit;
using System.Windows;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
	public partial class MarkdownImportWizardWindow : WpfDialog, IResponderAsync, IResponderControllerAsync
	{
		ImportWizardViewModel _viewModel;
		/// <summary>
		/// Loaded can fire more than once in WPF; this flag keeps InitAsync to a single run.
		/// </summary>
		bool _isViewModelInitialized;

		public MarkdownImportWizardWindow(ImportWizardViewModel viewModel)
		{
			_viewModel = viewModel;
			DataContext = _viewModel;

			if (!_viewModel.OpenedFromEditor)
			{ Title = S.Get("Strings/MarkdownWizard/Wizard_Title", "Import Markdown Wizard"); }

			HelpSystemCSHID = _viewModel.WizardCSHID;

			Loaded += MarkdownImportWizardWindow_Loaded;
			InitializeComponent();
		}

		private async void MarkdownImportWizardWindow_Loaded(object sender, RoutedEventArgs e)
		{
			if (!_isViewModelInitialized)
			{
				_isViewModelInitialized = true;
				// The flag is set before the await, so a Loaded event during initialization does
				// not start a second run.
				await _viewModel.Importer.InitAsync();
			}
		}

		public override bool OnCommand(CommandContext cc)
		{
			if (cc.Command is CancelCommand)
			{
				return OnCancelCommand(cc);
			}

			return false;
		}

		public async System.Threading.Tasks.Task<bool> OnFinishCommandAsync(CommandContext cc)
		{
			ImportWizardViewModel viewModel = (this.DataContext as ImportWizardViewModel);
			bool success = viewModel != null;

			if (success)
			{
				success = await viewModel.DoImportAsync();
			}

			if (success)
			{
				Close();
			}

			// True is returned even when the import fails, which marks the command handled while
			// the window stays open.
			return true;
		}

		public bool OnUpdateFinishCommand(CommandContext cc)
		{
			var viewModel = DataContext as ImportWizardViewModel;
			var importerViewModel = viewModel?.Importer;

			// For example, CanFinish true while IsScanning is also true still disables Finish.
			cc.Enabled = (viewModel != null) && viewModel.CanFinish && (importerViewModel != null) && (!importerViewModel.IsScanning);

			return true;
		}

		public bool OnCancelCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			Close();

			return true;
		}

		protected override void CleanUp()
		{
			base.CleanUp();

			if (_viewModel != null)
			{
				_viewModel.CleanUp();
			}
		}

		#region IResponderController

		/// <summary>
		/// Update requests are answered here synchronously, while execution goes through
		/// OnCommandAsync.
		/// </summary>
		public bool OnUpdateCommand(CommandContext cc)
		{
			if (cc.Command is FinishCommand)
			{
				return OnUpdateFinishCommand(cc);
			}

			return false;
		}

		public async System.Threading.Tasks.Task<bool> OnCommandAsync(CommandContext cc)
		{
			if (cc.Command is FinishCommand)
			{
				return await OnFinishCommandAsync(cc);
			}

			return false;
		}
		#endregion
	}
}
