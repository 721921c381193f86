/*
 * Base class that drives a project import: it creates or opens the Catapult project that receives
 * the import, configures an importer controller supplied by a derived class, and runs it. For a
 * new project it can then bind the result to source control and open it in the editor. Settings
 * come from the PropertyBag under fixed keys such as attribute_Name, attribute_Folder and
 * ExistingProjectName. DoImportAsync calls WriteImportDocument and then ImportAsync, which uses
 * CreateProject for a new project, or SetImporterSettings and OpenProject for an existing one.
 * WorkingProject is the shared state these methods replace, and a null value signals failure.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CommonInterfacesKit.SourceControl;
using TELTATRO.CoreKit;
using System;
using System.Text;
using System.Threading.Tasks;
using TELTATRO.ControlsKit;
using TELTATRO.WindowsApiCodePackKit;
using Application = TELTATRO.AppKit.Application;

namespace TELTATRO.CatapultImportWpfKit
{
    public abstract class ImporterControllerWrapper
    {
        #region Props

        public PropertyBag PropertyBag { get; private set; }
        public ExecContext ExecContext { get; private set; }
        public IImporterController ImporterController { get; private set; }
        /// <summary>
        /// Evaluated on every access from the primary editor's current project; it is null when
        /// there is no such project or when that project is not a CatapultProject, because of the
        /// as cast.
        /// </summary>
        private CatapultProject CurrentProject => Application.Shared.PrimaryEditor.GetCurrentProject() as CatapultProject;
        /// <summary>
        /// Starts as an empty, unloaded project; CreateProject, OpenProject or SetImporterSettings
        /// replace it, and CreateProject and OpenProject set it to null on failure, which callers
        /// check before going on.
        /// </summary>
        protected CatapultProject WorkingProject { get; set; } = new CatapultProject();
        public CatapultImportFile ImportFile { get; set; }
        public IUrlList SourceFiles { get; set; }
        /// <summary>
        /// Scratch root supplied by the derived class; CreateProject builds new projects under
        /// TempFolder\Project and GenerateUniqueSavePath returns paths inside it.
        /// </summary>
        public abstract Url TempFolder { get; set; }

        #endregion

        #region Protected

        /// <summary>
        /// Set by ImportAsync once the importer has run, and read by DoImportAsync to reload, bind
        /// and open a newly created project.
        /// </summary>
        private IUrl NewProjectFileUrl { get; set; }

        #endregion

        #region Constructors

        public ImporterControllerWrapper(PropertyBag propertyBag, ExecContext execContext, CatapultImportFile importfile, bool newProject = false)
        {
            var noProject = newProject || CurrentProject == null;

            PropertyBag = propertyBag;
            ExecContext = execContext;
            ImportFile = importfile;
            // The controller created here is kept in ImporterController; ImportAsync creates a
            // separate one for each import through the same factory method.
            ImporterController = this.CreateImporterController(execContext);
        }

        #endregion

        /// <summary>
        /// Creates the importer controller used in the import process
        /// </summary>
        protected abstract IImporterController CreateImporterController(ExecContext execContext);

        #region Public Helpers

        /// <summary>
        /// Points the importer controller at its folders and at WorkingProject, returning false
        /// when no project could be opened. For a new project targetName and targetFolder are
        /// ignored; the real target is attribute_Folder with attribute_Name appended as a folder,
        /// e.g. C:\Docs and Guide give C:\Docs\Guide.
        /// </summary>
        protected virtual bool SetImporterSettings(IImporterController importerController, PropertyBag propertyBag, string targetName, string targetFolder, bool isNewProject)
        {
            if (isNewProject)
            {
                //new project
                var projectName = propertyBag.GetString("attribute_Name");
                var projectFolder = new Url(propertyBag.GetString("attribute_Folder"), UrlParseOptions.None, UriKind.RelativeOrAbsolute);
                projectFolder.AppendFolder(projectName);

                importerController.TempFolder = TempFolder; // temp folder for build
                // This is the base folder of the project CreateProject just loaded under
                // TempFolder, so CreateProject must run before this branch.
                importerController.TempTargetFolder = WorkingProject.BaseUrl;
                importerController.RealTargetFolder = projectFolder; // real target project folder name
                importerController.SourceFiles = SourceFiles;
            }
            else
            {
                if (CurrentProject != null)
                {
                    var currentProjectName = CurrentProject.SourceUrl.NameWithoutExtension;
                    var currentProjectFolder = CurrentProject.BaseUrl.ToFileSystemPath();
                    // Both values use case-sensitive ordinal string equality, so a name or folder
                    // that differs only in letter case counts as a different project and is opened
                    // again from disk.
                    if (targetName == currentProjectName && targetFolder == currentProjectFolder)
                    {
                        WorkingProject = CurrentProject;
                    }
                    else
                    {
                        // Opening the named project replaces WorkingProject, or sets it to null
                        // when loading fails, which the check below catches.
                        OpenProject(targetName, targetFolder);
                    }
                }
                else
                {
                    OpenProject(targetName, targetFolder);
                }

                if (WorkingProject == null)
                {
                    return false;
                }

                // For an existing project the import is built in a freshly generated temporary
                // directory under the project's own temp folder and targets the project's base
                // folder; DeleteOld is set only in this branch.
                importerController.DeleteOld = true;
                importerController.TempTargetFolder = Url.GenerateTemporaryDirectory(WorkingProject.TempFolder, "Project");
                importerController.RealTargetFolder = WorkingProject.BaseUrl;
            }

            importerController.Project = WorkingProject;
            return true;
        }

        /// <summary>
        /// Both overloads of the base version do nothing and report success, so a null SourceFiles
        /// stays null and ImportAsync returns false unless a derived class fills SourceFiles here
        /// or beforehand.
        /// </summary>
        public virtual bool ScanSourceFiles()
        {
            return true;
        }

        public virtual bool ScanSourceFiles(IUrlList files)
        {
            return true;
        }

        /// <summary>
        /// With newProject true the existing-project name and folder stay null, which ImportAsync
        /// reads as a request to build a new project; if both PropertyBag values come back null for
        /// an existing project, the same new-project path is taken.
        /// </summary>
        public async Task<bool> DoImportAsync(bool newProject)
        {
            string existingProjectName = null;
            string existingProjectFolder = null;
            var bind = PropertyBag.GetString("BindToSourceControl");
            if (!newProject)
            {
                existingProjectName = PropertyBag.GetString("ExistingProjectName");
                existingProjectFolder = PropertyBag.GetString("ExistingProjectFolder");
            }

            // write new import document
            WriteImportDocument(existingProjectFolder);

            // import
            var res = await this.ImportAsync(existingProjectName, existingProjectFolder);
            // A failed import stops here, so a new project is neither reloaded, bound nor opened.
            if (!res)
                return false;

            // bind new project to source control before selecting it
            if (newProject)
            {
                // Reloads WorkingProject from the project file the importer controller reported,
                // so the binding below works on that file's contents.
                WorkingProject.Load(NewProjectFileUrl);
                // Only a case-insensitive match to "true" binds; a null or any other value of
                // BindToSourceControl leaves the project unbound.
                if (string.Compare(bind, "true", true) == 0)
                {
                    BindToSourceControl();
                }

                // select new project
                ((Editor)Application.Shared.PrimaryMdiEditor).Open(NewProjectFileUrl);
            }

            return true;
        }

        /// <summary>
        /// Hook for derived classes, called before the import with the existing project's folder,
        /// or with null for a new project; the base version writes nothing.
        /// </summary>
        protected virtual void WriteImportDocument(string targetFolder)
        {
        }

        /// <summary>
        /// On a failed provider load or login it logs, disposes any provider and leaves the project
        /// unchanged; otherwise it records the settings on WorkingProject, saves it, and adds the
        /// project folder to source control.
        /// </summary>
        public void BindToSourceControl()
        {
            var sourceControlDatabase = this.PropertyBag.GetString("attribute_SourceControlDatabase");
            var sourceControlDatabaseRoot = this.PropertyBag.GetString("attribute_SourceControlDatabaseRoot");
            var sourceControlProviderType = this.PropertyBag.GetString("attribute_SourceControlProviderType");
            var checkOutNow = PropertyBag.GetBoolean("attribute_CheckOutNow", false);
            var execContext = this.ExecContext;

            execContext.SetProgress(0, 7);
            execContext.LogStandard("Binding project to Source Control...");

            var sourceControlProviderDir = new Url(sourceControlDatabaseRoot, UrlParseOptions.None,
                UriKind.RelativeOrAbsolute);

            // One new GUID serves both as the provider key and, on success, as the project's
            // ProjectGuid, so the two match.
            var guid = Guid.NewGuid().ToString();

            var provider = Application.Shared.TryLoadSourceControlProvider(guid, new Url(sourceControlDatabase,
                    UrlParseOptions.None, UriKind.RelativeOrAbsolute),
                sourceControlProviderDir, this.WorkingProject.BaseUrl, sourceControlProviderType,
                Application.Shared.PrimaryEditor);

            // The null-conditional Dispose also covers a provider that loaded but whose login
            // returned false.
            if (provider == null || !provider.LoginWithUI())
            {
                execContext.LogException("Failed to connect to source control.");
                provider?.Dispose();
            }
            else
            {
                provider.LocalCacheFolder = WorkingProject.SourceControlLocalCacheFolder;

                // Git providers get neither the database root nor the database stored on the
                // project; the settings after these checks are written for every provider type.
                if (!provider.IsGit)
                {
                    WorkingProject.SourceControlDatabaseRoot = sourceControlDatabaseRoot;
                }

                if (!provider.IsGit)
                {
                    WorkingProject.SourceControlDatabase = sourceControlDatabase;
                }

                WorkingProject.SourceControlBound = true;
                WorkingProject.SourceControlProviders.Add(provider);
                WorkingProject.SourceControlProviderType = sourceControlProviderType;
                WorkingProject.ProjectGuid = guid;
                // Saving happens before AddFolderWithUI, so the project file on disk already holds
                // the binding when the folder is added.
                WorkingProject.Save();

                // The output, users, local cache and file sync cache folders are passed as
                // exclusions, so their contents are not added with the project folder.
                var excluded = new UrlList();
                excluded.Add(WorkingProject.OutputFolder.ToFolder().ToUrl());
                excluded.Add(WorkingProject.UsersFolder.ToUrl());
                excluded.Add(WorkingProject.SourceControlLocalCacheFolder.ToUrl());
                excluded.Add(WorkingProject.FileSyncCacheFolder.ToUrl());

                // attribute_CheckOutNow defaults to false, giving Donot unless the option is set.
                provider.KeepCheckedOutAction = checkOutNow ? KeepCheckedOutActionType.Checkout : KeepCheckedOutActionType.Donot;

                provider.AddFolderWithUI(WorkingProject.BaseUrl, excluded);
                provider.LocalCacheScanCompleted();
            }

            // Progress advances by one whether or not binding succeeded.
            execContext.IncProgress(1);
        }

        /// <summary>
        /// Both arguments null marks a new project, which CreateProject builds first; otherwise
        /// SetImporterSettings opens or reuses the named project. It returns false before any
        /// import runs when no project, no source files or no valid settings are available.
        /// </summary>
        public virtual async Task<bool> ImportAsync(string targetName, string targetFolder)
        {
            var isNewProject = targetName == null && targetFolder == null;
            if (isNewProject)
            {
                CreateProject();

                if (WorkingProject == null)
                {
                    return false;
                }
            }

            // scan source files
            if (SourceFiles == null)
            {
                ScanSourceFiles();

                if (SourceFiles == null)
                {
                    return false;
                }
            }

            // A fresh controller is configured and run for each call, separate from the
            // ImporterController property, so settings from one import do not carry into the next.
            var importerController = CreateImporterController(ExecContext);
            if (!SetImporterSettings(importerController, PropertyBag, targetName, targetFolder, isNewProject))
            {
                return false;
            }

            // Disable events
            Editor caller = Application.Shared.PrimaryEditor;
            // This is a counter, so nested imports stack. The increment must be matched by the
            // decrement below, which runs even if ImportAsync throws.
            if (caller != null)
                caller.DisableFileSystemEvents++;

            // execute finally section of wizard task
            bool result;
            try
            {
                result = await importerController.ImportAsync();
            }
            finally
            {
                if (caller != null)
                    caller.DisableFileSystemEvents--;
            }

            // Set after the import whether it succeeded or not, but never reached when the import
            // throws. A new project takes the file URL the controller reports; an existing one
            // keeps its own project file.
            this.NewProjectFileUrl = isNewProject ? importerController.NewProjectFileUrl : WorkingProject.SourceUrl;

            return result;
        }       

        /// <summary>
        /// Builds the new project in TempFolder\Project\&lt;name&gt; from the empty template. It
        /// copies the project file, the topics (without .scc/.css/.htm) and the project data
        /// (without .scc/.fltoc), keeps only the selected target, sets the language and the user's
        /// primary target, and adjusts skins and stylesheets. On any exception it logs the error
        /// and sets WorkingProject to null.
        /// </summary>
        protected void CreateProject()
        {
            var name = this.PropertyBag.GetString("attribute_Name");
            this.PropertyBag.GetString("attribute_Folder");
            var target = this.PropertyBag.GetString("attribute_PrimaryTarget");
            var language = this.PropertyBag.GetString("attribute_Language");
            var execContext = this.ExecContext;

            execContext.SetProgress(0, 6);

            var source = default(string); // use default project as starting point...
            if (source == null)
            {
                // The empty project template from the application's language templates is the
                // starting point; its folder supplies the topics and project data copied below.
                source = new Url($"applanguage:Templates\\Projects\\Empty.{CatapultProject.Extension}\\Empty.{CatapultProject.Extension}").ToString();
            }

            var destFile = default(Url);

            try
            {
                var fileSystem = FileSystem.Shared;
                // Example: attribute_Name Guide yields the folder TempFolder\Project\Guide and the
                // project file Guide.<extension> inside it.
                var destFolderUrl = this.TempFolder.AddFolder("Project").ToUrl();
                var sourceFileUrl = new Url(source);
                var sourceFolderURl = sourceFileUrl.ToFolder();
                var destFolder = new Url(destFolderUrl);
                // Create new/empty project in folder...
                destFolder.AppendFolder(name);

                destFile = new Url(destFolder);
                destFile.AppendFile(name + "." + CatapultProject.Extension);

                execContext.LogStandard("Creating project folder...");
                fileSystem.CreateDirectory(destFolder);
                execContext.IncProgress(1);

                // A project file already at the destination is kept rather than overwritten from
                // the template; either way its read-only flag is cleared.
                execContext.LogStandard("Creating project file...");
                // Add project file directly(from sources)...            
                if (!destFile.DoesFileExist())
                {
                    // Copy full not filtered without the extra *.scc blah...
                    fileSystem.CopyFile(sourceFileUrl, destFile);
                }

                // adjust readonly property(ViewPoints might have it)...
                fileSystem.SetReadOnly(destFile, false);
                execContext.IncProgress(1);

                execContext.LogStandard("Copying content...");

                // Add topics only...
                var sourceTopicFolderUrl = sourceFolderURl.AddFolder(CatapultTopicFile.TypeFolder);
                var destTopicFolderUrl = destFolder.AddFolder(CatapultTopicFile.TypeFolder);
                // Copies the template's topic folder recursively, skipping files that match any of
                // the semicolon-separated patterns for .scc, .css and .htm.
                fileSystem.CopyContents(FileCopy.Copy, sourceTopicFolderUrl, destTopicFolderUrl, "*", "*.scc;*.css;*.htm", FileTreeOperation.Recursive, FolderCopy.All, ReadOnlyAction.Nothing, PostCopyAction.ClearAttributes, null);

                execContext.IncProgress(1);

                // When no target was chosen, GetDefaultTarget supplies the template's first HTML5
                // target, or an empty string when there is none.
                execContext.LogStandard("Copying project info...");

                // Create project data...
                if (target == null)
                {
                    // Pick first out of template...(no selection available)...
                    target = GetDefaultTarget();
                }

                // Target
                var targetFileUrl = new Url(target); // Target Url.                                

                var sourceDataFolderUrl = sourceFolderURl.AddFolder(CatapultProject.ProjectDataFolderName);
                // Project data is copied without .scc and .fltoc files; target files are not
                // excluded and are pruned below.
                var destDataFolderUrl = destFolder.AddFolder(CatapultProject.ProjectDataFolderName);

                // Copy donot include plugins and targets...
                fileSystem.CopyContents(FileCopy.Copy, sourceDataFolderUrl, destDataFolderUrl, "*", "*.scc;*.fltoc", FileTreeOperation.Recursive, FolderCopy.All, ReadOnlyAction.Nothing, PostCopyAction.ClearAttributes, null);

                // copy project data from web deploy targets
                var destDataSubFolderUrl = destDataFolderUrl.AddFolder(CatapultTargetFile.TypeFolder);

                // Include selected target out of template...
                if (Url.CodeBaseFolder.IsPrefixOf(targetFileUrl))
                {
                    // A target under the application's code base folder is copied into the
                    // project's target folder, and target is rewritten as a path relative to the
                    // new project folder.
                    var tmpTarget = destDataSubFolderUrl.AddFile(targetFileUrl.Name);

                    fileSystem.CopyFile(targetFileUrl, tmpTarget);
                    // Update target to the filename we used in the template...
                    target = tmpTarget.ToRootFrom(destFolder).ToString();
                }

                // Clear out targets other than the selected distribution model format...in the Project Folder...
                if (Url.CodeBaseFolder.IsPrefixOf(sourceFolderURl))
                {
                    // Set the full path...where it is in the project...
                    targetFileUrl = new Url(destFolder.ToFileSystemPath(), target);

                    // Delete all targets except our chosen default within the project folder...
                    var targets = fileSystem.CollectFiles(destDataSubFolderUrl, "*.*", FileTreeOperation.Files);
                    // targetFileUrl has been rebuilt from the project folder and target; every
                    // other file in the project's target folder is deleted, leaving at most the
                    // chosen target.
                    foreach (var test in targets)
                    {
                        if (!test.EqualsPlainNoCase(targetFileUrl))
                            fileSystem.DeleteFile(test);
                    }

                }

                execContext.IncProgress(1);

                execContext.LogStandard("Configuring project...");

                // now load project completely...
                this.WorkingProject = new CatapultProject();
                // Loads the new project file into a fresh WorkingProject and stores the chosen
                // language in the xml:lang project property.
                this.WorkingProject.Load(destFile);
                this.WorkingProject.SetProjectProperty("xml:lang", language);

                // update current user...
                var user = this.WorkingProject.LoadCurrentUser();
                // The current user's primary target becomes the project-relative path when the
                // target was copied above, otherwise the value as given.
                user.PrimaryTarget = target;
                user.Save();

                // only for engine output update skins
                if (Url.CodeBaseFolder.IsPrefixOf(sourceFolderURl))
                {
                    // remove skins created in the Project
                    var targetFileEmpty = this.WorkingProject.TryLoadTarget(targetFileUrl);
                    // Only when the chosen target loads and is not WebHelpMobile are skins of type
                    // FlareMobileSkin deleted; skins of other types stay.
                    if (targetFileEmpty != null && !targetFileEmpty.IsWebHelpMobile)
                    {
                        var skinFiles = this.WorkingProject.CollectSkins();
                        foreach (var skinFileUrl in skinFiles)
                        {
                            var skinFile = this.WorkingProject.TryLoadSkin(skinFileUrl);
                            if (skinFile != null && skinFile.SkinType == SkinType.FlareMobileSkin)
                            {
                                fileSystem.DeleteFile(skinFileUrl);
                            }
                        }
                    }

                    // copy the Modern and Styles stylesheets from the template into the project, if the project doesn't have them already
                    var sourceCssResourcesInTemplateFolderUrl = sourceFolderURl.AddFolder(CatapultTopicFile.TypeFolder).AddFolder("Resources").AddFolder(CatapultCssFile.TypeFolder);
                    var stylesFilesInTemplates = fileSystem.CollectFiles(sourceCssResourcesInTemplateFolderUrl, "*.*", FileTreeOperation.Files);
                    foreach (var cssFileInTemplate in stylesFilesInTemplates)
                    {
                        // The name from GetFileName is compared exactly against Modern and Styles:
                        // Modern is copied only for a WebHelp2 target, Styles for any target, and
                        // other files are ignored.
                        var cssFileNameWithoutExtension = cssFileInTemplate.GetFileName();
                        if (cssFileNameWithoutExtension == "Modern")
                        {
                            if (targetFileEmpty != null && targetFileEmpty.IsWebHelp2)
                                fileSystem.TryCopyFile(cssFileInTemplate, destFolder.AddFolder(CatapultTopicFile.TypeFolder).AddFolder("Resources").AddFolder(CatapultCssFile.TypeFolder).AddFile(cssFileInTemplate.GetFileNameAndExtension())); //modern.css

                        }
                        else if (cssFileNameWithoutExtension == "Styles")
                        {
                            fileSystem.TryCopyFile(cssFileInTemplate, destFolder.AddFolder(CatapultTopicFile.TypeFolder).AddFolder("Resources").AddFolder(CatapultCssFile.TypeFolder).AddFile(cssFileInTemplate.GetFileNameAndExtension())); //styles.css
                        }
                    }

                }

                // Runs for every new project, whether or not the template block above ran; the
                // base version does nothing.
                CheckStylesheets();

                execContext.IncProgress(1);

                execContext.LogStandard("Done...");
            }
            catch (Exception e)
            {
                // Only the message is logged and WorkingProject is set to null, which ImportAsync
                // turns into a false result; files already created under TempFolder are left in
                // place.
                execContext.LogException(e.Message);
                this.WorkingProject = null;
            }
        }

        /// <summary>
        /// Loads the empty template into a throwaway project and returns the first target in
        /// CollectTargets order whose output type name is HTML5, as a path relative to the
        /// template's base folder; a failed load or no HTML5 target gives an empty string.
        /// </summary>
        protected string GetDefaultTarget()
        {
            // Pick first out of template...(no selection available)...
            var projectTemplate = new Url($"applanguage:Templates\\Projects\\Empty.{CatapultProject.Extension}\\Empty.{CatapultProject.Extension}");

            // The using block disposes the throwaway project on every return path, including the
            // early returns.
            using (var project = new CatapultProject())
            {
                try
                {
                    project.LoadTemplate(projectTemplate);
                }
                catch (Exception e)
                {
                    return string.Empty;
                }

                // Select the first HTML5 target
                var targets = project.CollectTargets();
                targets.MakeRootFrom(project.BaseUrl);

                foreach (var target in targets)
                {
                    var loadedTarget = project.TryLoadTarget(target);
                    if (loadedTarget != null && CatapultTargetFile.GetOutputTypeName(loadedTarget.Type) == "HTML5")
                    {
                        return target.ToString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Loads &lt;folder&gt;\&lt;name&gt;.&lt;extension&gt;, first creating it from the empty
        /// template if it does not exist, and clears its read-only flag. On an exception it logs
        /// the error and sets WorkingProject to null.
        /// </summary>
        protected void OpenProject(string name, string folder)
        {
            var source = new Url($"applanguage:Templates\\Projects\\Empty.{CatapultProject.Extension}\\Empty.{CatapultProject.Extension}").ToString();
            var language = default(string);

            try
            {
                var fileSystem = FileSystem.Shared;
                var sourceFileUrl = new Url(source);
                // Example: name Guide and folder C:\Docs\Guide open
                // C:\Docs\Guide\Guide.<extension>; folder must already be the project folder, as
                // name only forms the file name.
                var destFile = new Url(folder);

                destFile.AppendFile(name + "." + CatapultProject.Extension);

                // Add project file directly(from sources)...            
                if (!destFile.DoesFileExist())
                {
                    // Copy full not filtered without the extra *.scc blah...
                    fileSystem.CopyFile(sourceFileUrl, destFile);
                }

                // adjust readonly property(ViewPoints might have it)...
                fileSystem.SetReadOnly(destFile, false);

                // now load project complete...
                this.WorkingProject = new CatapultProject();
                this.WorkingProject.Load(destFile);
                this.WorkingProject.SetProjectProperty("xml:lang", language);
            }
            catch (Exception e)
            {
                this.ExecContext.LogException(e.Message);
                this.WorkingProject = null;
            }
        }

        protected virtual void CheckStylesheets()
        {
        }

        /// <summary>
        /// Generate an random url to file:
        /// e.g. main.css -> yyy/main.css 
        /// if yyy/main.css already exist, it returns yyy/main_1.css, if yyy/main_1.css exists it returns yyy/main_2.css;
        /// </summary>
        /// <param name="first"></param>
        /// <param name="targetFolder"></param>
        /// <returns></returns>
        protected IUrl GenerateUniqueSavePath(Url first, string targetFolder)
        {
            // With a null targetFolder no clash check runs and the file keeps its own name.
            if (targetFolder != null)
            {
                var fileSystem = FileSystem.Shared;
                // Existing import files are looked up in the target project's data folder under
                // the import type subfolder; a name clash there swaps first for a free name
                // derived from the clashing file.
                var projectDataFolder = new Url(targetFolder, CatapultProject.ProjectDataFolderName + '\\' + CatapultImportFile.TypeFolder);
                var existingFiles = fileSystem.CollectFiles(projectDataFolder, CatapultImportFile.FilePatterns, FileTreeOperation.Files);
                if (existingFiles.ToFileNameAndExtensionStringList().Contains(first.GetFileNameAndExtension()))
                {
                    first = fileSystem.GenerateUniqueUrl(existingFiles.FindFileName(first.GetFileNameAndExtension()));
                }
            }

            // The name is checked against the project's import folder, but the returned path
            // always lies in TempFolder.
            return TempFolder.AddFile(first.Name);
        }

        #endregion

        /// <summary>
        /// Hook for derived classes, called after an import; the base version does nothing.
        /// </summary>
        public virtual void CleanUp()
        {
        }
    }
}
