/*
 * Code-behind for the content selection page, whose bindings read the view model set as
 * DataContext. The page takes part in command routing as a responder and returns itself as first
 * responder. It handles no commands, so every command continues along the chain.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CoreKit;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Command = TELTATRO.AppKit.Command;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public partial class ConfluenceSelectContentPage : UserControl, IResponder, IResponderController
    {
        private ConfluenceSelectContentPageViewModel ViewModel
        {
            // This is null if DataContext is missing or of another type.
            get { return DataContext as ConfluenceSelectContentPageViewModel; }
        }

        public ConfluenceSelectContentPage()
        {
            InitializeComponent();
        }

        #region Initialization

        public ConfluenceSelectContentPage(ConfluenceSelectContentPageViewModel viewModel) : this()
        {
            DataContext = viewModel;
        }

        #endregion

        #region IResponder

        public IResponder GetNextResponder()
        {
            // The next responder is found by the command router, which keeps the page inside the
            // normal routing chain.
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
            // Returning false leaves every command to the responders further along.
            return false;
        }

        #endregion
    }
}
