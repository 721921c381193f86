/*
 * Copies part of a project, or all of it, into a new export folder, then turns the result into a
 * plain folder, a template or a package. A part can be the files matching a condition expression,
 * the files matching a file tag expression, a target's TOC and references, or a manual selection.
 * The static ProcessExportProjectOptions entry creates one controller per run. That controller
 * builds a source-to-destination URL map (fileTargets) through AddFiles, AddReferencedFiles,
 * AddGlossaryFiles and CheckBuildFiles, and ExportNewProjectFiles then writes the mapped files,
 * applying conditions and optionally flattening snippets and variables. While files are written,
 * CurrentExportFile, Target and the TOC link stack hold the context that system-variable lookups
 * read. In FolderNWTargetFolder mode only files with supported image extensions are written, into
 * a references layout with a generated project.xml and MANIFEST.
 */
using UserAssistent = TELTATRO.AppKit.IUserAssistant;  // the static entry points name the user assistant by this spelling
using Application = TELTATRO.AppKit.Application;  // System.Windows.Forms has an Application too
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectExporterKit.Extensions;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.SourceSafeKit.Extensions;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextKit;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.CatapultProjectKit.Extensions;

namespace TELTATRO.CatapultProjectExporterKit {
    /// <summary>
    /// Each instance serves one export run. ExecContext comes from the base Controller and carries
    /// status text, progress, logging and abort checks for every collection and copy loop below.
    /// </summary>
    public class ExportProjectController : Controller, IExportProjectController, IDisposable
    {
        #region Constructors

		/// <summary>
		/// options and ua may be null. CollectFiles and ExportingAllProjectFiles pass a null ua, so
		/// a source-control binding is dropped without asking.
		/// ProcessExportProjectMissingFileOptions passes null options, so AddFileExport maps by
		/// plain prefix replacement and ExportNewProjectFiles applies no snippet or variable
		/// conversion.
		/// </summary>
		public ExportProjectController(
            CatapultProject project,
            ExportProjectOptions options,
            IUserAssistant ua,
            IUrl targetFolder = null,
            ExecContext context = null)
            : base(context)
        {
            mProject = project;
            mOptions = options;
            mUA = ua;

            // The master stylesheet is resolved without a target. It goes to both the snippet
            // cache and the condition computer, and the same CssStylesheetsCache instance is
            // handed to both, so they evaluate against one set of parsed styles.
            var masterStylesheet = project.GetMasterStylesheetUrl(null);
            ResourcesManager = new SharedResourcesManager(this);
            StylesheetsCache = new CssStylesheetsCache() { AllowComputedCache = true };
            SnippetCache = new SnippetCache(PreserveTrackedChangesType.Selected, null, StylesheetsCache, ResourcesManager, masterStylesheet);

            mConditionComputer = new ConditionComputer(project, this, masterStylesheet, StylesheetsCache);
            // Without a target folder the export goes to a fresh temporary directory. The package
            // flows rely on this: they pass no folder, then package the temporary output and
            // delete it on success.
            if (targetFolder != null) {
                mExportPath = targetFolder;
            } else {
                mExportPath = Url.GenerateTemporaryDirectory();
            }
        }

        #endregion

        #region Fields

		/// <summary>
		/// Root of the exported project. Each destination in a fileTargets map is built by
		/// replacing the project's BaseUrl prefix with this path, or in FolderNWTargetFolder mode
		/// by placing the file directly under it. CopyTarget overwrites it.
		/// </summary>
		private IUrl mExportPath;
		private CatapultProject mProject;
		private ExportProjectOptions mOptions;
		private IUserAssistant mUA;
        /// <summary>
        /// Set when an export method returns null because nothing was collected, the target path
        /// was missing or the target could not be loaded. CollectFiles reads it through
        /// ErrorMessage to report the failure.
        /// </summary>
        private string mErrorMessage;
        /// <summary>
        /// Computes the condition tags of a file. It is used to filter candidate files, references,
        /// glossaries and TOC links, and is disposed in Dispose.
        /// </summary>
        private TELTATRO.CatapultProjectKit.ConditionComputer mConditionComputer;

        #endregion

        #region Properties

	    /// <summary>
	    /// These three are created once in the constructor and handed to ApplyConditions for every
	    /// exported file, so cached stylesheets and snippets are reused across the whole run.
	    /// </summary>
	    private SharedResourcesManager ResourcesManager { get; set; }
        private CssStylesheetsCache StylesheetsCache { get; set; }
        private SnippetCache SnippetCache { get; set; }
        public string ErrorMessage
	    {
	        get { return mErrorMessage; }
	    }

        /// <summary>
        /// The file currently being written by ExportNewProjectFiles, or the conditioned TOC while
        /// its variables are flattened. LookupSystemVariable reads it for Title, SourceFile,
        /// PageCount and BookPageCount, so it is reset to null before each map entry.
        /// </summary>
        protected TELTATRO.CatapultProjectKit.CatapultFile CurrentExportFile { get; set; }
        
        /// <summary>
        /// Null whenever the current file is not a topic. In that case Title falls back to a
        /// context message (or null for printer-based targets), and PageCount and BookPageCount
        /// fall back to "1".
        /// </summary>
        protected TELTATRO.CatapultProjectKit.CatapultTopicFile CurrentExportTopicFile {
            get { return CurrentExportFile as TELTATRO.CatapultProjectKit.CatapultTopicFile; }
        }

        /// <summary>
        /// Holds the resolved links of the enclosing TocEntry elements while FlattenVariables walks
        /// a TOC. The top of the stack is the innermost entry, and LinkedTitle, LinkedFile and
        /// LinkedHeader read it.
        /// </summary>
        protected Stack<IUrl> CurrentExportTOCLinkStack { get; set; } = new Stack<IUrl>();


        #endregion

        #region methods

        /// <summary>
        /// Dispatches on DestinationType and returns the new project file path, or null on failure.
        /// Any other type yields null, including ExportAllProjectFiles, which
        /// ProcessExportProjectOptions routes to ProcessExportingAllProjectFiles before a
        /// controller is built.
        /// </summary>
        public IUrl ProcessExportOptions()
		{
			IUrl newProject = null;

			if (mOptions.DestinationType == ExportProjectType.ResultFromConditionTags) {
				 newProject = ExportConditionProject(mOptions.ConditionTagExpression);
			} else if (mOptions.DestinationType == ExportProjectType.ResultFromFileTags) {
				newProject = ExportFileTagExpressionProject(mOptions.FileTagExpression);
			} else if (mOptions.DestinationType == ExportProjectType.ResultFromTarget) {
				newProject = ExportTargetProject(mOptions);
			} else if (mOptions.DestinationType == ExportProjectType.ResultFromManualSelection) {
				newProject = ExportManualSelection(mOptions);
			}

			return newProject;
		}

		/// <summary>
		/// Registers one source file and its destination in fileTargets, then does the same for the
		/// file's property file. URLs reported as IsChmInternal are keyed by the extracted CHM URL,
		/// and others without a bookmark, so a.htm#x and a.htm share one entry. Example: with base
		/// C:/P/ and export T:/E/, C:/P/Content/a.htm maps to T:/E/Content/a.htm; in
		/// FolderNWTargetFolder mode it maps to T:/E/a.htm.
		/// </summary>
		private void AddFileExport(Url file, Dictionary<Url, Url> fileTargets)
		{
            Url targetFile = null;

            if (file.IsChmInternal)
            {
                targetFile = Url.ExtractChmUrl(file.ToFileSystemPath());
            }
            else
            {
                targetFile = file.ToNoBookmark();
            }

            // Returning on an existing key keeps the first destination for a file and ends the
            // property-file recursion for entries already visited.
            if (fileTargets.ContainsKey(targetFile)) return;

			Url newFile = (Url)targetFile.ToReplacedPrefix(mProject.BaseUrl, mExportPath);
            if (mOptions != null && mOptions.ExportType == ExportOutputType.FolderNWTargetFolder)
            {
                newFile = new Url(mExportPath);
                newFile = (Url)newFile.AddFile(targetFile.GetFileNameAndExtension());
            }

            fileTargets.Add(targetFile, newFile);
            // An existing property file is exported beside its file through the same rules.
            // FolderNWTargetFolder mode skips it, because that mode only writes supported image
            // files.
            IUrl propUrl = FileSystem.Shared.GetFilePropertyFile(targetFile);
            if ((propUrl != null) && propUrl.DoesFileExist()
                && (mOptions == null || mOptions.ExportType != ExportOutputType.FolderNWTargetFolder))
            {
                AddFileExport(propUrl.ToUrl(), fileTargets);
            }
        }

		/// <summary>
		/// Writes the fileTargets entries to their destinations, or hands the whole map to
		/// ExportNewARProjectFiles in FolderNWTargetFolder mode. Each entry goes through these
		/// steps in order: the conditioned TOC, skipped snippet and variable set files, file-tag
		/// exclusion, and then either load-and-transform or a raw copy. conditionedToc,
		/// conditionApplier and fileTagApplier are optional, and each step that uses one is skipped
		/// when it is null.
		/// </summary>
		private void ExportNewProjectFiles(
			Dictionary<Url, Url> fileTargets,
			ExportProjectOptions options,
			CatapultTocFile conditionedToc = null,
			ConditionApplyer conditionApplier = null,
            FileTagApplier fileTagApplier = null)
		{
            
			ExecContext.SetStatus(ExporterStrings.Get(125, "Copying references..."));
			ExecContext.LogOutput(ExporterStrings.Get(126, "Copying references..."));
			// Progress runs over the map entries and advances by one for each written or
			// tag-excluded entry.
			ExecContext.SetProgress(0, fileTargets.Count);
            if (options != null && options.ExportType == ExportOutputType.FolderNWTargetFolder)
            {
                ExportNewARProjectFiles(fileTargets, options);
            }
            else
            {

                mExportPath.AddFolder("Content");
                mExportPath.AddFolder("Project");
                foreach (var pair in fileTargets)
                {
                    // The abort check runs once per entry, so a cancelled dialog stops the export
                    // between files rather than in the middle of a write.
                    ExecContext.ThrowOnAborted();
                    ExecContext.LogOutput(string.Format(ExporterStrings.Get(127, "Copying {0}"), pair.Key.ToFileSystemPath()));
                    // Cleared so that a file which is only copied or skipped does not leave the
                    // previous file as the context for variable lookups.
                    CurrentExportFile = null;

                    // A folder entry gets its destination directory created first. A URL carrying
                    // the property-file extension is never treated as a folder here, even when
                    // IsFolderPath reports it as one.
                    if (pair.Key.IsFolderPath && !pair.Key.HasExtensionIn(FileSystem.PropertyFileExtension))
                    {
                        FileSystem.Shared.CreateDirectory(pair.Value);
                    }


                    // The conditioned TOC is written in place of the original TOC file. Links to
                    // excluded files are stripped, variables are optionally flattened with
                    // CurrentExportFile pointing at the TOC, and the result is saved at the
                    // original's destination. The match works because ApplyConditions copies the
                    // original's SourceUrl onto the conditioned copy.
                    if (conditionedToc != null && pair.Key.EqualsNormalizedPlain(conditionedToc.SourceUrl))
                    {
                        RemoveConditionedTOCLinks(conditionedToc, conditionApplier);
                        if (options != null && options.TargetConvertVariables)
                        {
                            ExecContext.LogOutput(ExporterStrings.Get(128, "Converting TOC variables"));
                            CurrentExportFile = conditionedToc;
                            FlattenVariables(conditionedToc.XmlRoot, conditionedToc.SourceUrl);
                        }

                        conditionedToc.Save(pair.Value);
                    }
                    else if (options != null && ((options.TargetConvertSnippets && pair.Key.HasExtensionIn((CatapultSnippetFile.Extension)))
                    || (options.TargetConvertVariables && pair.Key.HasExtensionIn((CatapultVariableSetFile.Extension)))))
                    {
                        // With snippet conversion on, snippet files are not written; with variable
                        // conversion on, variable set files are not written. Their content reaches
                        // the exported documents through FlattenSnippets and FlattenVariables
                        // further down.
                        continue;
                    }
                    else
                    {
                        // File tags are checked again at write time. A tag-excluded file still
                        // advances progress before it is skipped.
                        if (fileTagApplier != null)
                        {
                            StringList fileTags = mProject.GetFileTagsForFile(pair.Key);
                            if (fileTagApplier.Exclude(fileTags))
                            {
                                ExecContext.IncProgress(1);
                                continue;
                            }
                        }

                        // A file that does not load as a project document is either recreated as a
                        // directory or copied byte for byte. A file whose XML failed to load is
                        // copied unchanged. Only successfully parsed documents reach the transform
                        // steps below.
                        CurrentExportFile = mProject.TryLoadFile(pair.Key);
                        if ((CurrentExportFile == null) || (CurrentExportFile.Document == null))
                        {
                            if (pair.Key.IsFolderPath && !pair.Key.HasExtensionIn(FileSystem.PropertyFileExtension))
                            {
                                FileSystem.Shared.TryCreateDirectory(pair.Value);
                            }
                            else
                            {
                                FileSystem.Shared.TryCopyFile(pair.Key, pair.Value);
                            }
                        }
                        else if (CurrentExportFile.XmlLoadException != null)
                        {
                            FileSystem.Shared.TryCopyFile(pair.Key, pair.Value);
                        }
                        else
                        {
                            // Conditions are applied to the loaded document in place, before any
                            // flattening. Snippets and variables are therefore only expanded
                            // inside content that survives the expression.
                            if (conditionApplier != null)
                            {
                                CurrentExportFile.ApplyConditions(
                                    conditionApplier, ResourcesManager, StylesheetsCache, SnippetCache);
                            }


                            XmlDocument doc = CurrentExportFile.Document;

                            if (options != null)
                            {
                                if (options.TargetConvertSnippets)
                                {
                                    ExecContext.LogOutput(ExporterStrings.Get(130, "Converting snippets"));
                                    // Snippets are inlined into the document with the project as
                                    // the variable source. conditionApplier is passed through and
                                    // may be null here, for example for tag or manual exports.
                                    mProject.FlattenSnippets(doc.DocumentElement,
                                        CurrentExportFile.SourceUrl as Url,
                                        conditionApplier, 
                                        null,
                                        (IVariableSource) mProject);

                                    var microFile = CurrentExportFile as CatapultMicroContentFile;
                                    if (microFile != null)
                                    {
                                        microFile.UnlinkSnippets(new ChangeTracker(null), EditorHelper.XmlDocumentLoader);
                                    }

                                    // Only for files under the content folder: the file is
                                    // re-cached and its link set rebuilt before MakeRelativeLinks.
                                    // This way the links that arrived with inlined snippets are
                                    // included when links are made relative to the source URL.
                                    if (mProject.ContentFolder.IsPrefixOf(pair.Key))
                                    {
                                        CurrentExportFile.Recache();
                                        CurrentExportFile.CacheLinkSet();
                                        CurrentExportFile.MakeRelativeLinks(pair.Key);
                                    }
                                }

                                // Variables are flattened after snippets, so variable markers that
                                // came in with inlined snippet content are replaced as well.
                                if (options.TargetConvertVariables)
                                {
                                    ExecContext.LogOutput(ExporterStrings.Get(129, "Converting variables"));
                                    FlattenVariables(doc, CurrentExportFile.SourceUrl);
                                }
                            }

                            // Batch target documents receive a new Guid attribute in "D" format
                            // (hyphenated hex), so the exported copy does not carry the source's
                            // identifier.
                            if (pair.Key.HasExtensionIn(CatapultBatchTargetFile.ExtensionList))
                            {
                                XmlNodeWrapper.SetAttribute(doc.DocumentElement, "Guid", Guid.NewGuid().ToString("D"));
                            }

                            // When IsSharePointUrl reports the destination, the document is saved
                            // to a local temporary file with the same extension, copied to the
                            // destination, and the temporary file is deleted. Every other
                            // destination is saved directly.
                            if (FileSystem.Shared.IsSharePointUrl(pair.Value))
                            {
                                Url localCopy = Url.GenerateTemporary(pair.Value.Extension);
                                XmlDocumentWrapper.Save(doc, localCopy);
                                FileSystem.Shared.TryCopyFile(localCopy, pair.Value);
                                FileSystem.Shared.TryDeleteFile(localCopy);
                            }
                            else
                            {
                                XmlDocumentWrapper.Save(doc, pair.Value);
                            }
                        }
                    }

                    ExecContext.IncProgress(1);
				}
            }
		}

