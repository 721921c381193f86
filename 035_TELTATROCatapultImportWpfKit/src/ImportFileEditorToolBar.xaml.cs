/*
 * Code-behind for a WPF toolbar user control whose content is defined in XAML and loaded by
 * InitializeComponent in the constructor; it adds no further logic.
 */
using System.Windows.Controls;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit.Css;

namespace TELTATRO.CatapultImportWpfKit
{
    /// <summary>
    /// Interaction logic for ImportFileEditorToolBar.xaml
    /// </summary>
    public partial class ImportFileEditorToolBar : System.Windows.Controls.UserControl, IDataContextProvider
    {
        public ImportFileEditorToolBar()
        {
            InitializeComponent();            
        }
    }
}
