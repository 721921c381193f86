/*
 * View model that links a Confluence import document to a live Confluence client and a page
 * selector. TryLoadSpacesAsync rebuilds the client, fills Spaces and chooses a selected space.
 * Setting SelectedSpace on the document raises PropertyChanged, which loads that space's pages
 * into ContentSelector. Page selection is kept in step in both directions: selector IDs become
 * page URLs in ImportDocument.Files, and changes to Files are mapped back to IDs. The InOperation
 * flag stops the first direction from feeding back into the second. The client is created on first
 * use, shared by all of these paths and reset by DisposeClient.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultConfluenceImportKit.Models;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class ConfluenceImporterViewModel : ImporterViewModel
    {
        public override DocumentType DocumentType => DocumentType.Confluence;

        /// <summary>
        /// Null when ImportFile is another type. The constructor subscribes to this document's
        /// events, so construction requires a CatapultImportConfluenceFile.
        /// </summary>
        public CatapultImportConfluenceFile ImportDocument => this.ImportFile as CatapultImportConfluenceFile;

        /// <summary>
        /// Null until GetClientAsync connects, and set back to null by DisposeClient.
        /// </summary>
        public ConfluenceClient Client { get; set; } = null;

        private bool _hasConnection = false;
        public bool HasConnection
        {
            get { return _hasConnection; }
            set { SetProperty(ref _hasConnection, value); }
        }

        /// <summary>
        /// Cleared while TryLoadSpacesAsync talks to the server; the general page's submit command
        /// is enabled only while this is true.
        /// </summary>
        private bool _submitButtonEnabled = true;

        public bool SubmitButtonEnabled
        {
            get { return _submitButtonEnabled; }
            set { SetProperty(ref _submitButtonEnabled, value); }
        }

        private bool _selectedSpaceEnabled = true;

        public bool SelectedSpaceEnabled
        {
            get { return _selectedSpaceEnabled; }
            set { SetProperty(ref _selectedSpaceEnabled, value); }
        }

        public ConfluenceImportWizardViewModel Wizard { get; set; }

        public ObservableCollection<DialogItem> Spaces { get; set; }= new ObservableCollection<DialogItem>();

        public ContentSelectorViewModel ContentSelector { get; private set; } = new ContentSelectorViewModel();

        public ConfluenceImporterViewModel(
            ConfluenceImportWizardViewModel wizard,
            IImportFile importFile, 
            PropertyBag propertyBag, 
            bool openedFromEditor, 
            bool isNewProject = true, 
            bool isInNewProjectWizard = false) : base (importFile, propertyBag, openedFromEditor, isNewProject, isInNewProjectWizard )
        {
            Wizard = wizard;
            this.ContentSelector.SelectedContentChanged += this.ContentSelector_SelectedContentChanged;
            this.ImportDocument.Files.CollectionChanged += this.Files_CollectionChanged;
            // The handler is an async lambda, so whoever raises the event does not wait for the
            // space load to finish.
            this.ImportDocument.PropertyChanged += async (sender, e) =>
            {
                await this.ImportDocument_PropertyChanged(sender, e);
            };
        }

        private async Task ImportDocument_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of SelectedSpace reloads the selector; every other document property
            // is ignored here.
            if (e.PropertyName == nameof (ImportDocument.SelectedSpace))
            {
                await LoadSelectedSpaceAsync();
            }
        }

        private void Files_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Skipped while ContentSelector_SelectedContentChanged rewrites Files, so its own
            // clear and add do not overwrite the selector's IDs.
            if (!this.InOperation)
            {
                this.UpdateSelectedFiles();
            }
        }

        private void UpdateSelectedFiles()
        {
            var ids = this.ImportDocument.Files.Select(url => url.ToString());
            // The LINQ projection is deferred, so the client resolves each URL into a page ID when
            // the selector enumerates SelectedIDs, not at the moment of assignment.
            this.ContentSelector.SelectedIDs = ids.Select(page =>
            {
                this.Client.GetSpaceAndPageId(new Url(page, UrlParseOptions.PreserveFragment, UriKind.RelativeOrAbsolute), out var _, out var pageId);
                return pageId;
            });
        }

        protected override void CreateImporterControllerWrapper(bool importAsNewProject = true)
        {
            this.ImporterControllerWrapper = new ConfluenceImporterControllerWrapper(this.PropertyBag, this.ExecContext, this.ImportDocument, importAsNewProject);
        }

        public override void Save()
        {
            this.SaveToRegistry();
        }

        /// <summary>
        /// The client is stored even when the connection failed, and later calls return that same
        /// client without retrying until DisposeClient clears it.
        /// </summary>
        private async Task<ConfluenceClient> GetClientAsync()
        {
            if (this.Client == null)
            {
                this.Client = await ConfluenceClient.TryConnect(this.ImportDocument.Server, this.ImportDocument.Username, this.ImportDocument.Password);
                this.HasConnection = this.Client.HasConnection;
            }

            return this.Client;
        }

        public void DisposeClient()
        {
            this.Client?.Dispose();
            this.Client = null;
        }

        public async Task<bool> TryLoadSpacesAsync()
        {
            // Starts from a clean state: drops the old client, empties the selector with a null
            // space, clears Spaces and disables space selection until the load ends.
            this.DisposeClient();
            await this.ContentSelector.LoadSpace(null, null);
            this.Spaces.Clear();
            this.SelectedSpaceEnabled = false;
            // With no server or no credential nothing is fetched, and the method returns false.
            if (!Url.IsNullOrEmpty(this.ImportDocument.Server) && this.ImportDocument.HasCredential)
            {
                this.SubmitButtonEnabled = false;
                try
                {
                    var client = await this.GetClientAsync();
                    if (!client.HasConnection)
                    {
                        return false;
                    }

                    // A null result also ends in false, after the finally block runs.
                    Array<Space> spaces = await client.TryGetSpacesAsync();
                    if (spaces != null)
                    {
                        string newSpace = null;
                        // ReSharper disable once LoopCanBeConvertedToQuery
                        foreach (var space in spaces.Results)
                        {
                            var item = new DialogItem(space.Key, space.Name);
                            this.Spaces.Add(item);
                            // The current selection is kept only if its key is still among the
                            // returned spaces.
                            if (space.Key == this.ImportDocument.SelectedSpace)
                            {
                                newSpace = item.Value.ToString();
                            }
                        }

                        // Fallback: the first listed space. For example, with keys A and B and a
                        // saved selection C, newSpace becomes A. With no spaces at all, newSpace
                        // stays null.
                        if (newSpace == null && this.Spaces.Count > 0)
                        {
                            newSpace = this.Spaces[0].Value.ToString();
                        }

                        // A changed value fires PropertyChanged, which loads the new space, and
                        // Files is cleared because its pages belong to the old space. An unchanged
                        // value fires nothing, so the space is loaded here and Files is mapped
                        // back into selector IDs.
                        if (this.ImportDocument.SelectedSpace != newSpace)
                        {
                            this.ImportDocument.SelectedSpace = newSpace;
                            this.ImportDocument.Files.Clear();
                        }
                        else
                        {
                            await this.LoadSelectedSpaceAsync();
                            this.UpdateSelectedFiles();
                        }

                        return true;
                    }
                }
                finally
                {
                    // Client is still null only when connecting threw. In that case the list is
                    // emptied; otherwise space selection is re-enabled, even for a client without
                    // a connection.
                    if (this.Client == null)
                    {
                        this.Spaces.Clear();
                    }
                    else
                    {
                        this.SelectedSpaceEnabled = true;
                    }

                    // Runs on every exit path, so the submit button is never left disabled.
                    this.SubmitButtonEnabled = true;
                }
            }

            return false;
        }

        public async Task LoadSelectedSpaceAsync()
        {
            var client = await this.GetClientAsync();
            if (!client.HasConnection)
            {
                return;
            }
            await this.ContentSelector.LoadSpace(client, this.ImportDocument.SelectedSpace);
            // Tells the wizard to re-check CanFinish, since the page set it depends on has
            // changed.
            this.Wizard?.ExecutePropertyChanged(nameof(Wizard.CanFinish));
        }

        private void ContentSelector_SelectedContentChanged(object sender, System.EventArgs e)
        {
            // With no client, page IDs cannot be turned into URLs, so the selection change is
            // ignored.
            if (this.Client == null)
            {
                return;
            }

            // Each selected page ID becomes its page URL inside the currently selected space.
            var ids = this.ContentSelector.SelectedIDs.Select(id => this.Client.GetPageUrl(this.ImportDocument.SelectedSpace, id).ToString());
            var list = new UrlList();
            foreach (var pageUrl in ids)
            {
                list.Add(new Url(pageUrl, UrlParseOptions.PreserveFragment, UriKind.RelativeOrAbsolute));
            }

            try
            {
                // The whole list is built before Files is touched. The clear and add then run with
                // InOperation set, and the finally block resets it even if the add throws.
                this.InOperation = true;
                this.ImportDocument.Files.Clear();
                this.ImportDocument.Files.AddRange(list);
            }
            finally
            {
                this.InOperation = false;
            }

            this.Wizard?.ExecutePropertyChanged(nameof(Wizard.CanFinish));
        }

        public void RemoveSharedCredential(string username)
        {
            this.ImportDocument.RemoveSharedCredential(username);
            // SharedUsernames is computed from the document on every read, so bound views are told
            // to read it again.
            this.OnPropertyChanged(nameof(this.SharedUsernames));
        }

        /// <summary>
        /// Yields new view-model instances on each enumeration, all of them unhighlighted.
        /// </summary>
        public IEnumerable<UsernameViewModel> SharedUsernames
        {
            get
            {
                foreach (var userName in this.ImportDocument.SharedUsernames)
                {
                    yield return new UsernameViewModel { Value = userName, IsHighlighted = false };
                }
            }
        }

        /// <summary>
        /// This property and ImportToSpecificResourcesFolder act as a radio-button pair. Only a
        /// true assignment changes anything, and every location value other than SpecifiedFolder
        /// counts as the project resources folder.
        /// </summary>
        public bool ImportToProjectResourcesFolder
        {
            get => this.ImportDocument.ImportResourcesLocation != ImportResourcesLocation.SpecifiedFolder.ToString();
            set
            {
                if (value)
                {
                    this.ImportDocument.ImportResourcesLocation = ImportResourcesLocation.ProjectResourcesLocation.ToString();
                }
            }
        }

        public bool ImportToSpecificResourcesFolder
        {
            get => this.ImportDocument.ImportResourcesLocation == ImportResourcesLocation.SpecifiedFolder.ToString();
            set
            {
                if (value)
                {
                    this.ImportDocument.ImportResourcesLocation = ImportResourcesLocation.SpecifiedFolder.ToString();
                }
            }
        }

        private bool InOperation { get; set; } = false;

        public bool SpacesLoaded { get; set; } = false;

        public override Task<bool> DoImportAsync()
        {
            // Stores the display text of the selected space, or the raw key when that key is not
            // in Spaces.
            this.PropertyBag["SelectedSpace"] = this.Spaces.FirstOrDefault(item => item.Value.ToString() == this.ImportDocument.SelectedSpace)?.Text ?? this.ImportDocument.SelectedSpace;
            return base.DoImportAsync();
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Switching to a new project moves a specific-folder choice back to the project
            // resources folder.
            if (propertyName == nameof(this.ImportAsNewProject) && this.ImportAsNewProject && this.ImportToSpecificResourcesFolder)
            {
                this.ImportToProjectResourcesFolder = true;
            }
        }

        protected override Task ProcessFilesAsync()
        {
            // Throws on every call.
            throw new System.NotSupportedException();
        }
    }
}
