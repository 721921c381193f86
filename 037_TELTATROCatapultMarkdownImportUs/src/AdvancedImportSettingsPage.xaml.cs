/*
 * Code-behind for the advanced settings page of the Markdown import wizard, where the user picks a
 * table stylesheet. The view model comes from DataContext, and the importer is reached through it.
 * Each time the page loads, the view model's validation errors are cleared. The select-stylesheet
 * command reaches the page through the responder chain and writes the chosen file into the import
 * document. A change of table style option recomputes one validation error and raises
 * notifications, so the wizard re-evaluates CanFinish.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
	public partial class AdvancedImportSettingsPage : UserControl, IResponder, IResponderController
	{
		AdvancedImportSettingsPageViewModel ViewModel => DataContext as AdvancedImportSettingsPageViewModel;

		MarkdownImporterViewModel Importer => ViewModel?.Importer;

		public AdvancedImportSettingsPage()
		{
			InitializeComponent();
			// Removing before adding keeps exactly one subscription to Loaded.
			Loaded -= This_Loaded;
			Loaded += This_Loaded;
		}

		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			ViewModel?.OnValidationChanged("ClearErrors", null);
		}

		#region IResponder Implementation
		public IResponder GetNextResponder()
		{
			return CommandRouter.FindNextResponder(this);
		}

		public IResponder GetFirstResponder()
		{
			return this;
		}
		#endregion

		#region IResponderController
		public void UpdateUI()
		{
		}

		public bool OnCommand(CommandContext cc)
		{
			if (cc.Command is SelectStylesheetCommand)
			{
				return OnSelectStyleSheetCommand(cc);
			}

			return false;
		}

		public bool OnSelectStyleSheetCommand(CommandContext cc)
		{
			// In the update pass the command is only enabled, and no file dialog opens.
			if (cc.InUpdate)
			{
				cc.Enabled = true;
				return true;
			}

			if (Importer != null)
			{
				IUrl tableStyleSheetUrl = Importer.ImportDocument.TableStyleSheet;

				if (FileDialogHelper.SelectStyleSheet(out string filePath) && !Equals(filePath, tableStyleSheetUrl))
				{
					// A new Url is built only when the dialog returns a path.
					Importer.ImportDocument.TableStyleSheet = new Url(filePath, default(UrlParseOptions), UriKind.RelativeOrAbsolute);
				}
			}

			return true;
		}
		#endregion

		#region Events
		private void TableStyles_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ViewModel != null)
			{
				// The error key is the property name; it is removed first, so it comes back only
				// when it still applies.
				string error = nameof(Importer.TableStyleSheets);
				ViewModel.Errors.Remove(error);

				// The error is re-added only when the option parses as UseCustom and the
				// stylesheet control has WPF validation errors. With UseDefault or an unparsable
				// value it stays cleared.
				if (Enum.TryParse(TableStyleOptions?.SelectedValue?.ToString(), out TableStyleOption option))
				{
					if (option == TableStyleOption.UseCustom)
					{
						if (System.Windows.Controls.Validation.GetErrors(TableStyleSheets)?.Count > 0)
							ViewModel.Errors.Add(error);
					}
				}

				if (Importer != null)
				{
					// These notifications let bindings on the stylesheet revalidate and make the
					// wizard recompute CanFinish.
					Importer.ImportDocument.ExecutePropertyChanged(nameof(Importer.ImportDocument.TableStyleSheet));
					ViewModel.ParentWizard.ExecutePropertyChanged(nameof(ViewModel.ParentWizard.CanFinish));
				}
			}
		}

		/// <summary>
		/// Validation errors raised by bound controls are passed to the view model, which keeps
		/// track of them.
		/// </summary>
		private void Save_Error(object sender, ValidationErrorEventArgs e)
		{
			ViewModel?.OnValidationChanged(sender, e);
		}
		#endregion
	}
}
