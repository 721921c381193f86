/*
 * Hosts the wizard's XAML; it can take its view model as DataContext when it is built, and
 * DefaultName names it as a wizard page.
 */
using System.Windows.Controls;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
	public partial class MarkdownImportWizardView : UserControl
	{
		public static string DefaultName => "MarkdownImportWizardView";

		public MarkdownImportWizardView()
		{
			InitializeComponent();
		}

		public MarkdownImportWizardView(object dataContext) : this()
		{
			DataContext = dataContext;
		}
	}
}
