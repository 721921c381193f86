/*
 * Markdown importer view model, bound to a CatapultImportMarkdownFile. It exposes table stylesheet
 * and resource-folder options and maps Markdown styles into style groups. InitAsync scans the
 * source files. ProcessFilesAsync builds four style groups, for paragraph, list, definition list
 * and character, from the styles importer's default keys, once files exist and no groups do.
 * Changes to the import file's stylesheet or style maps rebuild the matching groups in place.
 * Before import, UpdateImportDocument writes the mapped styles back as string dictionaries, and
 * saving records the recent folder and stylesheet paths.
 */
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
	public class MarkdownImporterViewModel : ImporterViewModel, IStylesImporterProvider
	{
		public override DocumentType DocumentType => DocumentType.Markdown;

		/// <summary>
		/// This is null when ImportFile is another type, and the members below dereference it
		/// without checks.
		/// </summary>
		public CatapultImportMarkdownFile ImportDocument => ImportFile as CatapultImportMarkdownFile;

		public MarkdownImporterController MarkdownImporterController => ImporterControllerWrapper?.ImporterController as MarkdownImporterController;

		public override string FileFilter => S.Get("/Strings/ImportKit/markdown/filter_markdownDocuments", "Markdown Documents (*.md)|*.md");

		public IStylesImporter StylesImporter { get; set; }

		/// <summary>
		/// Recent table stylesheet paths, saved under the key held in _ctrlTableStyleSheets.
		/// </summary>
		public StringList TableStyleSheets { get; set; } = new StringList();

		private List<TableStyleOption> _tableStyleOptions;
		public List<TableStyleOption> TableStyleOptions
		{
			get
			{
				// The list is built on first access, and the same instance is returned after that.
				if (_tableStyleOptions == null)
				{
					_tableStyleOptions = new List<TableStyleOption>
					{
						TableStyleOption.UseDefault,
						TableStyleOption.UseCustom
					};
				}
				return _tableStyleOptions;
			}
		}

		public bool EnableCreateNewStylesheet
		{
			get
			{
				// A new project always allows it; otherwise the current project must have a master
				// stylesheet URL.
				if (ImportAsNewProject)
					return true;

				if (CurrentProject != null && CurrentProject.GetMasterStylesheetUrl() != null)
					return true;

				return false;
			}
		}

		public bool ImportToProjectResourcesFolder
		{
			get
			{
				// Any value other than SpecifiedFolder counts as project resources, including
				// null.
				return ImportDocument.ImportResourcesLocation != ImportResourcesLocation.SpecifiedFolder.ToString();
			}
			set
			{
				// Setting false writes nothing; only the side set to true changes the location, as
				// with a radio pair.
				if (value)
					ImportDocument.ImportResourcesLocation = ImportResourcesLocation.ProjectResourcesLocation.ToString();
			}
		}

		public bool ImportToSpecificResourcesFolder
		{
			get
			{
				return ImportDocument.ImportResourcesLocation == ImportResourcesLocation.SpecifiedFolder.ToString();
			}
			set
			{
				if (value)
					ImportDocument.ImportResourcesLocation = ImportResourcesLocation.SpecifiedFolder.ToString();
			}
		}

		/// <summary>
		/// Keys for the saved recent lists, equal to the property names.
		/// </summary>
		string _ctrlStylesheets = nameof(Stylesheets);
		string _ctrlTableStyleSheets = nameof(TableStyleSheets);

		///////////////////////////////////////////////////////////////////////////////////

		public MarkdownImporterViewModel(IImportFile importFile, PropertyBag propertyBag, bool openedFromEditor, bool isNewProject = true, bool isInNewProjectWizard = false)
			: base(importFile, propertyBag, openedFromEditor, isNewProject, isInNewProjectWizard)
		{
			// TempFolder is passed as null when the controller wrapper or its controller is
			// absent.
			StylesImporter = new MarkdownStylesImporter(importFile, ImporterControllerWrapper?.ImporterController?.TempFolder, openedFromEditor);

			// The subscription happens only when the file raises change notifications; otherwise
			// document edits never rebuild style groups.
			if (importFile is System.ComponentModel.INotifyPropertyChanged)
			{
				(importFile as System.ComponentModel.INotifyPropertyChanged).PropertyChanged += ImportFile_PropertyChanged;
			}
		}

		public override async Task InitAsync()
		{
			await ScanSourceFilesAsync();
		}

		protected override void CreateImporterControllerWrapper(bool importAsNewProject = true)
		{
			ImporterControllerWrapper = new MarkdownImporterControllerWrapper(PropertyBag, ExecContext, ImportDocument, importAsNewProject);
		}

		protected override void InitializeDefaultValues()
		{
			FileTypeHeader = MarkdownWizardStrings.MarkdownFiles;

			base.InitializeDefaultValues();

			// Recent stylesheets are appended from the saved list under the same key that
			// SaveToRegistry writes.
			Stylesheets.AddRange(GetControl(_ctrlStylesheets));
		}

		public override async Task<bool> DoImportAsync()
		{
			// With no files, the method returns false before touching the document, so the caller
			// treats the import as failed.
			if (ImportFile.Files.Count == 0)
				return false;

			// The style mappings must be in the document before the base import reads it.
			UpdateImportDocument();

			return await base.DoImportAsync();
		}

		protected override Task ProcessFilesAsync()
		{
			// The guard skips this when groups already exist, so calling it again leaves the
			// current groups untouched.
			if ((StyleGroups.Count == 0) && (ImportDocument.Files.Count > 0))
			{
				//classes initially unnassigned
				MarkdownStylesImporter stylesImporter = StylesImporter as MarkdownStylesImporter;
				// The importer's own groups are cleared before the four categories are
				// regenerated.
				StylesImporter.StyleGroups.Clear();
				List<string> styles;

				styles = stylesImporter.DefaultBlockStyles.Keys.ToList();
				StyleGroups.Add(GenerateStyleGroup<ImportBlockStyle>(styles, StyleCategory.Paragraph));

				styles = stylesImporter.DefaultListStyles.Keys.ToList();
				StyleGroups.Add(GenerateStyleGroup<ImportCssStyle>(styles, StyleCategory.List));

				styles = stylesImporter.DefaultDefinitionListStyles.Keys.ToList();
				StyleGroups.Add(GenerateStyleGroup<ImportCssStyle>(styles, StyleCategory.DefinitionList));

				styles = stylesImporter.DefaultInlineStyles.Keys.ToList();
				StyleGroups.Add(GenerateStyleGroup<ImportInlineStyle>(styles, StyleCategory.Character));
			}

			return Task.CompletedTask;
		}

		private StyleGroup GenerateStyleGroup<T>(List<string> usedStyles, StyleCategory elementType) where T : ImportCssStyle, new()
		{
			// Groups are generated against the document's current Stylesheet and recorded through
			// OperationManager.
			StyleGroup styleGroup = StylesImporter.GenerateStyleGroup<T>(ImportDocument.Stylesheet, usedStyles, elementType, OperationManager);

			return styleGroup;
		}

		public void UpdateImportDocument()
		{
			// A new project clears ImportFolder to null; otherwise the folder is kept.
			ImportDocument.ImportFolder = ImportAsNewProject ? null : ImportDocument.ImportFolder;
			ImportDocument.NewTopicStyles = StylesImporter.GetNewTopicStyles();

			ImportDocument.BlockStyles = ToDictionary(StylesImporter.GetMappedStyles(StyleCategory.Paragraph));
			ImportDocument.InlineStyles = ToDictionary(StylesImporter.GetMappedStyles(StyleCategory.Character));
			ImportDocument.ListStyles = ToDictionary(StylesImporter.GetMappedStyles(StyleCategory.List));
			ImportDocument.DefinitionListStyles = ToDictionary(StylesImporter.GetMappedStyles(StyleCategory.DefinitionList));
		}

		public Dictionary<string, string> ToDictionary(object obj)
		{
			// A JSON round trip turns any mapped-styles object into a string dictionary; an object
			// serializing to {"h1":"Heading1"} yields one entry. It only works when the object
			// serializes to a flat JSON object.
			return JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(obj));
		}

		private void ImportFile_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// A stylesheet change affects all four categories, while each style map change
				// regenerates only its own category.
				case nameof(ImportDocument.Stylesheet):
					RegenerateStyles(StyleCategory.Paragraph);
					RegenerateStyles(StyleCategory.Character);
					RegenerateStyles(StyleCategory.List);
					RegenerateStyles(StyleCategory.DefinitionList);
					break;
				case nameof(ImportDocument.BlockStyles):
					RegenerateStyles(StyleCategory.Paragraph);
					break;
				case nameof(ImportDocument.InlineStyles):
					RegenerateStyles(StyleCategory.Character);
					break;
				case nameof(ImportDocument.ListStyles):
					RegenerateStyles(StyleCategory.List);
					break;
				case nameof(ImportDocument.DefinitionListStyles):
					RegenerateStyles(StyleCategory.DefinitionList);
					break;
			}
		}

		private void RegenerateStyles(StyleCategory elementType)
		{
			// Picks the style class and default keys for each category; any other category gets an
			// empty StyleGroup.
			StyleGroup GenerateGroup(StyleCategory category)
			{
				MarkdownStylesImporter stylesImporter = StylesImporter as MarkdownStylesImporter;
				switch (category)
				{
					case StyleCategory.Paragraph:
						return GenerateStyleGroup<ImportBlockStyle>(stylesImporter.DefaultBlockStyles.Keys.ToList(), elementType);
					case StyleCategory.Character:
						return GenerateStyleGroup<ImportInlineStyle>(stylesImporter.DefaultInlineStyles.Keys.ToList(), elementType);
					case StyleCategory.List:
						return GenerateStyleGroup<ImportCssStyle>(stylesImporter.DefaultListStyles.Keys.ToList(), elementType);
					case StyleCategory.DefinitionList:
						return GenerateStyleGroup<ImportCssStyle>(stylesImporter.DefaultDefinitionListStyles.Keys.ToList(), elementType);
				}

				return new StyleGroup();
			}

			StyleGroup styleGroup = GenerateGroup(elementType);
			// The new group replaces the old one at the same index, so the order is kept: a
			// Character group at index 3 stays at index 3. A missing category is appended at the
			// end.
			StyleGroup existingGroup = System.Linq.Enumerable.FirstOrDefault(StyleGroups, x => x.StyleCategory == elementType);
			int index = 0;

			if (existingGroup != null)
			{
				index = StyleGroups.IndexOf(existingGroup);
				StyleGroups.Remove(existingGroup);

				StyleGroups.Insert(index, styleGroup);
			}
			else
			{
				StyleGroups.Add(styleGroup);
			}
		}

		public override void Save()
		{
			// Saving only persists the settings to the registry.
			SaveToRegistry();
		}

		protected override void SaveToRegistry()
		{
			base.SaveToRegistry();

			// The current folder and stylesheet paths are moved to the front of their recent
			// lists; a null stylesheet yields a null path.
			InsertRecentAtStartOfList(ImportFolders, nameof(ImportFolders), ImportDocument.ImportFolder);
			InsertRecentAtStartOfList(Stylesheets, _ctrlStylesheets, ImportDocument.Stylesheet?.ToFileSystemPath());
			InsertRecentAtStartOfList(TableStyleSheets, _ctrlTableStyleSheets, ImportDocument.TableStyleSheet?.ToFileSystemPath());
		}
	}
}