		/// <summary>
		/// Finalises the copied project file at newProjectPath. It loads the file and optionally
		/// removes source control. It then points the master TOC, page layout and stylesheet at the
		/// given exported files, or resets each to its default when the copied setting names a file
		/// that does not exist. Finally it clears read-only, removes central info and saves. Call
		/// it after ExportNewProjectFiles, because the DoesFileExist checks test the URLs read from
		/// the copied project.
		/// </summary>
		private void SaveNewProjectFile(IUrl newProjectPath,
			bool unbindProject, IUrl newMasterTOC = null, IUrl newMasterPageLayout = null, IUrl newMasterStylesheet = null)
		{
			var project = new CatapultProject();
			project.Load(newProjectPath);
			if (unbindProject) project.RemoveSourceControl(true);
            if (newMasterTOC != null)
            {
                project.SetMasterTocUrl(newMasterTOC.ToString());
            }
            else
            {
                IUrl masterTocUrl = project.GetMasterTocUrl();
                if ((masterTocUrl != null) && !masterTocUrl.DoesFileExist()) {
                    project.SetDefaultMasterTocUrl();
                }
            }

			if (newMasterPageLayout != null) {
                project.SetMasterPageLayoutUrl(newMasterPageLayout.ToString());
            }
            else
            {
                IUrl masterPageUrl = project.GetMasterPageLayoutUrl();
                if ((masterPageUrl != null) && !masterPageUrl.DoesFileExist()) {
                    project.SetDefaultMasterPageLayoutUrl();
                }
            }

			if (newMasterStylesheet != null) {
                project.SetMasterStylesheetUrl(newMasterStylesheet.ToString());
            }
            else
            {
                IUrl masterStylesheetUrl = project.GetMasterStylesheetUrl();
                if ((masterStylesheetUrl != null) && !masterStylesheetUrl.DoesFileExist()) {
                    project.SetDefaultMasterStylesheetUrl();
                }
            }

            // A read-only project file would block Save, so the attribute is cleared first.
            if (FileSystem.Shared.IsReadOnly(newProjectPath))
            {
                FileSystem.Shared.TrySetReadOnly(newProjectPath, false);
            }

            project.RemoveTorbeTraCentralInfo();
            project.Save();
		}

		/// <summary>
		/// Sends every micro content set of the project through AddFiles with the target's rules.
		/// Sets are filtered by conditions, and their dependencies join references for the later
		/// AddReferencedFiles pass.
		/// </summary>
		private void AddMicroContent(UrlDictionary references,
			Dictionary<Url, Url> fileTargets, DependencyComputer dc,
			ConditionApplyer conditionApplier, CatapultTargetFile target = null)
		{
			UrlList microContentFiles = mProject.CollectMicroContentSets();
			ExecContext.SetStatus(ExporterStrings.Get(211, "Collecting Micro Content..."));
			ExecContext.LogOutput(ExporterStrings.Get(212, "Collecting Micro Content..."));
			ExecContext.SetProgress(0, microContentFiles.Count);

            AddFiles(microContentFiles, references, fileTargets, dc, conditionApplier, target);
		}

		/// <summary>
		/// Second pass over the collected references. Each URL is mapped if it is local, not yet
		/// mapped, present on disk as a file or directory, outside the application's
		/// CodeBaseFolder, and not excluded by file tags or conditions. Unlike AddFiles it collects
		/// no further dependencies, so it has to run after all dependency collection is done.
		/// </summary>
		private void AddReferencedFiles(
			UrlDictionary files,
			Dictionary<Url, Url> fileTargets,
			ConditionApplyer conditionApplier = null,
            FileTagApplier fileTagApplier = null)
		{
			foreach (var file in files) {
                ExecContext.ThrowOnAborted();
                // Progress advances before the filters, so skipped references count too and the
                // bar still reaches the total set by the caller.
                ExecContext.IncProgress(1);
                if (file.IsHttp) continue;
			    if (fileTargets.ContainsKey(file)) continue;
			    if ((!file.IsFolderPath) && !file.DoesFileExist()) continue;
			    if (file.IsFolderPath && !file.DoesDirectoryExist()) continue;
                if (Url.CodeBaseFolder.IsPrefixOf(file)) continue;

			    // File tags and conditions are looked up on the path-only form, which is also the
			    // form AddFileExport keys the map with.
			    var newFile = file.ToPathOnly();

                if (fileTagApplier != null)
                {
                    StringList fileTags = mProject.GetFileTagsForFile(newFile);
                    if (fileTagApplier.Exclude(fileTags)) continue;
                }

                if (conditionApplier != null)
                {
                    StringList conditions = mConditionComputer.TryGetAllConditionsForFile(newFile);
                    if (conditionApplier.Exclude(conditions, false)) continue;
                }

			    AddFileExport(newFile, fileTargets);
            }
		}


        /// <summary>
        /// Maps candidate files and gathers their dependencies into references. Each file is
        /// checked for abort, http, an existing mapping and existence; in FolderNWTargetFolder mode
        /// only non-folder files with supported image extensions pass. A file can be dropped by its
        /// conditions. An included file has its references collected by dc (except in
        /// FolderNWTargetFolder mode), and a target file also pulls in its TOC, stylesheets, skin
        /// and other content through CollectReferencedContent.
        /// </summary>
        public void AddFiles(UrlList files, 
			UrlDictionary references, 
			Dictionary<Url, Url> fileTargets, 
			DependencyComputer dc,
			ConditionApplyer conditionApplier, 
			CatapultTargetFile target = null)
		{
			// Dependencies go into a local dictionary first, so the printer-based filter at the
			// end can drop topics before they reach references.
			var dependencies = new UrlDictionary();
			foreach (var file in files) {
                
				ExecContext.ThrowOnAborted();
				ExecContext.IncProgress(1);
				if (file.IsHttp) continue;
				if (fileTargets.ContainsKey(file)) continue;
				if (!file.DoesFileExist()) continue;
                if ((mOptions == null || mOptions.ExportType != ExportOutputType.FolderNWTargetFolder) || 
                    (FileExtensions.MetaioSupportedImageExtensionList.Contains(file.Extension) && !file.IsFolderPath))
                {
                    Url newFile = file.ToPathOnly();
                    if (conditionApplier != null) {
                        StringList conditions = mConditionComputer.TryGetAllConditionsForFile(newFile);
						if (conditionApplier.Exclude(conditions, false)) continue;
					}

                    AddFileExport(newFile, fileTargets);

                    if ((mOptions == null) || (mOptions.ExportType != ExportOutputType.FolderNWTargetFolder)) {
                        // The file is added to its own dependency list, so it also ends up in
                        // references.
                        dependencies.AddUnique(newFile);
                        dc.CollectReferences(newFile, dependencies, conditionApplier);
                    }

					if (file.HasExtensionIn(CatapultTargetFile.ExtensionList)) {
						CatapultTargetFile targetFile = mProject.TryLoadTarget(file);
						if (targetFile != null) {
							CollectReferencedContent(targetFile, dc, references, conditionApplier);
						}
					}
				}
			}

			// For a printer-based target, dependencies with topic extensions are not appended.
			// Example: if a.htm links to b.htm and img.png, only img.png is added here, and b.htm
			// is exported only if another path maps it, such as the TOC order.
			if (target != null && target.IsPrinterBased) {
				references.AppendUnique(dependencies.Where(url => !url.HasExtensionIn(CatapultTopicFile.ExtensionList)));
			} else {
				references.AppendUnique(dependencies);
			}
		}

		
		/// <summary>
		/// Loads the copied project file, so it must run after that copy, and deletes the copy's
		/// Users folder. It then adds template defaults for each kind missing from the map. With no
		/// target file it adds a default target and a default skin; with no TOC, stylesheet or page
		/// layout it adds a default of that kind. Only source keys are tested, by exact extension
		/// match.
		/// </summary>
		private void CheckBuildFiles(IUrl newProjectPath, Dictionary<Url, Url> fileTargets)
		{
			var newProject = new CatapultProject();
			newProject.Load(newProjectPath);
           
			// Delete the Users folder to get rid of source control binding info.
			FileSystem.Shared.TryDeleteFolder(newProject.UsersFolder);

            var targetsCount = GetFileCount(CatapultTargetFile.Extension, fileTargets);
            var stylesheetsCount = GetFileCount(CatapultCssFile.Extension, fileTargets);
            var pageLayoutsCount = GetFileCount(CatapultPageLayoutFile.Extension, fileTargets);
            var tocsCount = GetFileCount(CatapultTocFile.Extension, fileTargets);

			if (targetsCount.Count() == 0) {
				AddDefaultTarget(newProject.TargetFolder, fileTargets);
				AddDefaultSkin(newProject.SkinFolder, fileTargets);
			}

			if (tocsCount.Count() == 0) {
				AddDefaultTOC(newProject.TocFolder, fileTargets);
			}

			if (stylesheetsCount.Count() == 0) {
				AddDefaultCSS(newProject.StylesheetFolder, fileTargets);
			}

			if (pageLayoutsCount.Count() == 0) {
				AddDefaultPageLayout(newProject.PageLayoutFolder, fileTargets);
			}
		}

		/// <summary>
		/// Returns the matching source keys lazily; the callers only test whether any exist.
		/// Extensions are compared with case-sensitive string equality.
		/// </summary>
		private IEnumerable<Url> GetFileCount(string extension, Dictionary<Url, Url> fileTargets)
		{
            return fileTargets
               .Cast<KeyValuePair<Url, Url>>()
               .Where(pair => pair.Key.Extension == extension)
               .Select(pair => pair.Key);

		}

		/// <summary>
		/// Uses the first target template found and adds nothing when there is none. The template
		/// is copied to a temporary directory before its Type attribute is changed, so the resource
		/// template itself is not modified. The temporary copy becomes the source, mapped to
		/// &lt;TargetFolder&gt;/MyTarget.&lt;target extension&gt;.
		/// </summary>
		private void AddDefaultTarget(IUrl targetExportPath, Dictionary<Url, Url> fileTargets)
		{
			UrlList defaultTargets = FileSystem.Shared.CollectFiles(
				new Url("resources:English/Templates/Targets", UrlParseOptions.AllowNone, UriKind.RelativeOrAbsolute),
				CatapultTargetFile.FilePatterns);
			if (defaultTargets.Count == 0) return;

			Url sourceTarget = Url.GenerateTemporaryDirectory().AddFile(defaultTargets[0].GetFileNameAndExtension()).ToUrl();
			FileSystem.Shared.TryCopyFile(defaultTargets[0], sourceTarget);

			//Change the default target to WebHelp2 type instead of use Flare type
			var targetDoc = new XmlDocument();
			targetDoc.Load(sourceTarget.ToFileSystemPath());
			XmlNodeWrapper.SetAttribute(targetDoc.DocumentElement, "Type", "WebHelp2");
			targetDoc.Save(sourceTarget.ToFileSystemPath());


			fileTargets.Add(sourceTarget, targetExportPath.AddFile("MyTarget", CatapultTargetFile.Extension).ToUrl());
		}

		/// <summary>
		/// Loads each skin template and takes the first whose type is WebHelp2 and whose name is
		/// DefaultHTML5. It keeps its file name under SkinFolder. When no template matches, nothing
		/// is added.
		/// </summary>
		private void AddDefaultSkin(IUrl skinExportPath, Dictionary<Url, Url> fileTargets)
		{
			UrlList defaultSkins = FileSystem.Shared.CollectFiles(
				new Url("resources:English/Templates/Skins", UrlParseOptions.AllowNone, UriKind.RelativeOrAbsolute),
				CatapultSkinFile.FilePatterns);
			if (defaultSkins.Count == 0) return;

			Url defaultSkin = null;
			foreach (Url url in defaultSkins) {
				CatapultSkinFile skin = mProject.TryLoadSkin(url);
				if (skin.SkinType == SkinType.WebHelp2 && skin.Name == "DefaultHTML5") {
					defaultSkin = url;
					break;
				}
			}

			if (defaultSkin == null) return;

			fileTargets.Add(defaultSkin, skinExportPath.AddFile(defaultSkin.GetFileNameAndExtension()).ToUrl());
		}

		/// <summary>
		/// The first TOC template found is mapped to &lt;TocFolder&gt;/Master.&lt;TOC
		/// extension&gt;. When no template exists, nothing is added.
		/// </summary>
		private void AddDefaultTOC(IUrl tocExportPath, Dictionary<Url, Url> fileTargets)
		{
			UrlList defaultTocs = FileSystem.Shared.CollectFiles(
				new Url("resources:English/Templates/TOCs", UrlParseOptions.AllowNone, UriKind.RelativeOrAbsolute),
				CatapultTocFile.FilePatterns);
			if (defaultTocs.Count == 0) return;

			Url targetToc = tocExportPath.AddFile("Master", CatapultTocFile.Extension).ToUrl();
			fileTargets.Add(defaultTocs[0], targetToc);
		}

		/// <summary>
		/// Looks for templates whose file name without extension is Basic or Modern, and stops
		/// scanning once both are found. Modern keeps its own name, while Basic is written as
		/// Styles.&lt;CSS extension&gt;, so the new project gets two stylesheets.
		/// </summary>
		private void AddDefaultCSS(IUrl stylesheetExportPath, Dictionary<Url, Url> fileTargets)
		{
			UrlList defaultCsss = FileSystem.Shared.CollectFiles(
				new Url("resources:English/Templates/StyleSheets", UrlParseOptions.AllowNone, UriKind.RelativeOrAbsolute),
				CatapultCssFile.FilePatterns);
			if (defaultCsss.Count == 0) return;

			Url modernUrl = null;
			Url basicUrl = null;
			foreach (Url url in defaultCsss) {
				if (url.GetFileName() == "Basic") {
					basicUrl = url;
				}
				else if (url.GetFileName() == "Modern") {
					modernUrl = url;
				}
				if (modernUrl != null && basicUrl != null) break;
			}

			Url targetFlare = stylesheetExportPath.AddFile(modernUrl.GetFileNameAndExtension() ).ToUrl();
            fileTargets.Add(modernUrl, targetFlare);

            Url targetCss = stylesheetExportPath.AddFile("Styles", CatapultCssFile.Extension).ToUrl();
            fileTargets.Add(basicUrl, targetCss);
		}

