/*
 * The base view model for an importer holds the import file, the property bag handed to the import
 * controller, project naming and folder choices, and the selected output target. It remembers
 * recent project names, project folders and import folders in a registry section per concrete
 * type. The constructor sets the flags, lets the subclass create the controller wrapper, opens the
 * registry and then loads defaults, and InitializeDefaultValues relies on the first two.
 * DoImportAsync writes the project and primary target into the bag and passes it to the wrapper,
 * while Save moves the used values to the front of the recent lists. Source scans run one at a
 * time, with requests that arrive mid-scan coalesced into one rerun.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    using TELTATRO.AppKit;
    using TELTATRO.CatapultProjectKit;
    using TELTATRO.CommonInterfacesKit;
    using TELTATRO.CoreKit;
    using TELTATRO.FileBrowserKit;
    using TELTATRO.ReplicatedFileSystemKit;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows.Data;
    using System.Windows.Forms;
    using Application = TELTATRO.AppKit.Application;

    public abstract class ImporterViewModel : ViewModelBase
    {
        private bool _isNewProject = true;
        private bool _importAsNewProject = true;
        private string _projectName;
        private string _projectFolder;
        private bool _isScanning;
        /// <summary>
        /// Set when a scan is requested while one is running, so the running scan performs one more
        /// pass when it ends.
        /// </summary>
        private bool _scanRequested;
        private ObservableCollection<StyleGroup> _styleGroups = new ObservableCollection<StyleGroup>();
        private MappedStyle _activeStyle;

        public Registry Registry { get; set; }
        /// <summary>
        /// The concrete type's full name is the registry subkey, so each importer subclass keeps
        /// its own recent lists.
        /// </summary>
        public string RegistryKey => GetType().FullName;

        public virtual DocumentType DocumentType => DocumentType.None;

        public IImportFile ImportFile { get; private set; }
        public PropertyBag PropertyBag { get; private set; }

        public bool OpenedFromEditor { get; set; }

        public bool IsInNewProjectWizard { get; set; }

        /// <summary>
        /// The new-project section is hidden both when opened from the editor and inside the
        /// new-project wizard.
        /// </summary>
        public bool ShowNewProjectSection => !OpenedFromEditor && !IsInNewProjectWizard;

        /// <summary>
        /// Import options for an existing project show only outside the editor and when not
        /// creating a new project.
        /// </summary>
        public bool ShowProjectImportOptions => !OpenedFromEditor && !IsNewProject;

        public bool IsNewProject
        {
            get => _isNewProject;

            set => SetProperty(ref _isNewProject, value, nameof(IsNewProject));
        }

        public bool ImportAsNewProject
        {
            get => _importAsNewProject;

            set => SetProperty(ref _importAsNewProject, value, nameof(ImportAsNewProject));
        }

        public ImporterControllerWrapper ImporterControllerWrapper { get; protected set; }
        /// <summary>
        /// Null when the primary editor's current project is not an IFlareProject.
        /// </summary>
        public IFlareProject CurrentProject => Application.Shared.PrimaryEditor.GetCurrentProject() as IFlareProject;
        public string CurrentProjectContentRootFolder => CurrentProject?.ContentFolder?.ToFileSystemPath();

        public string ProjectName
        {
            get => _projectName;

            set => SetProperty(ref _projectName, value, nameof(ProjectName));
        }

        public string ProjectFolder
        {
            get => _projectFolder;

            set => SetProperty(ref _projectFolder, value, nameof(ProjectFolder));
        }

        public ExecContext ExecContext { get; set; } = new ExecContext();

        public ListCollectionView OutputTypes { get; private set; }

        public StringList ProjectNames { get; private set; } = new StringList();

        public StringList ProjectFolders { get; private set; } = new StringList();

        public StringList ImportFolders { get; private set; } = new StringList();

        public StringList Stylesheets { get; private set; } = new StringList();

        public string ProjectFile { get; private set; }

        public string FileTypeHeader { get; set; }
        public virtual string FileFilter { get; set; }

        public bool IsScanning
        {
            get => _isScanning;

            set => SetProperty(ref _isScanning, value, nameof(IsScanning));
        }

        public ObservableCollection<StyleGroup> StyleGroups => _styleGroups;

        public MappedStyle ActiveStyle
        {
            get => _activeStyle;

            set => SetProperty(ref _activeStyle, value, nameof(ActiveStyle));
        }

        public ImporterViewModel(IImportFile importFile, PropertyBag propertyBag, bool openedFromEditor, bool isNewProject = true, bool isInNewProjectWizard = false)
        {
            ImportFile = importFile;
            PropertyBag = propertyBag;
            OpenedFromEditor = openedFromEditor;
            IsNewProject = isNewProject;
            ImportAsNewProject = isNewProject;
            IsInNewProjectWizard = isInNewProjectWizard;

            // The wrapper must be created before InitializeDefaultValues, which reads
            // ImporterControllerWrapper.PropertyBag.
            CreateImporterControllerWrapper(isNewProject);

            // The registry must exist before defaults are read from it.
            InitializeRegistry();
            InitializeDefaultValues();

            // Null unless the import file is a ViewModelBase; StartEditFilesOperation needs it
            // set.
            OperationManager = (importFile as ViewModelBase)?.OperationManager;
        }
        #region Abstract & Virtual & Required

        protected abstract void CreateImporterControllerWrapper(bool importAsNewProject = true);

        public virtual Task InitAsync() => Task.CompletedTask;

        protected virtual void InitializeDefaultValues()
        {
            // Project names are copied without any filtering, up to the default limit of 10.
            AddValidUniqueRegistryValues(ProjectNames, GetControl(nameof(ProjectNames)));
            // Only remembered project folders that still exist on disk are kept.
            AddValidUniqueRegistryValues(ProjectFolders, GetControl(nameof(ProjectFolders)), isFolder: true);
            var folder = ImporterControllerWrapper.PropertyBag?.GetString("attribute_Folder");
            // Without attribute_Folder in the wrapper's bag, the fallback is the My Projects
            // folder under the user's documents.
            folder = string.IsNullOrEmpty(folder) ? new Url(Url.UserDocumentsPath, WizardStrings.MyProjects).ToFileSystemPath() : folder;
            // The most recent remembered folder wins over that fallback.
            ProjectFolder = ProjectFolders?.Count > 0 ? ProjectFolders[0] : folder;

            // The name starts as the most recent remembered name, or the localized default when
            // none is remembered.
            var name = ProjectNames.Count > 0 ? ProjectNames[0] : S.Get(12, "NewProject");
            var projectUrl = new Url(ProjectFolder, name);
            var names = new StringList(ProjectNames);
            // While a folder or file with the candidate name already exists in ProjectFolder, a
            // new name is generated against every name tried so far, and the new candidate is
            // checked again.
            while (projectUrl.DoesExist())
            {
                names.AddUnique(name);
                name = StringHelpers.GenerateUniqueName(name, names);
                projectUrl = new Url(ProjectFolder, name);
            }
            ProjectName = name;

            // HTML5 is the preselected output; the list is grouped by output category for display.
            var defaultType = new ImportOutputType(OutputCategoryType.Online, "HTML5", "resources:Images/Targets/WebHelp2.png");
            var outputTypes = new List<ImportOutputType>()
            {
                defaultType,
                new ImportOutputType(OutputCategoryType.Print, "PDF", "resources:Images/Targets/PDF.png"),
                new ImportOutputType(OutputCategoryType.Print, "MsWord", "resources:Images/Targets/MsWord.png"),
                new ImportOutputType(OutputCategoryType.Print, "MsPowerPoint", "resources:Images/Targets/MsPowerPoint.png"),
                new ImportOutputType(OutputCategoryType.Other, "CleanXHTML", "resources:Images/Targets/CleanXHTML.png"),
                new ImportOutputType(OutputCategoryType.Other, "EclipseHelp", "resources:Images/Targets/EclipseHelp.png"),
                new ImportOutputType(OutputCategoryType.Other, "EPUB", "resources:Images/Targets/EPUB.png"),
                new ImportOutputType(OutputCategoryType.Legacy, "HtmlHelp", "resources:Images/Targets/HtmlHelp.png")
            };
            OutputTypes = new ListCollectionView(outputTypes);
            OutputTypes.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ImportOutputType.Type)));
            OutputTypes.MoveCurrentTo(defaultType);

            ImportFolders = new StringList();
            // Import folders are set up only while a project is open.
            if (CurrentProject is not null)
            {
                // A blank ImportFolder becomes an empty string.
                var lastImportFolder = !ImportFile.ImportFolder.IsNullOrWhiteSpace() ? ImportFile.ImportFolder : "";
                if (!OpenedFromEditor)
                {
                    ImportFile.ImportFolder = lastImportFolder;
                }

                // Remembered import folders are kept only if they exist and lie under the last
                // import folder, with at most 10 entries.
                AddValidUniqueRegistryValues(ImportFolders, GetControl(nameof(ImportFolders)), isFolder: true, new Url(lastImportFolder), 10);
                // Outside the editor, the most recent kept folder replaces the one taken from the
                // import file.
                if (!OpenedFromEditor && ImportFolders.Count > 0)
                {
                    ImportFile.ImportFolder = ImportFolders[0];
                }
                // The last import folder is appended if not already present, so it stays
                // selectable.
                ImportFolders.AddUnique(lastImportFolder);
            }
        }

        public virtual async Task<bool> DoImportAsync()
        {
            // With no files selected, nothing is written to the property bag and the import
            // reports failure.
            if (ImportFile.Files.Count == 0)
            {
                return false;
            }

            // The primary target key comes from the selected output type's Output value and the
            // target file extension.
            var targetFileKey = $"/Project/Targets/{(OutputTypes.CurrentItem as ImportOutputType)?.Output}.{CatapultTargetFile.Extension}";
            if (PropertyBag is null)
            {
                PropertyBag = new PropertyBag();
            }

            // A new project takes its name and folder from the wizard; otherwise the open
            // project's name and base URL are passed, so CurrentProject must be non-null in that
            // case.
            if (ImportAsNewProject)
            {
                PropertyBag["attribute_Name"] = ProjectName;
                PropertyBag["attribute_Folder"] = ProjectFolder;
            }
            else
            {
                PropertyBag["ExistingProjectName"] = CurrentProject.SourceUrl.NameWithoutExtension;
                PropertyBag["ExistingProjectFolder"] = CurrentProject.BaseUrl;
            }
            PropertyBag["attribute_PrimaryTarget"] = targetFileKey;

            return await ImporterControllerWrapper.DoImportAsync(ImportAsNewProject);
        }

        #region Start Edit

        /// <summary>
        /// Each edit operation started here triggers a rescan after it is applied, so the analysis
        /// follows file changes.
        /// </summary>
        public Operation StartEditFilesOperation(string name)
        {
            var operation = OperationManager.StartOperation(name);
            operation.AfterDo += async (_, e) => { await ScanSourceFilesAsync(); };
            return operation;
        }
        #endregion

        public virtual void ScanSourceFiles() { }

        public virtual async Task ScanSourceFilesAsync()
        {
            // A call made during a scan only flags a request; the running call picks it up.
            if (IsScanning)
            {
                _scanRequested = true;
                return;
            }

            try
            {
                // Cleared before starting, so only requests made during this pass cause a rerun.
                _scanRequested = false;
                IsScanning = true;
                await ProcessFilesAsync();
            }
            finally
            {
                // Runs even when ProcessFilesAsync throws; in that case the exception propagates
                // and the rerun check below is skipped.
                IsScanning = false;
                ExecContext.Message = null;
                ExecContext.Progress2Value = 0;
            }

            if (_scanRequested)
            {
                // If there was more scan requests while we were scanning, rescan again.
                await ScanSourceFilesAsync();
            }
            else
            {
                // The UI is invalidated only after the final pass, not after every intermediate
                // scan.
                Application.Shared.InvalidateUI();
            }
        }

        protected abstract Task ProcessFilesAsync();

        /// <summary>
        /// Requires an open project, since it is relative to that project's content folder.
        /// </summary>
        public IUrl ToRelativeProjectContentFolder(IUrl url) => url.ToRelative(CurrentProject.ContentFolder);

        public string ToRelativeProjectContentFolder(string path) => ToRelativeProjectContentFolder((IUrl)new Url(path)).ToFileSystemPath();

        public virtual void Save() => SaveToRegistry();

        protected virtual void SaveToRegistry()
        {
            InsertRecentAtStartOfList(ProjectNames, nameof(ProjectNames), ProjectName);
            InsertRecentAtStartOfList(ProjectFolders, nameof(ProjectFolders), ProjectFolder);
            InsertRecentAtStartOfList(ImportFolders, nameof(ImportFolders), ImportFile.ImportFolder);
        }

        /// <summary>
        /// Moves value to the front, removing its earlier copies, then writes the whole list to the
        /// registry; e.g. [B, A, C] with A gives [A, B, C]. A null list or an empty name or value
        /// changes nothing.
        /// </summary>
        protected void InsertRecentAtStartOfList(StringList propertyList, string property, string value)
        {
            if (propertyList == null || string.IsNullOrEmpty(property) || string.IsNullOrEmpty(value))
            {
                return;
            }

            propertyList.RemoveAll(value);
            propertyList.Insert(0, value);
            SetControl(property, propertyList);
        }

        public virtual void CleanUp() => ImporterControllerWrapper?.CleanUp();

        #endregion Abstract & Virtual & Required

        #region Helpers
        /// <summary>
        /// Returns the chosen path on OK; otherwise returns defaultPath, which may be null.
        /// </summary>
        public string RunBrowseFolderCommand(IWin32Window owner, string defaultPath = null)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = S.Get(13, "Select a folder for the project");
                folderBrowserDialog.ShowNewFolderButton = true;
                if (!string.IsNullOrEmpty(defaultPath))
                {
                    folderBrowserDialog.SelectedPath = defaultPath;
                }

                var result = folderBrowserDialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    return folderBrowserDialog.SelectedPath;
                }
            }
            return defaultPath;
        }

        /// <summary>
        /// Like RunBrowseFolderCommand, but browsing is limited to a file system rooted at
        /// rootFolder.
        /// </summary>
        public string RunBrowseContentFolderCommand(IWin32Window owner, string rootFolder, string defaultPath = null)
        {
            using (var folderDialog = new CustomFolderDialog(RfsFileSystem.Create(new Url(rootFolder))))
            {
                folderDialog.Text = S.Get(14, "Select a folder for the project");

                if (!string.IsNullOrEmpty(defaultPath))
                {
                    folderDialog.InitialDirectory = defaultPath;
                }

                folderDialog.StartPosition = FormStartPosition.CenterParent;

                var result = folderDialog.Run(owner);

                if (result == DialogResult.OK)
                {
                    return folderDialog.SelectedFolder.ToFileSystemPath();
                }
            }
            return defaultPath;
        }

        #endregion Helpers

        #region Registry Setup

        private void InitializeRegistry() => Registry = new Registry(Registry.Shared, "DialogSettings/" + RegistryKey);

        /// <summary>
        /// Copies registry values into property, skipping duplicates. For folders, only existing
        /// directories are kept, and when rootFolder is given, only those under it. Copying stops
        /// once property holds exactly menuLimit entries.
        /// </summary>
        private void AddValidUniqueRegistryValues(StringList property, StringList registryValues, bool isFolder = false, Url rootFolder = null, int menuLimit = 10)
        {
            if (property == null || registryValues == null)
            {
                return;
            }

            foreach (var item in registryValues)
            {
                if (property.Count == menuLimit)
                {
                    return;
                }

                if (isFolder)
                {
                    if (!Directory.Exists(item))
                    {
                        continue;
                    }

                    if (rootFolder is not null)
                    {
                        var folder = new Url(item);
                        if (!rootFolder.IsPrefixOf(folder))
                        {
                            continue;
                        }
                    }
                }

                property.AddUnique(item);
            }
        }

        protected void SetControl(string name, StringList valueList) => Registry.SetList(name, valueList);

        /// <summary>
        /// Reads the string list from a subkey named after the property; the temporary registry is
        /// disposed after reading.
        /// </summary>
        protected StringList GetControl(string name)
        {
            using (var temp = new Registry(Registry, name))
            {
                return temp.GetStringList();
            }
        }
        #endregion Registry Setup
    }
}
