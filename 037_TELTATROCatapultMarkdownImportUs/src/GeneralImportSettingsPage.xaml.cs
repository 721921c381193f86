/*
 * Code-behind for the general settings page: it clears the view model's validation errors on every
 * load, and it joins the command responder chain without handling any command itself.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using System.Windows;
using System.Windows.Controls;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
	public partial class GeneralImportSettingsPage : UserControl, IResponder, IResponderController
	{
		GeneralImportSettingsPageViewModel ViewModel => DataContext as GeneralImportSettingsPageViewModel;

		public GeneralImportSettingsPage()
		{
			InitializeComponent();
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
			// The next responder is found by CommandRouter, starting from this control's position.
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
			// Returning false leaves every command to the next responder.
			return false;
		}
		#endregion
	}
}