		/// <summary>
		/// Prefers the template named Default and falls back to the first page layout found. The
		/// chosen file keeps its name under PageLayoutFolder.
		/// </summary>
		private void AddDefaultPageLayout(IUrl pageLayoutExportPath, Dictionary<Url, Url> fileTargets)
		{
			UrlList defaultPageLayouts = FileSystem.Shared.CollectFiles(
				new Url("resources:English/Templates/PageLayouts", UrlParseOptions.AllowNone, UriKind.RelativeOrAbsolute),
				CatapultPageLayoutFile.FilePatterns);
			if (defaultPageLayouts.Count == 0) return;

            Url defaultPageLayout = null;
			foreach (Url url in defaultPageLayouts) {
                if (url.GetFileName() == "Default")
                {
                    defaultPageLayout = url;
                    break;
                }
			}

            if (defaultPageLayout == null) {
                defaultPageLayout = defaultPageLayouts[0];
            }

			fileTargets.Add(defaultPageLayout, pageLayoutExportPath.AddFile(defaultPageLayout.GetFileNameAndExtension() ).ToUrl());
		}


		/// <summary>
		/// Builds a term-to-glossary map over all project glossaries; when two glossaries define
		/// the same term, the first one collected wins. It then scans every file already in
		/// fileTargets for the glossary terms it uses and maps each glossary found, subject to file
		/// tags and conditions.
		/// </summary>
		private void AddGlossaryFiles(Dictionary<Url, Url> fileTargets,
            ConditionApplyer conditionApplier = null,
            FileTagApplier fileTagApplier = null)
		{
            Dictionary<string, Url> glossaryLookup = new Dictionary<string, Url>();
            // cache all the glossary terms
            foreach (Url glossaryUrl in mProject.CollectGlossaries()) {
                CatapultGlossaryFile glossaryFile = mProject.TryLoadGlossary(glossaryUrl);
				if (glossaryFile != null)
				{
					glossaryFile.CacheLinkSet();
					foreach (KeyValuePair<string, XmlNode> t in glossaryFile.Term2EntryMap)
					{
                        if (!glossaryLookup.ContainsKey(t.Key))
						{
                            glossaryLookup.Add(t.Key, glossaryUrl);
						}
					}
				}
			}

            // The keys are copied with ToList because AddFileExport adds entries during the loop,
            // and changing a Dictionary while enumerating it throws InvalidOperationException.
            // Glossaries added in this loop are not themselves scanned for terms.
            foreach (Url sourcePath in fileTargets.Keys.ToList() ) {
				CatapultFile catapultFile = mProject.TryLoadFile(sourcePath);
                if (catapultFile != null)
				{
					catapultFile.CacheLinkSet();

                    StringList glossaryTerms = catapultFile.GetGlossaryTerms();
					if (glossaryTerms != null && glossaryTerms.Count != 0) {
						foreach (string s in glossaryTerms) {
                            Url glossaryFileUrl = null;
							// Terms with no known glossary are skipped, as are glossaries that are
							// already mapped.
							if (glossaryLookup.TryGetValue(s, out glossaryFileUrl)
                                && !fileTargets.ContainsKey(glossaryFileUrl)) {
                                if (fileTagApplier != null)
                                {
                                    StringList fileTags = mProject.GetFileTagsForFile(glossaryFileUrl);
                                    if (fileTagApplier.Exclude(fileTags)) continue;
                                }

                                if (conditionApplier != null) {
                                    StringList conditions = mConditionComputer.TryGetAllConditionsForFile(glossaryFileUrl);
                                    if (conditionApplier.Exclude(conditions, false)) continue;
                                }

                                AddFileExport(glossaryFileUrl, fileTargets);
							}
						}
					}
				}
			}
		}

		public void Dispose()
		{
			// Only the condition computer is released; the caches and the temporary export
			// directory stay as they are.
			mConditionComputer.Dispose();
		}

		public IUrl ExportProject()
		{
			return null;
		}

		/// <summary>
		/// Exports the files whose conditions pass conditionalExpression, and the order of steps
		/// matters. Candidates are collected and their dependencies gathered inside the
		/// DependencyComputer scope. Then references and glossaries are mapped, and an empty map
		/// returns null with ErrorMessage set. Finally the project file is copied and
		/// CheckBuildFiles run before ExportNewProjectFiles, with SaveNewProjectFile last.
		/// </summary>
		public IUrl ExportConditionProject(string conditionalExpression)
		{
			// The new project file keeps its position relative to the project base. Example:
			// C:/P/X.<ext> with export root T:/E/ becomes T:/E/X.<ext>.
			IUrl newProjectPath = mProject.SourceUrl.ToReplacedPrefix(mProject.BaseUrl, mExportPath);
			bool unbindProject = false;
			// With a user assistant the user decides whether the copy is unbound. Without one the
			// binding is always removed and the decision is logged; SaveNewProjectFile applies it
			// later.
			if (mProject.HasSourceControl()) {
				if (mUA != null) {
					mUA.Format(ExporterStrings.Get(132, "The project is currently bound to source control.\n\n{0}\n\nWould you like to remove the binding information from the extracted copy of the project?"), new Uri(mProject.BaseUrl.NormalizedPlainPath).LocalPath);
					unbindProject = mUA.ConfirmYesNo();
				}
				else {
					ExecContext.LogOutput(ExporterStrings.Get(133, "The project is currently bound to source control. The source control bindings will be removed from the extracted copy of the project"));
					unbindProject = true;
				}
			}

			var files = new UrlDictionary();
			var fileTargets = new Dictionary<Url, Url>();
            var conditionApplier = new ConditionApplyer(conditionalExpression, mProject.GetConditionTags());
            conditionApplier.ExecContext = this.ExecContext;
            UrlList candidateFiles = GetConditionFiles(conditionApplier);


            // dc is disposed once candidate collection ends. AddReferencedFiles and
            // AddGlossaryFiles below do not use it.
            using (var dc = new DependencyComputer(mProject, SnippetManager.Instance, ImageManager.Instance)) {

                ExecContext.SetStatus(ExporterStrings.Get(134, "Collecting files..."));
                ExecContext.LogOutput(ExporterStrings.Get(135, "Collecting files..."));
                ExecContext.SetProgress(0, candidateFiles.Count);
                AddFiles(candidateFiles, files, fileTargets, dc, conditionApplier);
            }
 
			ExecContext.SetStatus(ExporterStrings.Get(136, "Collecting references..."));
			ExecContext.LogOutput(ExporterStrings.Get(137, "Collecting references..."));
			ExecContext.SetProgress(0, files.Count);
			AddReferencedFiles(files, fileTargets, conditionApplier);
			AddGlossaryFiles(fileTargets, conditionApplier);

			// An empty map means the expression matched nothing that exists. ErrorMessage is set
			// for the caller, and nothing is written.
			if (fileTargets.Count == 0) {
				mErrorMessage = string.Format(ExporterStrings.Get(138, "No files using the selected conditional expression ({0})"), conditionalExpression);
				return null;
			}

            // In FolderNWTargetFolder mode no project file is copied or saved; only the image
            // layout is written. newProjectPath is still returned, because the package step
            // derives the arp path from it.
            if (mOptions.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
                FileSystem.Shared.TryCopyFile(mProject.SourceUrl, newProjectPath);
                CheckBuildFiles(newProjectPath, fileTargets);
            }

			ExportNewProjectFiles(fileTargets, mOptions, null, conditionApplier);
			if (mOptions.ExportType != ExportOutputType.FolderNWTargetFolder) SaveNewProjectFile(newProjectPath, unbindProject);
			return newProjectPath;
		}

		/// <summary>
		/// Builds the candidate list for a condition export. With include tags, each tag's files
		/// come from the content analyzer, and each file is kept only if its full condition set
		/// passes the expression. With only exclude tags, every file under the content and project
		/// data folders is a candidate. With neither list the result is empty, and the caller then
		/// reports that nothing matched.
		/// </summary>
		private UrlList GetConditionFiles(ConditionApplyer conditionApplier) {

            HashSet<Url> files = new HashSet<Url>();
            if (conditionApplier.IncludeExpressionList != null)
            {
                foreach (string condition in conditionApplier.IncludeExpressionList)
                {
                    DataTable conditionTable = mProject.ContentAnalyzer.LookupFilesUsingConditionTag(condition);
                    foreach (DataRow row in conditionTable.Rows)
                    {
                        // Rows hold paths relative to BaseUrl. A hit on a property file is turned
                        // into the file it describes by dropping the property extension; for
                        // example, Content/a.htm.<property extension> becomes Content/a.htm.
                        string path = row["Path"] as string;
                        Url fileUrl = new Url(mProject.BaseUrl, path);
                        if (fileUrl.Extension == FileSystem.PropertyFileExtension) {
                            fileUrl = new Url(fileUrl.ToFolder(), fileUrl.NameWithoutExtension);
                        }

                        if (!files.Contains(fileUrl))
                        {
                            // In FolderNWTargetFolder mode only files with supported image
                            // extensions become candidates. A tag hit alone is not enough: the
                            // file's complete condition set must also pass the expression.
                            if ((mOptions.ExportType != ExportOutputType.FolderNWTargetFolder) ||
                               FileExtensions.MetaioSupportedImageExtensionList.Contains(fileUrl.Extension))
                            {
                                StringList conditions = mConditionComputer.TryGetAllConditionsForFile(fileUrl);
                                if (!conditionApplier.Exclude(conditions, false))
                                {
                                    files.Add(fileUrl);
                                }
                            }
                        }
                    }

                }
            } else if (conditionApplier.ExcludeExpressionList != null)
            {
                UrlList contentFiles = FileSystem.Shared.CollectFiles(
                    mProject.ContentFolder, FileTreeOperation.Recursive);

                UrlList projectDataFiles = FileSystem.Shared.CollectFiles(
                    mProject.ProjectDataFolder, FileTreeOperation.Recursive);

                UrlList projectFiles = new UrlList(contentFiles.Count + projectDataFiles.Count);
                projectFiles.AddRange(contentFiles);
                projectFiles.AddRange(projectDataFiles);
                foreach (Url contentFile in projectFiles)
                {
                    if (!files.Contains(contentFile))
                    {
                        StringList conditions = mConditionComputer.TryGetAllConditionsForFile(contentFile);
                        if (!conditionApplier.Exclude(conditions, false))
                        {
                            files.Add(contentFile);
                        }
                    }
                }

            }
            // The list follows the HashSet's enumeration order, which is not defined, so
            // candidates come in no particular order.
            return new UrlList(files.ToList());
        }


		/// <summary>
		/// Same flow as ExportConditionProject, but driven by file tags. Candidates come from
		/// GetFilesWithTag, and references are filtered by the tag expression only. A
		/// ConditionApplyer built from an empty expression and no tag list stands in wherever
		/// AddFiles and AddGlossaryFiles require a condition filter.
		/// </summary>
		public IUrl ExportFileTagExpressionProject(string fileTagExpression) {
			IUrl newProjectPath = mProject.SourceUrl.ToReplacedPrefix(mProject.BaseUrl, mExportPath);
			bool unbindProject = false;
            if (mProject.HasSourceControl()) {
                if (mUA != null) {
					mUA.Format(ExporterStrings.Get(139, "The project is currently bound to source control.\n\n{0}\n\nWould you like to remove the binding information from the extracted copy of the project?"), new Uri(mProject.BaseUrl.NormalizedPlainPath).LocalPath);
					unbindProject = mUA.ConfirmYesNo();
				}
				else {
					ExecContext.LogOutput(ExporterStrings.Get(172, "The project is currently bound to source control. The source control bindings will be removed from the extracted copy of the project"));
					unbindProject = true;
				}
			}

			var fileTargets = new Dictionary<Url, Url>();
			var files = new UrlDictionary();

            var conditionApplier = new ConditionApplyer(string.Empty, null);
            var fileTagApplier = new FileTagApplier(fileTagExpression);
            UrlList candidateFiles = GetFilesWithTag(fileTagApplier);
            
            using (var dc = new DependencyComputer(mProject, SnippetManager.Instance, ImageManager.Instance)) {
				ExecContext.SetStatus(ExporterStrings.Get(140, "Collecting files..."));
				ExecContext.SetProgress(0, candidateFiles.Count);
                AddFiles(candidateFiles, files, fileTargets, dc, conditionApplier);
            }

           
            ExecContext.SetStatus(ExporterStrings.Get(141, "Collecting references..."));
			ExecContext.SetProgress(0, files.Count);
			// References are filtered by tags only. The glossaries below are filtered by the empty
			// condition applier, not by file tags.
			AddReferencedFiles(files, fileTargets, null, fileTagApplier);
			AddGlossaryFiles(fileTargets, conditionApplier);

            if (fileTargets.Count == 0) {
				mErrorMessage = string.Format(ExporterStrings.Get(142, "No files using the selected file tag expression ({0})"), fileTagExpression);
				return null;
			}

            if (mOptions.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
                FileSystem.Shared.TryCopyFile(mProject.SourceUrl, newProjectPath);
                CheckBuildFiles(newProjectPath, fileTargets);

            }
			ExportNewProjectFiles(fileTargets, mOptions);
            if (mOptions.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
                SaveNewProjectFile(newProjectPath, unbindProject);
            }

			return newProjectPath;
        }

		/// <summary>
		/// Mirrors GetConditionFiles for file tags. With include tags, each tag's lookup rows are
		/// normalised from property file to file, restricted to supported non-folder images in
		/// FolderNWTargetFolder mode, and kept when the file's own tags pass the expression. With
		/// only exclude tags, all content and project data files are scanned. With neither list the
		/// result is empty.
		/// </summary>
		private UrlList GetFilesWithTag(FileTagApplier fileTagApplier)
		{
            HashSet<Url> files = new HashSet<Url>();
            if (fileTagApplier.IncludeExpressionList != null)
            {
                foreach (string fileTag in fileTagApplier.IncludeExpressionList)
                {
                    DataTable fileTagTable = mProject.ContentAnalyzer.LookupFilesUsingFileTag(fileTag);
                    foreach (DataRow row in fileTagTable.Rows)
                    {
                        string path = row["Path"] as string;
                        Url fileUrl = new Url(mProject.BaseUrl, path);
                        if (fileUrl.Extension == FileSystem.PropertyFileExtension)
                        {
                            fileUrl = new Url(fileUrl.ToFolder(), fileUrl.NameWithoutExtension);
                        }

                        if (!files.Contains(fileUrl))
                        {
                            // Because && binds tighter than ||, this reads: not
                            // FolderNWTargetFolder, or a supported image that is not a folder.
                            if ((mOptions.ExportType != ExportOutputType.FolderNWTargetFolder) ||
                               (FileExtensions.MetaioSupportedImageExtensionList.Contains(fileUrl.Extension)) && !fileUrl.IsFolderPath)
                            {
                                StringList fileTags = mProject.GetFileTagsForFile(fileUrl);
                                if (!fileTagApplier.Exclude(fileTags))
                                {
                                    files.Add(fileUrl);
                                }
                            }
                        }
                    }

                }
            }
            else if (fileTagApplier.ExcludeExpressionList != null)
            {
                UrlList contentFiles = FileSystem.Shared.CollectFiles(
                    mProject.ContentFolder, FileTreeOperation.Recursive);

                UrlList projectDataFiles = FileSystem.Shared.CollectFiles(
                    mProject.ProjectDataFolder, FileTreeOperation.Recursive);

                UrlList projectFiles = new UrlList(contentFiles.Count + projectDataFiles.Count);
                projectFiles.AddRange(contentFiles);
                projectFiles.AddRange(projectDataFiles);
                foreach (Url contentFile in projectFiles)
                {
                    if (!files.Contains(contentFile))
                    {
                        StringList fileTags = mProject.GetFileTagsForFile(contentFile);
                        if (!fileTagApplier.Exclude(fileTags))
                        {
                            files.Add(contentFile);
                        }
                    }
                }

            }

            return new UrlList(files.ToList());
		}

