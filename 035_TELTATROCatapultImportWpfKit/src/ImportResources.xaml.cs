/*
 * Code-behind for a user control that does nothing beyond loading its XAML-defined content.
 */
using System.Windows.Controls;

namespace TELTATRO.CatapultImportWpfKit
{
    public partial class ImportResources : UserControl
    {
        public ImportResources()
        {
            InitializeComponent();
        }
    }
}
