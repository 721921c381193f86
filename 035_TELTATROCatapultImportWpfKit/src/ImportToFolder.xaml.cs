/*
 * A wizard page control that holds an import folder path as a bindable dependency property and
 * joins command routing as its own first responder. When a
 * SelectExistingProjectImportFolderCommand reaches it, it reports the command enabled during UI
 * update passes. On execution it asks the importer of the parent import wizard to show a folder
 * browser and stores the choice as a project-relative path. Validation errors raised by its XAML
 * bindings are forwarded to the page view model.
 */
using System.Windows;
using System.Windows.Controls;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using TELTATRO.WpfKit.Extensions;

namespace TELTATRO.CatapultImportWpfKit
{
    public partial class ImportToFolder : UserControl, IResponder, IResponderController
    {
        public ImportToFolder()
        {
            InitializeComponent();
        }

        private PageViewModel<WizardViewModel> ViewModel
        {
            get
            {
                // Null when DataContext is not a PageViewModel<WizardViewModel>; the callers below
                // use null-conditional access, so they tolerate this.
                return this.DataContext as PageViewModel<WizardViewModel>;
            }
        }

        /// <summary>
        /// The default is null, so ImportFolder stays null until a binding or the browse command
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty ImportFolderProperty = DependencyProperty.Register("ImportFolder", typeof(string), typeof(ImportToFolder), new PropertyMetadata(null));
        public string ImportFolder
        {
            get { return (string)GetValue(ImportFolderProperty); }
            set { SetValue(ImportFolderProperty, value); }
        }

        public IResponder GetFirstResponder()
        {
            return this;
        }

        public IResponder GetNextResponder()
        {
            // Commands this control does not handle go to whatever responder CommandRouter finds
            // next.
            return CommandRouter.FindNextResponder(this);
        }

        public bool OnCommand(CommandContext cc)
        {
            if (cc.Command is SelectExistingProjectImportFolderCommand)
            {
                return OnSelectExistingProjectImportFolderCommand(cc);
            }

            // Returning false lets routing continue to the next responder.
            return false;
        }

        public bool OnSelectExistingProjectImportFolderCommand(CommandContext cc)
        {
            // The update pass only marks the command enabled and returns; no browser is shown.
            if (cc.InUpdate)
            {
                cc.Enabled = true;
                return true;
            }

            // If the parent wizard is not an ImportWizardViewModel, importer is null and nothing
            // happens, yet the command still counts as handled.
            var importer = (ViewModel?.ParentWizard as ImportWizardViewModel)?.Importer;
            if (importer != null)
            {
                // The current ImportFolder value is passed along with the project content root.
                var selectedFolderURL = importer.RunBrowseContentFolderCommand(this.GetWin32Window(), importer.CurrentProjectContentRootFolder, ImportFolder);
                ImportFolder = importer.ToRelativeProjectContentFolder(selectedFolderURL);
            }

            return true;
        }

        public void Save_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            ViewModel?.OnValidationChanged(sender, e);
        }

        #region IResponder and IresponderController stubs
        public void UpdateUI()
        {
        }
        #endregion
    }
}