		/// <summary>
		/// Adds the primary target, or the target at TargetFilePath, to references together with
		/// its dependencies. Dependencies are collected without a condition filter, and nothing
		/// happens when the target cannot be loaded.
		/// </summary>
		public void AddTargetFile(ExportProjectMissingFileOptions options,
			DependencyComputer dc, UrlDictionary references)
		{
			CatapultTargetFile targetFile = null;
			if (options.TargetFileOption == ExportMissingFileOption.Primary) {
				targetFile = mProject.TryLoadTarget(mProject.GetPrimaryTargetUrl());
			} else {
				targetFile = mProject.TryLoadTarget(new Url(
					options.TargetFilePath, UrlParseOptions.AllowNone,
					UriKind.RelativeOrAbsolute));
			}

			if (targetFile == null) return;

			references.AddUnique((Url)targetFile.SourceUrl);
			dc.CollectReferences((Url)targetFile.SourceUrl, references);
		}

		/// <summary>
		/// Copies the primary or selected target and its references into the folder of
		/// newProjectPath. CopyTarget runs as the background job of a progress dialog owned by
		/// ua.Owner, so ua must be set. Any other TargetFileOption, or a target that fails to load,
		/// does nothing. The new controller gets null options, so files are copied by prefix
		/// replacement without conversions, and a null expression becomes an empty one.
		/// </summary>
		private static void ProcessExportProjectMissingFileOptions(
			ExportProjectMissingFileOptions options,
			CatapultProject project, UserAssistent ua, ExecContext exec, IUrl newProjectPath, string expression)
		{
			CatapultTargetFile targetFile = null;
			if (options.TargetFileOption == ExportMissingFileOption.Primary) {
				targetFile = project.TryLoadPrimaryTarget();
			} else if (options.TargetFileOption == ExportMissingFileOption.Selected
			)
			{
				targetFile =
					project.TryLoadTarget(new Url(
						options.TargetFilePath, UrlParseOptions.AllowNone,
						UriKind.RelativeOrAbsolute));
			}

			if (targetFile != null) {
				using (var dialog = new ThreadProgressDialog()) {
					dialog.InitLocalizedStrings();
					dialog.Text = ExporterStrings.Get(147, "Collecting Target Files...");
					dialog.BackgroundJob += (sender, e) => {
											   IUrl projectPath = newProjectPath.ToFolder();
											   var procController = new ExportProjectController(
													project, null, ua,
													projectPath, dialog.ExecContext);
											   procController.CopyTarget(targetFile, projectPath, expression ?? string.Empty);
										   };
					dialog.Run(ua.Owner);
				}
			}
		}

		/// <summary>
		/// Builds a package, and the project handed to initController depends on the inputs. It is
		/// the exported project file (with its Users folder deleted) when newProjectPath is given,
		/// the root project otherwise, and in FolderNWTargetFolder mode an unloaded project whose
		/// SourceUrl is newProjectPath with an arp extension. On success the destination folder can
		/// be opened, and the folder holding newProjectPath is deleted.
		/// </summary>
		private static bool RunProjectPackageController(
			ExportProjectOptions options,
			CatapultProject rootProject, Control refw, IFilePackageCreator packageController,
            InitializePackageController initController, ExecContext exec, IUrl newProjectPath = null, bool openFolder = false)
		{
            CatapultProject project = null;
            IUrl packagePath = null;
            if (options.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
                if (newProjectPath != null) {
                    project = new CatapultProject();
                    project.Load(newProjectPath);
                    FileSystem.Shared.TryDeleteFolder(project.UsersFolder);
                }
                else
                {
                    project = rootProject;
                }
            } 
            else
            {
                // Example: T:/E/Out.<ext> becomes T:/E/Out.arp. This branch requires
                // newProjectPath to be set.
                IUrl basePath = newProjectPath.RemoveExtension();
                basePath = basePath.AddExtension("arp");
                project = new CatapultProject();
                project.SourceUrl = basePath;

            }
            initController(project, packageController);

			bool success = false;
			// With no DestinationPath, the package controller's own dialog chooses the target when
			// there is an owner window. Without a window nothing is packaged: the message is
			// logged and false is returned.
			if (string.IsNullOrEmpty(options.DestinationPath)) {
				if (refw == null) {
					exec.LogOutput(ExporterStrings.Get(148, "Destination path not set for project export."));
				} else {
					success = packageController.RunDialog(refw);
                    packagePath = packageController.TargetUrl;
                }
			} else {
				IUrl targetPath;

                // The package file name depends on the mode. FolderNWTargetFolder uses
                // DestinationName's file name with arp. Otherwise it uses the exported project's
                // file name, or DestinationName's when there is no project, with PackageExtension.
                // Example: DestinationPath D:/Out, project T:/E/Book.<ext> and PackageExtension
                // zip give D:/Out/Book.zip.
                if (options.ExportType == ExportOutputType.FolderNWTargetFolder)
                {
                    targetPath = new Url(options.DestinationPath, UrlParseOptions.AllowNone,
                                UriKind.RelativeOrAbsolute).AddFile(
                                new Url(options.DestinationName, UrlParseOptions.AllowNone,
                                UriKind.RelativeOrAbsolute).GetFileName(), "arp");
                }
                else if (newProjectPath != null)
                {
                    targetPath = new Url(options.DestinationPath, UrlParseOptions.AllowNone,
                                UriKind.RelativeOrAbsolute).AddFile(
                                newProjectPath.GetFileName(), packageController.PackageExtension);
                }
                else
                {
						targetPath = new Url(options.DestinationPath, UrlParseOptions.AllowNone,
							UriKind.RelativeOrAbsolute).AddFile(
							new Url(options.DestinationName, UrlParseOptions.AllowNone,
							UriKind.RelativeOrAbsolute).GetFileName(), packageController.PackageExtension);
				}
				
				// With an owner window CreatePackage receives the window; otherwise it receives
				// exec for status and logging.
				if (refw == null) {
					success = packageController.CreatePackage(targetPath, exec);
				} else {
					success = packageController.CreatePackage(targetPath, refw);
				}
				packagePath = targetPath;
			}

			if (success) {
				// The non-short-circuit | evaluates both operands. The folder is passed to
				// SendFile when there is an owner window or openFolder is set.
				if (refw != null | openFolder)
				{ 
					FileSystem.Shared.SendFile("default", packagePath.ToFolder());
				}
                
                // The folder holding the exported project is deleted only after a successful
                // package; on failure it is left in place.
                if (newProjectPath != null)
                {
                    FileSystem.Shared.TryDeleteFolder(newProjectPath.ToFolder());
                }

            }
			return success;
		}

		/// <summary>
		/// Runs a whole export from options and returns whether it succeeded. ExportAllProjectFiles
		/// goes to ProcessExportingAllProjectFiles. Every other type collects files through a
		/// controller (on a progress dialog when ua has an owner window), renames the project file
		/// after DestinationName, and then packages the result, finalises a template, or hands the
		/// folder to SendFile.
		/// </summary>
		public static bool ProcessExportProjectOptions(
			ExportProjectOptions options,
			CatapultProject project,
			UserAssistent ua,
			IFilePackageCreator packageController,
            InitializePackageController initController,
			ExecContext context)
		{
			if (options.DestinationType == ExportProjectType.ExportAllProjectFiles) {
                    return ProcessExportingAllProjectFiles(
						options, project, ua, packageController, initController, context);
                }

			IUrl exportPath = null; // root url for export package, folder or browse
			// Only Folder and Template get a fixed root here. For Package and
			// FolderNWTargetFolder, exportPath stays null and the controller exports into a
			// temporary directory.
			if (options.ExportType == ExportOutputType.Folder) {
				exportPath = new Url(options.DestinationPath, UrlParseOptions.AllowNone,
					UriKind.RelativeOrAbsolute)
					.AddFolder(options.DestinationName);
			}

			else if (options.ExportType == ExportOutputType.Template) {
				exportPath = options.GetTemplateFolder();
			}

			string errorMessage = null;
            // An existing destination folder is deleted first, so files from an earlier export do
            // not mix into this one. If deletion fails, the run stops with false and reports the
            // file system's last exception text.
            if ((exportPath != null) && FileSystem.Shared.DoesDirectoryExist(exportPath) &&
                !FileSystem.Shared.TryDeleteFolder(exportPath)) {
				errorMessage = string.Format("{0}: {1}",
					ExporterStrings.Get(181, "Unable to delete the export path"),
					FileSystem.Shared.LastExceptionString);
				if (ua != null)	ua.ReportException(errorMessage);
                else if (context != null) context.LogException(errorMessage);
                return false;
			}

			IUrl newProjectPath = null;
			errorMessage = null;
			// errorMessage and newProjectPath are captured by the background lambda and read after
			// Run returns.
			if (ua != null && ua.Owner != null)
            {
				using (var dialog = new ThreadProgressDialog()) {
					dialog.InitLocalizedStrings();
					dialog.Text = ExporterStrings.Get(149, "Collecting Files...");
					dialog.BackgroundJob += (sender, e) => {
						newProjectPath = CollectFiles(project, options, ua,
							exportPath, dialog.ExecContext,
							ref errorMessage);
					};
					dialog.Run(ua.Owner);
				}
			}
            else
            {
                newProjectPath = CollectFiles(project, options, null,
							exportPath, context,
							ref errorMessage);
			}

			// Null means nothing was exported. Without an error message the failure is silent;
			// ExportTargetProject, for example, returns null without a message when the target has
			// no loadable master TOC.
			if (newProjectPath == null) {
				if (!string.IsNullOrEmpty(errorMessage)) {
					if (ua != null) {
						ua.ReportException(string.Format(
							ExporterStrings.Get(150, "Unable to export project: {0}"),
							errorMessage), ExporterStrings.Get(151, "Error"));
					} else {
						context.LogOutput(string.Format(ExporterStrings.Get(152, "Unable to export project: {0}"), errorMessage));
					}
				}
				return false;
			}
            
            // The project file is renamed after DestinationName, adding the project extension
            // unless the name already ends with it (ignoring case). Example: Book gives
            // <folder>/Book.<project extension>, while Book.<project extension> is used as given.
            // Nothing moves when the name already matches, in FolderNWTargetFolder mode, or for
            // templates.
            if ((options.ExportType != ExportOutputType.Template) && !string.IsNullOrEmpty(options.DestinationName)) {
                IUrl newName = null;
                if (!options.DestinationName.EndsWith(CatapultProject.Extension, StringComparison.OrdinalIgnoreCase)) {
                    newName = newProjectPath.ToFolder().AddFile(options.DestinationName, CatapultProject.Extension);
                }
                else
                {
                    newName = newProjectPath.ToFolder().AddFile(options.DestinationName);
                }
                
				if (!newProjectPath.EqualsNormalizedPlain(newName) &&
                    (options.ExportType != ExportOutputType.FolderNWTargetFolder))
                {
                    FileSystem.Shared.Move(newProjectPath, newName);
					newProjectPath = newName;
				}
			}
            
			bool success = true;
			// Package and FolderNWTargetFolder are packaged with the source project as fallback,
			// and Template is finalised. A plain folder export is passed to SendFile only with a
			// user assistant, and only when IsSharePointUrl is false for the destination.
			if (options.ExportType == ExportOutputType.Package || options.ExportType == ExportOutputType.FolderNWTargetFolder) {
				success = RunProjectPackageController(options, project, ua != null ? ua.Owner : null,
					packageController, initController, context, newProjectPath, false);

			} else if (options.ExportType == ExportOutputType.Template) {
				success = ProcessExportProjectTemplate(options, newProjectPath);
			}
			else if (ua != null && !FileSystem.Shared.IsSharePointUrl(exportPath)) {
				FileSystem.Shared.SendFile("default", exportPath);
			}
	
			return success;
		}

		/// <summary>
		/// Runs one selection export on a fresh controller. It returns the new project path, or
		/// null with errorMessage copied from ErrorMessage. The controller gets no user assistant
		/// even when ua is given, so a source-control-bound project is always unbound in the copy.
		/// </summary>
		private static IUrl CollectFiles(
			CatapultProject project,
			ExportProjectOptions options, UserAssistent ua, IUrl exportPath,
			ExecContext context, ref string errorMessage)
		{
			errorMessage = null;
			ExportProjectController procController = new ExportProjectController(project, options, null, exportPath, context);
			IUrl newProjectPath = procController.ProcessExportOptions();
			if (newProjectPath == null) errorMessage = procController.ErrorMessage;
			return newProjectPath;
		}

		private static bool ProcessExportingAllProjectFiles(
			ExportProjectOptions options, CatapultProject project, UserAssistent ua, IFilePackageCreator packageController,
            InitializePackageController initController, ExecContext exec)
		{
			IUrl exportPath = null;
			if (options.ExportType == ExportOutputType.Template) {
				exportPath = options.GetTemplateFolder();
			}
			else if (options.ExportType == ExportOutputType.Folder) exportPath = new Url(options.DestinationPath, UrlParseOptions.AllowNone,
				UriKind.RelativeOrAbsolute).AddFolder(options.DestinationName);
			else if (options.ExportType == ExportOutputType.Package || options.ExportType == ExportOutputType.FolderNWTargetFolder) {
				// Package outputs go to a temporary directory named after DestinationName. The
				// package step deletes that directory after a successful package.
				exportPath = Url.GenerateTemporaryDirectory(options.DestinationName);
			}

            if ((exportPath != null) && FileSystem.Shared.DoesDirectoryExist(exportPath) && !FileSystem.Shared.TryDeleteFolder(exportPath)) {
				string errMsg = string.Format("{0}: {1}",
					ExporterStrings.Get(182, "Unable to delete the export path"),
					FileSystem.Shared.LastExceptionString);
				if (ua != null) ua.ReportException(errMsg);
				else if (exec != null) exec.LogException(errMsg);
				return false;
			}

			// The project file name comes from TemplateName for templates and DestinationName
			// otherwise. The project extension is added when missing, except in
			// FolderNWTargetFolder mode. Example: a Folder export named Book to D:/Out gives
			// D:/Out/Book/Book.<project extension>.
			IUrl exportProjectPath = null;
			if (options.ExportType == ExportOutputType.Template) {
				exportProjectPath = exportPath.AddFile(options.TemplateName);
			}
			else exportProjectPath = exportPath.AddFile(options.DestinationName);

			//make sure the project has extension
			if (exportProjectPath.Extension != CatapultProject.Extension && options.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
				exportProjectPath = exportProjectPath.AddExtension(CatapultProject.Extension);
			}

			// With a user assistant the copy runs on a progress dialog; otherwise it runs directly
			// and reports through exec.
			if (ua != null) {
				return ExportingAllProjectFilesUI(options, project, ua,
					exportPath, exportProjectPath, packageController, initController);
			} else {
				return ExportingAllProjectFiles(options, project,
					exportPath, exportProjectPath,
					packageController, initController, exec);
			}
		}

