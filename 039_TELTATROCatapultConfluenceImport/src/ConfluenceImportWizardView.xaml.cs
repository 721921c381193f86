/*
 * Hosts the Confluence import wizard as a WPF user control whose DataContext is either set by XAML
 * or passed to the second constructor.
 */
using System.Windows.Controls;
using TELTATRO.AppKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public partial class ConfluenceImportWizardView : UserControl
    {
        public static string DefaultName => "ConfluenceImportWizardView";

        public ConfluenceImportWizardView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor so the XAML is loaded before the DataContext is
        /// assigned.
        /// </summary>
        public ConfluenceImportWizardView(object dataContext): this()
        {
            this.DataContext = dataContext;
        }
    }
}
