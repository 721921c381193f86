/*
 * Code-behind for the optional advanced-settings page of the Confluence import wizard. It finds
 * its view model and importer through the DataContext and joins command routing as a responder. It
 * handles one command, which picks an existing import folder. In the update pass that command is
 * enabled only when an importer exists and the import goes into an existing project. When run, it
 * shows a folder browser, turns the choice into a project-relative content folder and stores that
 * as the import document's resource folder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit.Extensions;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public partial class AdvancedImportSettingsPage : UserControl, IResponder
    {
        /// <summary>
        /// Null when the DataContext is not this view-model type, and in that case Importer is null
        /// as well.
        /// </summary>
        private AdvancedImportSettingsPageViewModel ViewModel => this.DataContext as AdvancedImportSettingsPageViewModel;
        private ConfluenceImporterViewModel Importer => this.ViewModel?.Importer;

        public AdvancedImportSettingsPage()
        {
            this.InitializeComponent();
        }

        public AdvancedImportSettingsPage(AdvancedImportSettingsPageViewModel viewModel)
        {
            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        public IResponder GetNextResponder() => CommandRouter.FindNextResponder(this);

        public IResponder GetFirstResponder() => this;
        
        public void UpdateUI(){ }

        public bool OnCommand(CommandContext cc)
        {
            return cc.Command switch
            {
                SelectExistingProjectImportFolderCommand _ => OnSelectExistingProjectImportFolderCommand(cc),
                _ => false
            };
        }

        /// <summary>
        /// Passes WPF validation errors on to the view model; does nothing while no view model is
        /// set.
        /// </summary>
        private void Save_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            this.ViewModel?.OnValidationChanged(sender, e);
        }

        public bool OnSelectExistingProjectImportFolderCommand(CommandContext cc)
        {
            // The router calls this handler twice, once with InUpdate set to decide enablement and
            // once to execute, so the two branches must stay separate.
            if (cc.InUpdate)
            {
                cc.Enabled = this.Importer != null && !this.Importer.ImportAsNewProject;
                return true;
            }

            if (this.Importer != null)
            {
                // Opens the browser at the current project content root with the document's import
                // folder as a starting point, parses the result as a URL, makes it relative to the
                // project content folder and stores it back as a file-system path.
                this.Importer.ImportDocument.ResourceFolder = this.Importer.ToRelativeProjectContentFolder(new Url(this.Importer.RunBrowseContentFolderCommand(this.GetWin32Window(), this.Importer.CurrentProjectContentRootFolder, this.Importer.ImportDocument.ImportFolder), UrlParseOptions.PreserveFragment, UriKind.RelativeOrAbsolute)).ToFileSystemPath();
            }

            return true;
        }
    }
}