		/// <summary>
		/// Runs ExportingAllProjectFiles as the background job of a progress dialog. Exceptions are
		/// caught inside the job and reported after Run returns: through the application's
		/// exception controller when one exists, otherwise through ua. A dialog result other than
		/// OK returns false. On success, Folder and Template exports pass the project folder to
		/// SendFile unless IsSharePointUrl reports it.
		/// </summary>
		private static bool ExportingAllProjectFilesUI(ExportProjectOptions options,
			CatapultProject project, UserAssistent ua, IUrl exportPath,
            IUrl exportProjectPath, IFilePackageCreator packageController, InitializePackageController initController)
		{

            Exception exportException = null;
            bool exported = false;
            using (var dlg = new ThreadProgressDialog())
            {
                dlg.InitLocalizedStrings();
                dlg.Text = ExporterStrings.Get(153, "Copying Project...");

                dlg.DelayVisibility = true;
                dlg.BackgroundJob += (e, p) =>
                {
                    try
                    {
                        exported = ExportingAllProjectFiles(options,
                        project, exportPath, exportProjectPath, packageController, initController, dlg.ExecContext);
                    }
                    catch (Exception ex)
                    {
                        exportException = ex;
                    }
                };

                if (dlg.Run(ua.Owner) == DialogResult.OK)
                {
                    if (exportException != null)
                    {
                        if (Application.Shared.ExceptionController != null)
                        {
                            Application.Shared.ExceptionController.ReportException(ua.Owner, exportException);
                        }
                        else
                        {
                            ua.ReportException(exportException.Message);
                        }
                        return false;
                    }
                    else
                    {
                        if (options.ExportType != ExportOutputType.Package && 
                            options.ExportType != ExportOutputType.FolderNWTargetFolder
                            && !FileSystem.Shared.IsSharePointUrl(exportProjectPath))
                        {
                            FileSystem.Shared.SendFile("default", exportProjectPath.ToFolder());
                        }
                    }
                    return exported;
                }

                return false;
            }
        }

		/// <summary>
		/// Copies the project without any selection. Files matching targetPattern under the content
		/// folder are copied, plus (except in FolderNWTargetFolder mode) project data files outside
		/// the Users folder. The copy goes through a new controller's ExportNewProjectFiles, which
		/// still applies the snippet and variable conversions set in options. The project XML is
		/// then written, and Template, Folder or package post-processing runs.
		/// </summary>
		private static bool ExportingAllProjectFiles(ExportProjectOptions options, CatapultProject project,
            IUrl exportPath, IUrl exportProjectPath, IFilePackageCreator packageController,
            InitializePackageController initController, ExecContext exec, UserAssistent ua = null)
		{
            string targetPattern = "*";
            if (options.ExportType == ExportOutputType.FolderNWTargetFolder)
            {
                // In FolderNWTargetFolder mode only the supported image extensions are collected,
                // converted into a file pattern list.
                targetPattern = Url.ExtensionListToPatternList(FileExtensions.MetaioSupportedImageExtensionList);
            }
            
			UrlList contentFiles = FileSystem.Shared.CollectFiles(
				project.ContentFolder,
                targetPattern);

                UrlList projectFiles = options.ExportType == ExportOutputType.FolderNWTargetFolder ?
                    new UrlList() : FileSystem.Shared.CollectFiles(
					project.ProjectDataFolder, targetPattern);
    
                var fileTargets = new Dictionary<Url, Url>();
            foreach (var file in contentFiles) {
                // Same mapping rule as AddFileExport: the BaseUrl prefix is replaced by the export
                // root, or in FolderNWTargetFolder mode the file lands directly in the root.
                Url newFile = (Url)file.ToReplacedPrefix(project.BaseUrl, exportPath);
                if (options.ExportType == ExportOutputType.FolderNWTargetFolder)
                {
                    newFile = new Url(exportPath);
                    newFile = (Url)newFile.AddFile(file.GetFileNameAndExtension());
                }
                fileTargets.Add(file, newFile);
			}
			foreach (var file in projectFiles) {
				if (!project.UsersFolder.IsPrefixOf(file)) // Handles legacy project data being stored in the users folder
				{	
                    fileTargets.Add(file, (Url)file.ToReplacedPrefix(project.BaseUrl, exportPath));
				}
			}

			// A separate controller performs the writes because this method is static. It gets no
			// user assistant and uses exportPath as its root.
			ExportProjectController procController = new ExportProjectController(project, options, null, exportPath, exec);
			procController.ExportNewProjectFiles(fileTargets, options);

			exec.LogOutput(string.Format(ExporterStrings.Get(176, "Copying {0}"),
				project.SourceUrl.ToFileSystemPath()));
            
            // The project file is written from the source project's in-memory document rather than
            // copied from disk. FolderNWTargetFolder mode writes no project file.
            if (options.ExportType != ExportOutputType.FolderNWTargetFolder)
			    FileSystem.Shared.TryWriteToDisk(project.Document.OuterXml, exportProjectPath);
			exec.IncProgress(1);

			// The results of Template and Folder post-processing are not returned; only the
			// package step's result is passed back.
			if (options.ExportType == ExportOutputType.Template) {
				ProcessExportProjectTemplate(options, exportProjectPath);
			} else if (options.ExportType == ExportOutputType.Folder) {
				ProcessExportProjectFile(exportProjectPath);
			} else if (options.ExportType == ExportOutputType.Package || options.ExportType == ExportOutputType.FolderNWTargetFolder) {
				return ProcessExportProjectZip(options, exportProjectPath, ua, packageController, initController, exec);
			}
			return true;
		}
        
		/// <summary>
		/// Sets the template comment, strips central and source-control information, saves the
		/// project and deletes the Users folder.
		/// </summary>
		private static bool ProcessExportProjectTemplate(
			ExportProjectOptions options, IUrl projectPath)
		{
			// Loaded with LoadTemplate rather than Load. The comment property takes
			// TemplateDescription, and the method returns true in every case.
			using (var project = new CatapultProject()) {
				project.LoadTemplate(projectPath);
				project.SetProjectProperty("Comment", options.TemplateDescription);
                project.RemoveTorbeTraCentralInfo();
                if (project.SourceControlBound)
                {
					project.RemoveSourceControl(true);
                }
				project.Save();

				// Delete the Users folder to get rid of source control binding info.
				if (project.UsersFolder.DoesDirectoryExist()) {
					FileSystem.Shared.TryDeleteFolder(project.UsersFolder);
				}
			}

			return true;
		}

		/// <summary>
		/// Removes central info from an exported project and deletes its Users folder. Save is
		/// called only inside the source-control branch, after the provider is acquired and the
		/// binding removed. The method returns true in every case.
		/// </summary>
		private static bool ProcessExportProjectFile(IUrl projectPath)
		{
			using (var project = new CatapultProject()) {
				project.Load(projectPath);
				project.RemoveTorbeTraCentralInfo();

                if (project.SourceControlBound)
                {
                    project.AcquireSourceControlProvider(null);
					project.RemoveSourceControl(true);
					project.Save();
                }

				// Delete the Users folder to get rid of source control binding info.
				if (project.UsersFolder.DoesDirectoryExist()) {
					FileSystem.Shared.TryDeleteFolder(project.UsersFolder);
				}
			}

			return true;
		}

		/// <summary>
		/// Packages an already written project with no root project and openFolder set, so the
		/// destination folder is passed to SendFile on success even without an owner window.
		/// </summary>
		private static bool ProcessExportProjectZip(
			ExportProjectOptions options, IUrl projectPath,
			UserAssistent ua, IFilePackageCreator packageController,
            InitializePackageController initController, ExecContext exec)
		{

			return RunProjectPackageController(options, null,
				ua != null ? ua.Owner : null, packageController,
				initController, exec, projectPath, true);
		}


        #endregion

        #region moved


        /// <summary>
        /// Exports exactly the selected files plus their property files. Unlike the condition and
        /// tag exports, it collects no dependencies, references or glossaries. Project data
        /// selections are ignored in FolderNWTargetFolder mode, where only supported non-folder
        /// images are mapped.
        /// </summary>
        public IUrl ExportManualSelection(ExportProjectOptions options) {
			IUrl newProjectPath = mProject.SourceUrl.ToReplacedPrefix(mProject.BaseUrl, mExportPath);
			
			bool unbindProject = false;
			if (mProject.HasSourceControl())
            {
				if (mUA != null) {
					mUA.Format(ExporterStrings.Get(143, "The project is currently bound to source control.\n\n{0}\n\nWould you like to remove the binding information from the extracted copy of the project?"), new Uri(mProject.BaseUrl.NormalizedPlainPath).LocalPath);
					unbindProject = mUA.ConfirmYesNo();
				} else {
					ExecContext.LogOutput(ExporterStrings.Get(173, "The project is currently bound to source control. The source control bindings will be removed from the extracted copy of the project"));
					unbindProject = true;
				}
			}

			var fileTargets = new Dictionary<Url, Url>();
            // Capacity covers the content selection, plus the project data selection outside
            // FolderNWTargetFolder mode, matching the ranges added below.
            int numFiles = options.SelectedContentFiles.Count;
            if (options.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
                numFiles += options.SelectedProjectFiles.Count;
            }
			UrlList candidateFiles = new UrlList(numFiles);
			candidateFiles.AddRange(options.SelectedContentFiles);
            if (options.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
                candidateFiles.AddRange(options.SelectedProjectFiles);
            }

            ExecContext.SetStatus(ExporterStrings.Get(144, "Collecting files..."));
			ExecContext.LogOutput(ExporterStrings.Get(145, "Collecting files..."));
			ExecContext.SetProgress(0, candidateFiles.Count);
			foreach (var file in candidateFiles) {
                if ((options.ExportType != ExportOutputType.FolderNWTargetFolder) 
                 || (FileExtensions.MetaioSupportedImageExtensionList.Contains(file.Extension) && !file.IsFolderPath))
                {
				    AddFileExport(file, fileTargets);
				    ExecContext.IncProgress(1);
                }
			}

			// An empty selection, or one with no supported images in FolderNWTargetFolder mode,
			// returns null with ErrorMessage set.
			if (fileTargets.Count == 0) {
				mErrorMessage = ExporterStrings.Get(146, "No files were selected to export.");
				return null;
			}

            if (mOptions.ExportType != ExportOutputType.FolderNWTargetFolder)
            {
                FileSystem.Shared.TryCopyFile(mProject.SourceUrl, newProjectPath);
                CheckBuildFiles(newProjectPath, fileTargets);
            }

			ExportNewProjectFiles(fileTargets, options);
            if (mOptions.ExportType != ExportOutputType.FolderNWTargetFolder) SaveNewProjectFile(newProjectPath, unbindProject);
			return newProjectPath;
		}

        /// <summary>
        /// Writes each supported image to references/&lt;id&gt;/&lt;id&gt;.&lt;ext&gt;, inside the
        /// folder that ToOuterBaseUrl yields for its mapped destination, with a fresh 32-character
        /// id per file. It records each id with its extension, then writes project.xml and MANIFEST
        /// at the export root. Images that load as documents are saved from their XML; all others
        /// are copied byte for byte. Entries without a supported image extension are ignored.
        /// </summary>
        private void ExportNewARProjectFiles(Dictionary<Url, Url> fileTargets, ExportProjectOptions options)
        {
            Dictionary<string, string> idsToFileExtension = new Dictionary<string, string>();
            int patternCount = 0;
            foreach (var pair in fileTargets)
            {
                if (pair.Key.HasExtensionIn(FileExtensions.MetaioSupportedImageExtensionList))
                {
                    ExecContext.LogOutput(String.Format(ExporterStrings.Get(127, "Copying {0}"), pair.Key.ToFileSystemPath()));
                    CurrentExportFile = mProject.TryLoadFile(pair.Key);
                    // A new random id per image names both the folder and the file. Example: a.png
                    // with id X goes to <root>/references/X/X.png.
                    string uID = GenerateRandomID(32);
                    idsToFileExtension[uID] = pair.Key.Extension;
                    IUrl patternTargetUrl = pair.Value;
                    patternTargetUrl = patternTargetUrl.ToOuterBaseUrl();
                    patternTargetUrl = patternTargetUrl.AddFolder("references");
                    patternTargetUrl = patternTargetUrl.AddFolder(uID);
                    patternTargetUrl = patternTargetUrl.AddFile(uID);
                    patternTargetUrl = patternTargetUrl.AddExtension(pair.Key.Extension);
                    if ((CurrentExportFile == null) || (CurrentExportFile.Document == null))
                    {
                        FileSystem.Shared.TryCopyFile(pair.Key, patternTargetUrl);
                    }
                    else if (CurrentExportFile.XmlLoadException != null)
                    {
                        FileSystem.Shared.TryCopyFile(pair.Key, patternTargetUrl);
                    }
                    else
                    {
                        XmlDocumentWrapper.Save(CurrentExportFile.Document, patternTargetUrl);
                    }

                    ExecContext.IncProgress(1);
                    patternCount++;
                }
            }
            GenerateProjectXMLFile(mExportPath, idsToFileExtension);
            GenerateManifestFile(mExportPath);
        }



