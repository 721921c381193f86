/*
 * Code-behind for the import target page, where the user picks a new or an existing project. It
 * takes the project option commands and the new-project folder browse from the command router.
 * Choosing an option brings ViewModel.Errors into line with WPF validation: keys for the inactive
 * option's controls are removed, and keys are added for the active option's controls that have
 * errors. Afterwards, change notification for the wizard's CanFinish is raised.
 */
using System.Windows;
using System.Windows.Controls;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit.Extensions;

namespace TELTATRO.CatapultImportWpfKit
{
	public partial class ImportProjectInfo : UserControl, IResponder, IResponderController
	{
		private PageViewModel<WizardViewModel> ViewModel => (DataContext as PageViewModel<WizardViewModel>);

		#region Constructors
		public ImportProjectInfo()
		{
			InitializeComponent();
		}
		#endregion

		#region IResponder implemantation
		public IResponder GetFirstResponder() => this;
		public IResponder GetNextResponder() => CommandRouter.FindNextResponder(this);
		
		public bool OnCommand(CommandContext cc)
		{
			if (cc.Command is ImportIntoProjectOptionCommand) return OnImportIntoProjectOptionCommand(cc);
			else if (cc.Command is SelectNewProjectFolderCommand) return OnSelectNewProjectFolderCommand(cc);

			return false;
		}

		/// <summary>
		/// Always enabled. Runs only with a view model; otherwise it just returns true.
		/// </summary>
		public bool OnImportIntoProjectOptionCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			if (ViewModel != null)
			{
				// An indeterminate (null) IsChecked skips that option's checks entirely.
				if (ImportIntoNewProject.IsChecked != null)
				{
					if ((bool) ImportIntoNewProject.IsChecked)
					{
						//Only validate these if creating a new project
						ViewModel.Errors.Remove("ImportToFolder");

						// Validation.GetErrors lists the control's current binding errors; a key
						// is added only when there is at least one.
						if (Validation.GetErrors(ProjectNames)?.Count > 0)
						{
							ViewModel.Errors.Add("ProjectNames");
						}

						if (Validation.GetErrors(ProjectFolders)?.Count > 0)
						{
							ViewModel.Errors.Add("ProjectFolders");
						}
					}
				}

				if (ImportIntoExistingProject.IsChecked != null)
				{
					if ((bool) ImportIntoExistingProject.IsChecked)
					{
						//Only validatet hese if using an existing project
						ViewModel.Errors.Remove("ProjectNames");
						ViewModel.Errors.Remove("ProjectFolders");

						// The existing-project folder is checked through the text box inside the
						// ImportToFolder control.
						if (Validation.GetErrors(ImportToFolder.ImportToFolderTxtBx)?.Count > 0)
						{
							ViewModel.Errors.Add("ImportToFolder");
						}
					}
				}

				// Raised after Errors is updated, so anything bound to CanFinish reads it again.
				ViewModel.ParentWizard.ExecutePropertyChanged("CanFinish");
			}

			return true;
		}

		public bool OnSelectNewProjectFolderCommand(CommandContext cc)
		{
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			var importer = (ViewModel?.ParentWizard as ImportWizardViewModel)?.Importer;

			if (importer != null)
			{
				// The current ProjectFolder is passed as the starting point, and the browse result
				// is written back to ProjectFolder.
				importer.ProjectFolder = importer.RunBrowseFolderCommand(this.GetWin32Window(), importer.ProjectFolder);
			}

			return true;
		}

		/// <summary>
		/// Passes validation error events to the page view model; does nothing when there is none.
		/// </summary>
		public void Save_Error(object sender, ValidationErrorEventArgs e)
		{
			ViewModel?.OnValidationChanged(sender, e);
		}

		#endregion

		public void UpdateUI() {}
	}
}
