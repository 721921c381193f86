/*
 * Adapts the Markdown import view model to the IWizard interface used by a WizardDialog. The
 * constructor builds the view model and wraps one WPF view in an ElementHostDialog, which becomes
 * the only page. It relays the view model's CanFinish changes as CanFinishChanged, so the dialog
 * can refresh its finish button. Finishing runs the import and closes the parent wizard only when
 * the import reports success.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
	public class MarkdownImportWizard : IWizard
	{
		MarkdownImportWizardViewModel _viewModel;

		#region IWizard Members

		public WizardDialog ParentWizard { get; set; }

		public IList<Dialog> Pages { get; private set; }

		public event System.EventHandler CanFinishChanged;

		public bool CanFinish => _viewModel.CanFinish;
		#endregion

		public MarkdownImportWizard(IImportFile importFile, PropertyBag propertyBag, bool openedFromEditor, bool isInNewProjectWizard = false)
		{
			// The fourth argument passes true for isNewProject, whatever the caller's context.
			_viewModel = new MarkdownImportWizardViewModel(importFile, propertyBag, openedFromEditor, true, isInNewProjectWizard);
			_viewModel.PropertyChanged += WizardViewModel_PropertyChanged;

			// The page name matches GetFirstPage, so the dialog can find the page it starts on.
			Dialog importWizardViewDialog = new ElementHostDialog(new MarkdownImportWizardView(_viewModel)) { Name = MarkdownImportWizardView.DefaultName };

			Pages = new List<Dialog>();
			Pages.Add(importWizardViewDialog);
		}

		public string GetFirstPage()
		{
			return MarkdownImportWizardView.DefaultName;
		}

		public async Task RunFinishAsync(Control control)
		{
			// A null view model counts as failure, so the wizard stays open.
			bool success = _viewModel != null;

			if (success)
			{
				success = await _viewModel.DoImportAsync();
			}

			if (success)
			{
				ParentWizard?.Close();
			}
		}

		public void RunCancel()
		{
		}

		public void UpdateUI(Control control)
		{
		}

		public void CleanUp()
		{
			_viewModel?.CleanUp();
		}

		private void WizardViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only CanFinish changes are relayed; every other property change is ignored.
			if (e.PropertyName == nameof(WizardViewModel.CanFinish))
			{
				CanFinishChanged?.Invoke(this, new System.EventArgs());
			}
		}
	}
}