        /// <summary>
        /// Builds project.xml under targetUrl. It contains one reference element per id with fixed
        /// values, numbered pattern0, pattern1 and so on in dictionary enumeration order. These are
        /// followed by a single scenario holding one scene, each with a new random id, and fixed
        /// project-level settings.
        /// </summary>
        public void GenerateProjectXMLFile(IUrl targetUrl, Dictionary<string, string> ids)
        {
            IUrl projectXMLUrl = targetUrl.AddFile("project.xml");
            XmlDocument doc = new XmlDocument();
            doc.InnerXml = "<ar_project></ar_project>";
            XmlNode references = XmlNodeWrapper.AddChild(doc.DocumentElement, "references");
            int patternNameCount = 0;
            foreach (KeyValuePair<string, string> kvp in ids)
            {
                XmlNode newNode = XmlNodeWrapper.AddChild(references, "reference");
                XmlNodeWrapper.SetAttributeString(newNode, "type", "Planar Markerless Pattern");
                XmlNodeWrapper.AddChild(newNode, "id").InnerText = kvp.Key;
                XmlNodeWrapper.AddChild(newNode, "name");
                XmlNodeWrapper.AddChild(newNode, "arelName").InnerText = String.Format("pattern{0}", patternNameCount);
                XmlNodeWrapper.AddChild(newNode, "removability").InnerText = "Removable";
                // The path repeats the layout ExportNewARProjectFiles writes. Example: id X with
                // extension png gives references/X/X.png.
                XmlNodeWrapper.AddChild(newNode, "reference_file").InnerText = String.Format("references/{0}/{0}.{1}", kvp.Key, kvp.Value);
                XmlNodeWrapper.AddChild(newNode, "similarity_threshold").InnerText = "0.7";
                XmlNodeWrapper.AddChild(newNode, "keep_pose_for_number_of_frames").InnerText = "0";
                XmlNodeWrapper.AddChild(newNode, "gravity_assistance").InnerText = "0";
                XmlNodeWrapper.AddChild(newNode, "continue_lost_tracking_with_orientation_sensor").InnerText = "0";
                patternNameCount++;
            }

            XmlNode scenario = XmlNodeWrapper.AddChild(doc.DocumentElement, "scenario");
            XmlNodeWrapper.AddChild(scenario, "id").InnerText = GenerateRandomID(32);
            XmlNodeWrapper.AddChild(scenario, "name");
            XmlNodeWrapper.AddChild(scenario, "arelName").InnerText = "scenario";
            XmlNodeWrapper.AddChild(scenario, "removability").InnerText = "NotRemovable";
            XmlNodeWrapper.AddChild(scenario, "customGlobalScript");

            XmlNode scenes = XmlNodeWrapper.AddChild(scenario, "scenes");
            XmlNode scene = XmlNodeWrapper.AddChild(scenes, "scene");
            XmlNodeWrapper.AddChild(scene, "id").InnerText = GenerateRandomID(32);
            XmlNodeWrapper.AddChild(scene, "name");
            XmlNodeWrapper.AddChild(scene, "arelName").InnerText = "scene1";
            XmlNodeWrapper.AddChild(scene, "removability").InnerText = "NotRemovable";
            XmlNodeWrapper.AddChild(scene, "userMessage");
            XmlNodeWrapper.AddChild(scene, "previousSceneID");
            XmlNodeWrapper.AddChild(scene, "nextSceneID");
            XmlNodeWrapper.AddChild(scene, "backButtonID");
            XmlNodeWrapper.AddChild(scene, "nextButtonID");
            XmlNodeWrapper.AddChild(scene, "userMessageImageID");
            XmlNodeWrapper.AddChild(scene, "contents");
            XmlNodeWrapper.AddChild(scenario, "connections");


            XmlNodeWrapper.AddChild(doc.DocumentElement, "typeCounters");
            XmlNodeWrapper.AddChild(doc.DocumentElement, "script_libraries");
            XmlNodeWrapper.AddChild(doc.DocumentElement, "isWorkflowProject").InnerText = "false";
            XmlNodeWrapper.AddChild(doc.DocumentElement, "maxObjectsToDetectPerFrame").InnerText = "5";
            XmlNodeWrapper.AddChild(doc.DocumentElement, "maxObjectsToTrackInParallel").InnerText = "1";

            XmlDocumentWrapper.Save(doc, projectXMLUrl);
        }

        /// <summary>
        /// Creates or overwrites MANIFEST in targetUrl with three key:value lines. Lines end with
        /// "\n" whatever the platform's default newline is.
        /// </summary>
        public void GenerateManifestFile(IUrl targetUrl)
        {
            using (StreamWriter writer = new StreamWriter(targetUrl.AddFile("MANIFEST").ToFileSystemPath()))
            {
                writer.NewLine = "\n";
                writer.WriteLine("format:metaio AR project file");
                writer.WriteLine("version:11.0");
                writer.WriteLine("app_id:Example Help Author");
            }
        }

        /// <summary>
        /// Returns size characters drawn from the 62 letters and digits, each picked with the
        /// shared Url.mRandom modulo 62. For size 32 there are 62^32 possible ids; size 0 gives an
        /// empty string.
        /// </summary>
        public string GenerateRandomID(int size)
        {
            const string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var charArray = new char[size];
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] =
                    characters[Url.mRandom.Next() % characters.Length];
            }

