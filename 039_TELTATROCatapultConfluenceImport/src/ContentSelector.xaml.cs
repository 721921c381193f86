/*
 * Code-behind for the tree control used to pick Confluence content.
 */
using System.Windows;
using System.Windows.Controls;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public partial class ContentSelector : UserControl
    {
        public ContentSelector()
        {
            InitializeComponent();
        }
    }
}
