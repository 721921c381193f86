/*
 * Code-behind for a WPF status bar user control whose content is defined in XAML and loaded by
 * InitializeComponent in the constructor; it adds no further logic.
 */
using System.Windows.Controls;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit.Css;

namespace TELTATRO.CatapultImportWpfKit
{
    /// <summary>
    /// Interaction logic for ImportFileEditorStatusBar.xaml
    /// </summary>
    public partial class ImportFileEditorStatusBar : System.Windows.Controls.UserControl, IDataContextProvider
    {
        public ImportFileEditorStatusBar()
        {
            InitializeComponent();
        }

    }
}