            return new string(charArray);
        }

        #region exporting a target file

        /// <summary>
        /// Rewrites the href, src and movie attributes and the style links of node, then recurses
        /// into child elements only, so text and comment nodes are never visited.
        /// </summary>
        private void MakeRelativeLinks(IUrl baseUrl, IUrl topicUrl, XmlNode node)
        {
            MakeRelativeLinks(baseUrl, topicUrl, node, "href");
            MakeRelativeLinks(baseUrl, topicUrl, node, "src");
            MakeRelativeLinks(baseUrl, topicUrl, node, "movie");
            MakeRelativeStyleLinks(baseUrl, topicUrl, node);

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (!(childNode is XmlElement)) continue;
                MakeRelativeLinks(baseUrl, topicUrl, childNode);
            }
        }

        /// <summary>
        /// Leaves the attribute unchanged when it is empty, uses an app reference scheme, points to
        /// an external file (except under the mczip scheme) or names a missing file. Otherwise it
        /// stores the link relative to topicUrl.
        /// </summary>
        private void MakeRelativeLinks(IUrl baseUrl, IUrl topicUrl, XmlNode node, string prop)
        {
            string url = XmlNodeWrapper.GetAttributeString(node, prop);
            if (String.IsNullOrEmpty(url)) return;
            if (Url.HasAppReferenceScheme(url))
                return;

            Url newurl = new Url(baseUrl, url);
            if (newurl.Scheme != "mczip")
            {
                if (newurl.IsExternalFile) return;
            }

            if (!newurl.DoesFileExist()) { return; }

            IUrl targetUrl = newurl.ToRelativeFile(topicUrl);
            XmlNodeWrapper.SetAttribute(node, prop, targetUrl.ToString());
        }

        /// <summary>
        /// Parses the style attribute's CSS links relative to baseUrl. The attribute is rewritten
        /// only when at least one link was made relative, so unchanged styles keep their original
        /// text.
        /// </summary>
        private void MakeRelativeStyleLinks(IUrl baseUrl, IUrl topicUrl, XmlNode node)
        {
            string text = XmlNodeWrapper.GetAttributeString(node, "style");
            if (String.IsNullOrEmpty(text)) return;
            if (Url.HasAppReferenceScheme(text))
                return;
            using (CssLinkManager mgr = CssLinkManager.Create(baseUrl, text))
            {
                mgr.Parse();
                if (mgr.ToRelativeFileLinks(topicUrl) > 0)
                {
                    string newstyle = mgr.TokenCollection.ToString();
                    XmlNodeWrapper.SetAttribute(node, "style", newstyle);
                }
            }
        }

        /// <summary>
        /// True when root itself or any ancestor is named p. The walk ends at the node whose
        /// ParentNode is null.
        /// </summary>
        private bool IsRootInPTag(XmlNode root)
        {
            bool found = false;
            for (XmlNode cnode = root; cnode != null; cnode = cnode.ParentNode)
            {
                if (cnode.Name == "p")
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Exports one target: its conditioned TOC topics, everything the target references, micro
        /// content when supported, and all their dependencies. It then writes the files and points
        /// the new project's master TOC, page layout and stylesheet at the exported copies.
        /// </summary>
        public IUrl ExportTargetProject(ExportProjectOptions options)
        {
            if (options.TargetPath == null)
            {
                mErrorMessage = ExporterStrings.Get(183, "Target path not set in the export file");
                ExecContext.LogOutput(mErrorMessage);
                return null;
            }
            // A relative TargetPath is resolved against the project's TargetFolder.
            Url targetpath = options.TargetPath.ToAbsolute(mProject.TargetFolder);

            ExecContext.LogOutput(string.Format(ExporterStrings.Get(156,
                "Exporting files from target: {0}"), targetpath.ToFileSystemPath()));

            Dictionary<Url, Url> fileTargets = new Dictionary<Url, Url>();
            CatapultTargetFile targetFile = mProject.TryLoadTarget(targetpath);
            if (targetFile == null)
            {
                mErrorMessage = ExporterStrings.Get(157, "Unable to load target");
                ExecContext.LogOutput(mErrorMessage);
                return null;
            }

            // Setting Target switches variable lookups during flattening to the target's variable
            // definitions and system attributes.
            this.Target = targetFile;

            CatapultTocFile origTocFile = targetFile.LoadMasterToc();
            // A target without a loadable master TOC returns null without setting ErrorMessage.
            if (origTocFile == null) return null;

            IUrl newProjectPath = mProject.SourceUrl.ToReplacedPrefix(mProject.BaseUrl, mExportPath);
            bool unbindProject = false;
            if (mProject.HasSourceControl())
            {
                if (mUA != null)
                {
                    mUA.Format(ExporterStrings.Get(158, "The project is currently bound to source control.\n\n{0}\n\nWould you like to remove the binding information from the extracted copy of the project?"), new Uri(targetFile.SourceUrl.NormalizedPlainPath).LocalPath);
                    unbindProject = mUA.ConfirmYesNo();
                }
                else
                {
                    ExecContext.LogOutput(ExporterStrings.Get(178, "The project is currently bound to source control. The source control bindings will be removed from the extracted copy of the project"));
                    unbindProject = true;
                }
            }

            ConditionApplyer conditionApplier =
                new ConditionApplyer(targetFile.LookupAttribute("ConditionTagExpression"), mProject.GetConditionTags());
            conditionApplier.ExecContext = this.ExecContext;
            // The TOC is conditioned on a clone, so the loaded original stays unchanged. The
            // clone's entry order gives the candidate topics.
            CatapultTocFile conditionedToc = ApplyConditions(origTocFile, conditionApplier);
            UrlList tocOrder = CollectTocOrder(conditionedToc.Document.DocumentElement);
            UrlDictionary references = new UrlDictionary();
            using (var dc = new DependencyComputer(mProject, SnippetManager.Instance, ImageManager.Instance)) {

                // The project file and the target file are references themselves.
                // AddReferencedFiles therefore maps the project file to newProjectPath, which is
                // why no separate copy precedes SaveNewProjectFile here.
                references.AddUnique((Url)mProject.SourceUrl);
                references.AddUnique((Url)targetFile.SourceUrl);
                dc.CollectReferences((Url)targetFile.SourceUrl, references, conditionApplier);
                CollectReferencedContent(targetFile, dc, references, conditionApplier);
                ExecContext.SetStatus(ExporterStrings.Get(159, "Collecting TOC topics..."));
                ExecContext.LogOutput(ExporterStrings.Get(160, "Collecting TOC topics..."));
                ExecContext.SetProgress(0, tocOrder.Count);
                // Passing targetFile lets AddFiles leave topic dependencies out for printer-based
                // targets.
                AddFiles(tocOrder, references, fileTargets, dc, conditionApplier, targetFile);

                if (targetFile.SupportsMicroContent)
                {
                    AddMicroContent(references, fileTargets, dc, conditionApplier, targetFile);
                }
            }
            ExecContext.SetStatus(ExporterStrings.Get(161, "Collecting references..."));

            ExecContext.LogOutput(ExporterStrings.Get(162, "Collecting references..."));
            ExecContext.SetProgress(0, references.Count);
            AddReferencedFiles(references, fileTargets, conditionApplier);
            if (fileTargets.Count == 0)
            {
                mErrorMessage = ExporterStrings.Get(163, "No files found from the selected target");
                return null;
            }

            // The destinations of the target's master page layout, stylesheet and TOC are looked
            // up in the map. A missing entry leaves null, and SaveNewProjectFile then keeps or
            // resets the copied project's own setting.
            Url masterPageLayout = mProject.GetMasterPageLayoutUrl(targetFile) as Url;
            Url masterStylesheet = mProject.GetMasterStylesheetUrl(targetFile) as Url;
            Url finalPageLayout = null;
            Url finalCss = null;
            Url finalToc = null;
            fileTargets.TryGetValue((Url)origTocFile.SourceUrl, out finalToc);

            if (masterPageLayout != null)
            {
                fileTargets.TryGetValue(masterPageLayout, out finalPageLayout);
            }

            if (masterStylesheet != null)
            {
                fileTargets.TryGetValue(masterStylesheet, out finalCss);
            }

            // The conditioned TOC is written in place of the source TOC, and conditions apply to
            // every document written.
            ExportNewProjectFiles(fileTargets, options, conditionedToc, conditionApplier);
                SaveNewProjectFile(newProjectPath,
                    unbindProject, finalToc, finalPageLayout, finalCss);
            return newProjectPath;
        }




        /// <summary>
        /// Runs the collection half of ExportTargetProject and returns the source-to-destination
        /// map without writing anything. It returns null when TargetPath is missing, the target or
        /// its TOC cannot be loaded, or nothing was collected. Unlike the export, it passes no
        /// target to AddFiles, so printer-based targets keep topic dependencies, and it collects no
        /// micro content. It still sets Target.
        /// </summary>
        public Dictionary<Url, Url> FindAllTargetReferences(ExportProjectOptions options)
        {
            if (options.TargetPath == null)
            {
                return null;
            }
            Url targetpath = options.TargetPath.ToAbsolute(mProject.TargetFolder);
            Dictionary<Url, Url> fileTargets = new Dictionary<Url, Url>();
            CatapultTargetFile targetFile = mProject.TryLoadTarget(targetpath);
            if (targetFile == null)
            {
                return null;
            }

            this.Target = targetFile;

            CatapultTocFile tocFile = targetFile.LoadMasterToc();

            if (tocFile == null) return null;

            ConditionApplyer conditionApplier =
                new ConditionApplyer(targetFile.LookupAttribute("ConditionTagExpression"), mProject.GetConditionTags());
            conditionApplier.ExecContext = this.ExecContext;
            CatapultTocFile conditionedToc = ApplyConditions(tocFile, conditionApplier);

            UrlList tocOrder = CollectTocOrder(conditionedToc.Document.DocumentElement);
            UrlDictionary references = new UrlDictionary();
            using (var dc = new DependencyComputer(mProject, SnippetManager.Instance, ImageManager.Instance)) {
                references.AddUnique((Url)mProject.SourceUrl);
                references.AddUnique((Url)targetFile.SourceUrl);
                dc.CollectReferences((Url)targetFile.SourceUrl, references, conditionApplier);
                CollectReferencedContent(targetFile, dc, references, conditionApplier);

                AddFiles(tocOrder, references, fileTargets, dc, conditionApplier);
            }

            AddReferencedFiles(references, fileTargets, conditionApplier);
            if (fileTargets.Count == 0)
            {
                return null;
            }

            return fileTargets;
        }

        /// <summary>
        /// Copies one target and the content it references into exportPath, replacing mExportPath
        /// so destinations are built under it. The expression filters dependency and content
        /// collection. AddReferencedFiles then maps the references with no condition or tag filter,
        /// and files are written with mOptions, which is null when called from
        /// ProcessExportProjectMissingFileOptions.
        /// </summary>
        public void CopyTarget(CatapultTargetFile target, IUrl exportPath, string expression)
        {
            mExportPath = exportPath;

            UrlDictionary references = new UrlDictionary();
            Dictionary<Url, Url> fileTargets = new Dictionary<Url, Url>();
            ConditionApplyer conditions =
                new ConditionApplyer(expression, mProject.GetConditionTags());
            conditions.ExecContext = this.ExecContext;
            using (var dc = new DependencyComputer(mProject, SnippetManager.Instance, ImageManager.Instance)) {
                references.AddUnique((Url)target.SourceUrl);
                dc.CollectReferences((Url)target.SourceUrl, references, conditions);
                CollectReferencedContent(target, dc, references, conditions);
            }

            ExecContext.SetStatus(ExporterStrings.Get(164, "Collecting references..."));
            ExecContext.LogOutput(ExporterStrings.Get(165, "Collecting references..."));
            ExecContext.SetProgress(0, references.Count);
            AddReferencedFiles(references, fileTargets);

            ExportNewProjectFiles(fileTargets, mOptions);
        }

        /// <summary>
        /// Returns a conditioned copy. The document is deep-cloned before conditions are applied
        /// and the file object is shallow-cloned, so the original TOC's document is not changed.
        /// SourceUrl is kept so the copy still matches the original's key in fileTargets.
        /// </summary>
        public CatapultTocFile ApplyConditions(CatapultTocFile file, ConditionApplyer conditions)
        {
            XmlDocument doc = ApplyConditions(file.Document, conditions);
            var newTocFile = (CatapultTocFile) file.ShallowClone();
            newTocFile.Document = doc;
            newTocFile.SourceUrl = file.SourceUrl;
            return newTocFile;
        }

        private XmlDocument ApplyConditions(XmlDocument doc, ConditionApplyer conditions)
        {
            XmlDocument newDoc = (XmlDocument)doc.CloneNode(true);
            
            conditions.ApplyConditions(newDoc);


            return newDoc;
        }

        /// <summary>
        /// Returns the path-only URLs of TocEntry descendants with a non-empty Link that resolves
        /// under the content or project data folder. Entries come in the order the lookup yields
        /// them, and duplicates are kept. The optional file-tag and condition filters drop entries,
        /// and an exception while computing conditions drops the entry instead of failing the
        /// export.
        /// </summary>
        public UrlList CollectTocOrder(
            XmlNode entry,
            ConditionApplyer conditionApplier = null,
            FileTagApplier fileTagApplier = null)
        {
            UrlList tocOrder = new UrlList();
            var tocEntries = XmlNodeWrapper.LookupDescendantsWithAttribute(entry, "TocEntry", "Link");
            foreach (XmlNode tocEntry in tocEntries)
            {
                string link = XmlNodeWrapper.GetAttributeString(tocEntry, "Link");
                if (string.IsNullOrEmpty(link)) continue;

                IUrl file = ResolveLink(link);
                if (file.HasExtensionIn(CatapultTopicFile.ExtensionList)
                    && mProject.ContentFolder.IsPrefixOf(file)
                    || mProject.ContentFolder.IsPrefixOf(file)
                    || mProject.ProjectDataFolder.IsPrefixOf(file))
                {
                    Url newFile = file.ToPathOnly();
                    bool include = true;
                    if (fileTagApplier != null)
                    {
                        StringList fileTags = mProject.GetFileTagsForFile(newFile);
                        if (fileTagApplier.Exclude(fileTags))
                        {
                            include = false;
                        }
                    }
                    if (conditionApplier != null)
                    {
                        try
                        {
                            StringList conditions = mConditionComputer.TryGetAllConditionsForFile(newFile);
                            if ((conditionApplier != null && conditionApplier.Exclude(conditions, false)))
                            {
                                include = false;
                            }
                        }
                        catch (Exception)
                        {
                            include = false;
                        }
                    }
                    if (include)
                    {
                        tocOrder.Add(newFile);
                    }
                }
            }
            return tocOrder;
        }

        /// <summary>
        /// Adds to content every file the target needs besides body topics, with dependencies
        /// collected through dc under the given conditions. Browse sequences are skipped for
        /// printer-based targets.
        /// </summary>
        public void CollectReferencedContent(CatapultTargetFile targetFile, DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            GetTocFile(targetFile, dc, content, conditions);
            GetPageLayoutFile(targetFile, dc, content, conditions);
            GetStylesheet(targetFile, dc, content, conditions);
            GetBrandingStylesheet(targetFile, dc, content, conditions);
            GetSkinFile(targetFile, dc, content, conditions);
            GetAliasFile(targetFile, dc, content, conditions);
            GetSearchFilter(targetFile, dc, content, conditions);
            if (!targetFile.IsPrinterBased)
                GetBrowseSequence(targetFile, dc, content, conditions);
            GetDefaultTopic(targetFile, dc, content, conditions);
            GetGlossaryFiles(targetFile, dc, content, conditions);
            GetMasterPage(targetFile, dc, content, conditions);

        }

        /// <summary>
        /// Adds the target's master TOC URL, then loads the TOC, falling back to the project's
        /// master TOC when the target's cannot be loaded. It conditions a copy, strips links to
        /// excluded files and adds each remaining linked file. Neither the TOC nor its topics get
        /// dependency collection in this method.
        /// </summary>
        private void GetTocFile(CatapultTargetFile targetFile,
            DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            Url url = mProject.GetMasterTocUrl(targetFile) as Url;
            if (url != null)
            {
                content.AddUnique(url);
                CatapultTocFile tocFile = mProject.TryLoadToc(url);
                if (tocFile == null)
                {
                    IUrl defaultMasterTocUrl = mProject.GetMasterTocUrl();
                    tocFile = mProject.TryLoadToc(defaultMasterTocUrl);
                }

                CatapultTocFile conditionedToc = GetConditionedCatapultFile(tocFile, conditions);
                RemoveConditionedTOCLinks(conditionedToc, conditions);
                UrlList tocOrder = CollectTocOrder(conditionedToc.Document.DocumentElement, conditions);
                foreach (Url tocFileUrl in tocOrder)
                {
                    content.AddUnique(tocFileUrl);
                }
            }
        }

        /// <summary>
        /// Adds the page layout the project resolves for the target, plus the files that layout
        /// references.
        /// </summary>
        private void GetPageLayoutFile(CatapultTargetFile targetFile,
            DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            Url url = mProject.GetMasterPageLayoutUrl(targetFile) as Url;
            if (url != null)
            {
                content.AddUnique(url);
                dc.CollectReferences(url, content, conditions);
            }
        }

        private void GetStylesheet(CatapultTargetFile targetFile,
            DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // Adds the stylesheet GetMasterOrFirstStylesheetUrl resolves for the target, plus its
            // dependencies; nothing is added when it returns null.
            Url url = mProject.GetMasterOrFirstStylesheetUrl(targetFile) as Url;
            if (url != null)
            {
                content.AddUnique(url);
                dc.CollectReferences(url, content, conditions);
            }
        }

        private void GetBrandingStylesheet(CatapultTargetFile targetFile,
            DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // Adds the branding stylesheet resolved for the target, plus its dependencies; nothing
            // is added when it returns null.
            Url url = mProject.GetBrandingStylesheetUrl(targetFile) as Url;
            if (url != null)
            {
                content.AddUnique(url);
                dc.CollectReferences(url, content, conditions);
            }
        }


        private void GetSkinFile(CatapultTargetFile targetFile,
            DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // skin is not exported for print-based, DITA or clean XHTML targets
            if (targetFile.IsPrinterBased || targetFile.IsDita
                 || targetFile.Type == "CleanXHTML") return;
            
            // The skin comes from the target's Skin attribute or, failing that, from the first
            // compatible project skin.
            Url url = GetTargetDefaultSkinUrl(targetFile) as Url;
            if (url != null)
            {
                content.AddUnique(url);
                dc.CollectReferences(url, content, conditions);
            }
        }

        /// <summary>
        /// Adds the target's alias file and every header file that shares at least one id with the
        /// alias map. Dependencies of the alias and header files are collected only for
        /// WebHelp-based targets.
        /// </summary>
        private void GetAliasFile(
            CatapultTargetFile targetFile, DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            CatapultAliasFile aliasFile = targetFile.LoadAliasFile();
            if (aliasFile != null)
            {
                content.AddUnique((Url)aliasFile.SourceUrl);
                if (targetFile.IsWebHelpBased) {
                    dc.CollectReferences((Url)aliasFile.SourceUrl, content, conditions);
                }

                foreach (Url headerFile in mProject.CollectHeaderFiles())
                {
                    CatapultHeaderFile headerCatapultFile = mProject.TryLoadHeaderFile(headerFile);
                    if (headerCatapultFile != null) {
                        bool match = false;
                        // A single id shared between the header file's IdLineMap and the alias's
                        // IdToTopicMap is enough to include the header file.
                        foreach (string key in headerCatapultFile.IdLineMap.Keys.ToList()) {
                            if (aliasFile.IdToTopicMap.ContainsKey(key)) {
                                match = true;
                                break;
                            }
                        }

                        if (match) {
                            content.AddUnique(headerFile);
                            if (targetFile.IsWebHelpBased)
                            {
                                dc.CollectReferences(headerFile, content, conditions);
                            }
                        }
                    }
                }
            }
        }

        private void GetSearchFilter(
            CatapultTargetFile targetFile, DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // Adds the target's search filter set, plus its dependencies, when the target has one.
            var resources = targetFile.GetSearchFilterSet();
            if (resources != null)
            {
                content.AddUnique((Url)resources.SourceUrl);
                dc.CollectReferences((Url)resources.SourceUrl, content, conditions);
            }
        }

        private void GetDefaultTopic(
            CatapultTargetFile targetFile, DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // DefaultUrl is resolved relative to the target and added, with its dependencies, only
            // when the file exists.
            string url = targetFile.LookupAttribute("DefaultUrl");
            if (!string.IsNullOrEmpty(url)) {
				IUrl file = targetFile.ResolveLocalLink(url, false);
                if (file != null && file.DoesFileExist()) {
                    content.AddUnique((Url)file);
                    dc.CollectReferences((Url)file, content, conditions);
                }
            }
        }

        private void GetBrowseSequence(
            CatapultTargetFile targetFile, DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // Adds the browse sequence and its dependencies. CollectReferencedContent does not
            // call this for printer-based targets.
            CatapultBrowseSequenceFile browseSeqFile = targetFile.LoadBrowseSequence();
            if (browseSeqFile != null)
            {
                content.AddUnique((Url)browseSeqFile.SourceUrl);
                dc.CollectReferences((Url)browseSeqFile.SourceUrl, content, conditions);
            }
        }

        private void GetGlossaryFiles(
            CatapultTargetFile targetFile, DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // Every glossary the target names is added with its dependencies. Existence is not
            // checked here; AddReferencedFiles later skips missing files.
            foreach (Url glossaryUrl in targetFile.GetGlossaries())
            {
                content.AddUnique(glossaryUrl);
                dc.CollectReferences(glossaryUrl, content, conditions);
            }
        }

        private void GetMasterPage(
            CatapultTargetFile targetFile, DependencyComputer dc, UrlDictionary content, ConditionApplyer conditions)
        {
            // Only a MasterPage attribute read through LookupLocalAttribute is considered. A
            // resolved, non-empty URL is added without checking that the file exists.
            string url = targetFile.LookupLocalAttribute("MasterPage");
            if (!string.IsNullOrEmpty(url))
            {
                IUrl file = ResolveLink(url);
                if (file != null && !file.IsEmpty)
                {
                    content.AddUnique((Url)file);
                    dc.CollectReferences((Url)file, content, conditions);
                }
            }
        }
        /// <summary>
        /// An explicit Skin attribute is resolved as a project link and used even if its type does
        /// not match the target. Otherwise the first compatible project skin is used, or null when
        /// none is compatible.
        /// </summary>
        private IUrl GetTargetDefaultSkinUrl(CatapultTargetFile targetFile)
        {
            string skinSrc = targetFile.LookupAttribute("Skin");
            IUrl defaultSkinFile = null;

            if (skinSrc != null)
            {
                defaultSkinFile = ResolveLink(skinSrc);
            }
            else
            {
                UrlList skins = mProject.CollectSkins();
                //filter out incompatible skin types
                for (int i = skins.Count - 1; i >= 0; i--)
                {
                    // Removing from the end keeps the indexes of the entries still to be checked
                    // valid.
                    if (!CheckIfCompatibleSkin(targetFile, skins[i])) skins.RemoveAt(i);
                }

                if (skins != null && skins.Count > 0)
                {
                    defaultSkinFile = skins[0];
                }
            }

            return defaultSkinFile;
        }

        /// <summary>
        /// WebHelp2 and WebHelpMobile targets need a skin whose SkinType name equals the target
        /// type. Every other target type needs a Flare skin.
        /// </summary>
        private bool CheckIfCompatibleSkin(CatapultTargetFile targetFile, IUrl skinUrl)
        {
            CatapultSkinFile newSkin = mProject.TryLoadSkin(skinUrl);
            if (targetFile.Type == "WebHelp2" || targetFile.Type == "WebHelpMobile")
            {
                if (targetFile.Type != newSkin.SkinType.ToString())
                    return false;
            }
            else if (newSkin.SkinType != SkinType.Flare)
            {
                return false;
            }
            return true;
        }
        private IUrl ResolveLink(string src)
        {
            // Links are resolved against the project, not against a particular file, so relative
            // links resolve from the project's point of view.
            return mProject.ResolveLocalLink(src);
        }



        /// <summary>
        /// Deep-clones the document before applying conditions, so the caller's document keeps its
        /// content.
        /// </summary>
        private XmlDocument GetConditionedXmlDocument(XmlDocument doc, ConditionApplyer conditionApplier)
        {
            XmlDocument newdoc = (XmlDocument) doc.CloneNode(true);
            conditionApplier.ApplyConditions(newdoc);
            return newdoc;
        }

        /// <summary>
        /// Generic form of ApplyConditions: a shallow-cloned file object carrying the conditioned
        /// document and the original SourceUrl.
        /// </summary>
        private T GetConditionedCatapultFile<T>(T file, ConditionApplyer conditionApplier) where T : CatapultFile
        {
            XmlDocument newDoc = GetConditionedXmlDocument(file.Document, conditionApplier);
            var newCatapultFile = (T)file.ShallowClone();
            newCatapultFile.Document = newDoc;
            newCatapultFile.SourceUrl = file.SourceUrl;
            return newCatapultFile;
        }

        /// <summary>
        /// Removes the Link attribute from each TocEntry whose existing local target is excluded by
        /// the conditions. The entry and its children stay in the TOC, but no longer point to the
        /// excluded file. A null condition applier leaves the TOC unchanged.
        /// </summary>
        private void RemoveConditionedTOCLinks(CatapultTocFile toc, ConditionApplyer conditions)
        {
            if (conditions == null) return;
            XmlNodeList entries = XmlNodeWrapper.LookupDecendants(toc.Document.DocumentElement, "TocEntry");
            foreach (XmlNode entry in entries)
            {
                string link = XmlNodeWrapper.GetAttributeString(entry, "Link", String.Empty);
                if (String.IsNullOrEmpty(link)) continue;
                Url orgLink = new Url(link, UrlParseOptions.AllowNone, UriKind.RelativeOrAbsolute);
                // Http links, and links that do not resolve to an existing file, are left as they
                // are.
                if (orgLink.IsHttp) continue;
                Url targetUrl = orgLink.ToResolved(mProject.BaseUrl, toc.SourceUrl);
                if (!targetUrl.DoesFileExist()) continue;
                StringList tags = mConditionComputer.TryGetAllConditionsForFile(targetUrl.ToPathOnly());
                if (conditions.Exclude(tags, false))
                {
                    XmlNodeWrapper.RemoveAttribute(entry, "Link");
                }
            }
        }

        #endregion

        #region refactor

        /// <summary>
        /// The target whose variables and system attributes are used while flattening. It is null
        /// for condition, tag and manual exports, in which case lookups go to the project.
        /// </summary>
        protected CatapultTargetFile Target { get; set; }

        /// <summary>
        /// Replaces variables in place throughout the subtree of root. It handles variable
        /// elements, attribute values and text nodes, and it tracks TocEntry links for the
        /// linked-file system variables.
        /// </summary>
        private void FlattenVariables(XmlNode root, IUrl url) {

            var childNodes = root.ChildNodes;
            // Children are walked from last to first because variable elements are replaced during
            // the loop. Replacing a later node leaves the indexes of the earlier, unvisited nodes
            // valid.
            for (int iChildNode = childNodes.Count - 1; iChildNode >= 0; iChildNode--) {
                XmlNode childNode = childNodes[iChildNode];

                if (childNode.NodeType == XmlNodeType.Element) {
                    var tocLink = CurrentExportFile as CatapultTocFile;
                    IUrl linkPath = null;
                    // Only TOC files push links, and only when the Link resolves. linkPath records
                    // whether a pop is owed after the subtree is processed.
                    if ((tocLink != null) && (childNode.Name == "TocEntry")) {
                        linkPath = ResolveLink(XmlNodeWrapper.GetAttributeString(childNode, "Link"));
                        if (linkPath != null) {
                            CurrentExportTOCLinkStack.Push(linkPath);
                        }
                    }
                    if (childNode.Name == "TorbeTra:variable") {
                        string varName = XmlNodeWrapper.GetAttributeString(childNode, "name");
                        if (string.IsNullOrEmpty(varName)) {
                            varName = XmlNodeWrapper.GetAttributeString(childNode, "xhtml:name");
                        }

                        // The variable name comes from name, or from xhtml:name when name is
                        // empty. Its value is written as the element's text. The element is then
                        // replaced by a span carrying the same style when a style attribute
                        // exists, otherwise through ReplaceChildWithClone with its inner XML.
                        if (varName != null) {
                            string value = ProcessVariable(varName, childNode, url);
                            childNode.InnerText = value;
                            string style = XmlNodeWrapper.GetAttributeString(childNode, "style");
                            if (style != null) {
                                XmlNode newNode = childNode.OwnerDocument.CreateElement("span");
                                newNode.InnerXml = childNode.InnerXml;
                                XmlNodeWrapper.SetAttribute(newNode, "style", style);
                                childNode.ParentNode.ReplaceChild(newNode, childNode);
                            } else {
                                XmlNodeWrapper.ReplaceChildWithClone(childNode, childNode.InnerXml);
                            }
                        }
                    }

                    // An attribute whose value starts with mcvariable: is replaced entirely by the
                    // variable's value; the 11-character prefix is cut off first, so
                    // mcvariable:Set.Name looks up Set.Name. All other attributes, and that case
                    // when the lookup gives null, get their inline [%=name%] markers replaced
                    // instead.
                    foreach (XmlAttribute childAttribute in childNode.Attributes) {
                        if (childAttribute.Value.StartsWith("mcvariable:"))
                        {
                            string attVarValue = childAttribute.Value.Substring(11);
                            string value = ProcessVariable(attVarValue, childNode, url);
                            if (value != null)
                            {
                                childAttribute.InnerText = value;
                                continue;
                            }
                        }

                        string newValue = ProcessVariableText(childAttribute.InnerText, childNode, url);
                        if (newValue != null && childAttribute.InnerText != newValue) {
                            childAttribute.InnerText = newValue;
                        }
                    }

                    // The recursion runs while this entry's link is on the stack, so nested
                    // variables see the innermost TocEntry's link. The pop then restores the outer
                    // entry's link.
                    FlattenVariables(childNode, url);
                    if (linkPath != null) {
                        CurrentExportTOCLinkStack.Pop();
                    }
                }
                else if (childNode.NodeType == XmlNodeType.Text) {
                    // Text nodes are rewritten only when replacement actually changed the text.
                    string value = ProcessVariableText(childNode.InnerText, childNode, url);
                    if (value != null && childNode.InnerText != value) {
                        childNode.InnerText = value;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces [%=name%] markers in text with their values, expanding markers inside values
        /// recursively. processedVariables holds the names being expanded on the current path, so a
        /// value that refers back to its own name is not expanded again. Example: for "A
        /// [%=Set.Name%] B", start is 2 and end is 13, so the name is Substring(5, 8) = "Set.Name".
        /// The scan then resumes at index 15 on " B", finds no marker and returns.
        /// </summary>
        private string ProcessVariableText(string text, XmlNode node, IUrl url, HashSet<string> processedVariables = null) {
            if (text == null) return text;
            if (processedVariables == null) {
                processedVariables = new HashSet<string>();
            }

            string varText = text;
            while (true) {
                int start = varText.IndexOf("[%=");
                if (start == -1) return text;
                int end = varText.IndexOf("%]");
                if (end == -1) return text;
                string varName = varText.Substring(start + 3, end - start - 3);
                if (!string.IsNullOrEmpty(varName) && !processedVariables.Contains(varName)) {
                    string value = ProcessVariable(varName, node, url);
                    // A value equal to its own name is not substituted. An unknown name comes back
                    // from ProcessVariable as an Undefined variable marker, which differs from the
                    // name and is therefore substituted.
                    if (value != varName) {
                        processedVariables.Add(varName);
                        value = ProcessVariableText(value, node, url, processedVariables);
                        processedVariables.Remove(varName);


                        // The marker text is rebuilt by VariableFormatter, and Replace swaps every
                        // occurrence in text. Repeats of one marker are therefore handled at its
                        // first match.
                        string formattedVar = VariableFormatter.FormatTextVariable(varName);
                        text = text.Replace(formattedVar, value);
                    }
                }

                // The scan continues past %] in the shrinking copy varText, while replacements go
                // into text. Positions are therefore always taken from the unmodified input, never
                // from replaced values.
                end += 2;
                if (varText.Length - end <= 0) return text;
                varText = varText.Substring(end, varText.Length - end);
            }
        }

        /// <summary>
        /// Never returns null. A null name gives an empty string, and an unknown variable gives a
        /// bracketed Undefined variable marker that stays visible in the output.
        /// </summary>
        private string ProcessVariable(string text, XmlNode node, IUrl url) {
            if (text == null) {
                return string.Empty;
            }

            string varText = LookupVariable(text, node, url);
            if (varText == null) {
                return "[[[" + ExporterStrings.Get(166, "Undefined variable ") + text + "]]]";
            }

            return varText;
        }

        /// <summary>
        /// Splits the full name into variable set id and name. The System set goes to
        /// LookupSystemVariable. Otherwise the target's definitions are searched by set and name
        /// when Target is set, and the project's by full name when it is not. OutputFile and
        /// VariableNode are assigned before FormattedValue is read, so the definition carries the
        /// current file and node.
        /// </summary>
        private string LookupVariable(string fullname, XmlNode node, IUrl url) {
            string variableSetId;
            string name;
            VariableFormatter.SplitLongVariable(fullname, out variableSetId, out name);
            if (variableSetId == "System") {
                return LookupSystemVariable(name);
            }

            if (Target == null) {
                VariableDefinition varDef = mProject.LookupVariable(fullname);
                if (varDef != null) {
                    varDef.OutputFile = url;
                    varDef.VariableNode = node;
                    return varDef.FormattedValue;
                }
            } else {
                VariableDefinition varDef = Target.LookupVariable(variableSetId, name);
                if (varDef != null) {
                    varDef.OutputFile = url;
                    varDef.VariableNode = node;
                    return varDef.FormattedValue;
                }
            }

            return null;
        }

        /// <summary>
        /// When Target is null, the project's value is returned first if it has one. The named
        /// cases below then read target attributes, the current export file or the TOC link stack.
        /// Any other name falls back to the project's system variable.
        /// </summary>
        private string LookupSystemVariable(string name) {
            string temp;
            if (Target == null) {
                temp = mProject.LookupSystemVariable(name);
                if (temp != null) return temp;
            }

            // HomeUrl, Jump1Url and Jump2Url fall back to DefaultUrl through a recursive call,
            // which in turn falls back to the project's value. Jump1Text and Jump2Text fall back
            // to an empty string.
            if (name == "DefaultUrl") {
                temp = Target.LookupAttribute("DefaultUrl");
                return temp != null ? temp : mProject.LookupSystemVariable(name);
            }

            if (name == "HomeUrl") {
                temp = Target.LookupAttribute("HomeUrl");
                return temp != null ? temp : LookupSystemVariable("DefaultUrl");
            }

            if (name == "Jump1Url") {
                temp = Target.LookupAttribute("Jump1Url");
                return temp != null ? temp : LookupSystemVariable("DefaultUrl");
            }

            if (name == "Jump2Url") {
                temp = Target.LookupAttribute("Jump2Url");
                return temp != null ? temp : LookupSystemVariable("DefaultUrl");
            }

            if (name == "Jump1Text") {
                temp = Target.LookupAttribute("Jump1Text");
                return temp != null ? temp : "";
            }

            if (name == "Jump2Text") {
                temp = Target.LookupAttribute("Jump2Text");
                return temp != null ? temp : "";
            }

            // For a topic, the title comes from GetTopicTitle, then from the file name, then from
            // FileTitle. Outside a topic, printer-based targets get null and all other targets get
            // a not-defined message.
            if (name == "Title") {

                if (CurrentExportFile != null && CurrentExportTopicFile != null)
                {
                    CatapultTopicFile topicFile = CurrentExportTopicFile;
                    string result = GetTopicTitle(topicFile, CurrentExportFile.SourceUrl);
                    if (string.IsNullOrEmpty(result)) {
                        result = CurrentExportFile.SourceUrl.GetFileName();
                    }

                    return !string.IsNullOrEmpty(result) ? result : topicFile.FileTitle;
                } 
                else
                {
                    if (Target != null && Target.IsPrinterBased)
                        return null;
                    else
                        return ExporterStrings.Get(167, "<The variable System.Title is not defined in this context>");
                }
            }

            // All three linked variables need a TocEntry link on the stack whose extension is not
            // blank. Otherwise they produce a bracketed Missing Linked File marker naming the
            // variable.
            if (name == "LinkedTitle" || name == "LinkedFile" || name == "LinkedHeader") {
                if (CurrentExportTOCLinkStack.Count == 0) {
                    return ExporterStrings.Get(199, "[[[Missing Linked File ") + name + "]]]";
                }

                if (CurrentExportTOCLinkStack.Peek().Extension.IsNullOrWhiteSpace()) {
                    return ExporterStrings.Get(256, "[[[Missing Linked File ") + name + "]]]";
                }
            }

            // LinkedTitle is the computed title of the innermost TOC link. The same non-empty
            // stack check guards LinkedFile and LinkedHeader below.
            if (name == "LinkedTitle") {
                return (CurrentExportTOCLinkStack != null && CurrentExportTOCLinkStack.Count > 0) ? 
                    mProject.ComputeTopicTitle(CurrentExportTOCLinkStack.Peek(), true) : null;
            }

            // SourceFile is the current file's name. Without a current file, printer-based targets
            // get null and all other targets get a not-defined message.
            if (name == "SourceFile") {
                if (CurrentExportFile != null) {
                    return CurrentExportFile.SourceUrl.Name;
                } else {
                    if (Target != null && Target.IsPrinterBased)
                        return null;
                    else 
                        return ExporterStrings.Get(168, "<The variable System.SourceFile is not defined in this context>");
                }
            }

            if (name == "LinkedFile") {
                return (CurrentExportTOCLinkStack != null && CurrentExportTOCLinkStack.Count > 0) ? 
                    CurrentExportTOCLinkStack.Peek().NameWithoutExtension : null;
            }

            if (name == "GlossaryTitle") {
                return mProject.LookupSystemVariable(name);
            }

            if (name == "LinkedHeader") {
                return (CurrentExportTOCLinkStack != null && CurrentExportTOCLinkStack.Count > 0) ?
                	CatapultProject.ComputeLinkedSystemVariable(CurrentExportTOCLinkStack.Peek(), name, mProject) : null;
            }

            // PageCount prefers the book page count attribute over the page count attribute of the
            // current topic. It gives "1" when the current file is not a topic or neither
            // attribute is set.
            if (name == "PageCount") {
                if (CurrentExportFile != null && CurrentExportTopicFile != null) {
                    //first, check for a bookpagecount
                    string value = CurrentExportTopicFile.LookupAttribute("TorbeTra:bookPageCount");
                    if (value != null) return value;

                    value = CurrentExportTopicFile.LookupAttribute("TorbeTra:pageCount");
                    if (value != null) return value;
                }

                return "1";
            }

            // BookPageCount reads only the book page count attribute and defaults to "1".
            if (name == "BookPageCount") {
                if (CurrentExportFile != null && CurrentExportTopicFile != null) {
                    string value = CurrentExportTopicFile.LookupAttribute("TorbeTra:bookPageCount");
                    if (value != null) return value;
                }

                return "1";
            }

            // Names not handled above, and every name when Target is null and the project returned
            // nothing, end with the project's system variable lookup.
            return mProject.LookupSystemVariable(name);
        }

        /// <summary>
        /// A null topic file yields the file name of path; otherwise the title is searched in the
        /// document.
        /// </summary>
        private string GetTopicTitle(CatapultTopicFile file, IUrl path) {
            return file == null ? path.GetFileName() : LookupTopicTitle(file);
        }

        /// <summary>
        /// Searches the topic for the first non-empty title element, then h1 through h6 in that
        /// order, and falls back to the file name. A file without a loaded XML root also yields the
        /// file name.
        /// </summary>
        private string LookupTopicTitle(CatapultTopicFile file) {
            if (file.XmlRoot == null) {
                return file.SourceUrl.GetFileName();
            }

            XmlNode title = XmlNodeWrapper.LookupDecendant(file.XmlRoot, "title");
            if (title != null && !string.IsNullOrEmpty(title.InnerText)) {
                return title.InnerText;
            }

            XmlNode h1 = XmlNodeWrapper.LookupDecendant(file.XmlRoot, "h1");
            if (h1 != null && !string.IsNullOrEmpty(h1.InnerText)) {
                return h1.InnerText;
            }

            XmlNode h2 = XmlNodeWrapper.LookupDecendant(file.XmlRoot, "h2");
            if (h2 != null && !string.IsNullOrEmpty(h2.InnerText)) {
                return h2.InnerText;
            }

            XmlNode h3 = XmlNodeWrapper.LookupDecendant(file.XmlRoot, "h3");
            if (h3 != null && !string.IsNullOrEmpty(h3.InnerText)) {
                return h3.InnerText;
            }

            XmlNode h4 = XmlNodeWrapper.LookupDecendant(file.XmlRoot, "h4");
            if (h4 != null && !string.IsNullOrEmpty(h4.InnerText)) {
                return h4.InnerText;
            }

            XmlNode h5 = XmlNodeWrapper.LookupDecendant(file.XmlRoot, "h5");
            if (h5 != null && !string.IsNullOrEmpty(h5.InnerText)) {
                return h5.InnerText;
            }

            XmlNode h6 = XmlNodeWrapper.LookupDecendant(file.XmlRoot, "h6");
            if (h6 != null && !string.IsNullOrEmpty(h6.InnerText)) {
                return h6.InnerText;
            }

            return file.SourceUrl.GetFileName();
        }
        #endregion
    }
        #endregion
}
