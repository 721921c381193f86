using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultMarkdownImportUserInterfaceKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace Cli.Catapult
{
    /// <summary>
    /// Markdown import (023's engine run by 037's controller), as the import wizard's Finish runs
    /// it: the settings come from the options or the import file's defaults, with the style maps
    /// the wizard's styles page starts with, and the import runs through 037's controller wrapper
    /// without dialogs (a command-line build).
    /// </summary>
    public partial class Program
    {
        private void AddMarkdownCommands()
        {
            _commands.Add(new Command("import markdown", "import markdown <file.md>... --project <project-file> [--new] [Key=Value ...]",
                S.Get(600, "Imports Markdown files (or re-imports a saved import file) into a project, or into a new one with --new."), ImportMarkdownAsync));
        }

        private async Task<int> ImportMarkdownAsync(string[] args, CancellationToken cancellationToken)
        {
            var options = new Dictionary<string, string> { ["--project"] = null };
            var settings = new List<KeyValuePair<string, string>>();
            var sources = ParseArguments(args, options, settings, "--new");
            bool newProject = options.ContainsKey("--new");
            if (sources.Count == 0 || options["--project"] == null)
                throw new CommandException(S.Get(601, "Usage: catapult import markdown <file.md>... --project <project-file> [--new] [Key=Value ...]"));
            var project = ImportProject(options["--project"], newProject, !newProject, S.Get(602, "No project at {0} (use --new to create it)."));

            // A saved import file is imported again with its own sources, settings and the files
            // its last run produced; Markdown files start a new import file.
            var importFile = new CatapultImportMarkdownFile();
            bool reimport = sources.Count == 1 && new Url(sources[0]).HasExtensionIn(CatapultImportMarkdownFile.Extension);
            if (reimport)
                importFile.Load(new Url(Path.GetFullPath(sources[0])));
            else
            {
                foreach (string source in sources)
                    importFile.Files.AddUnique(new Url(Path.GetFullPath(source)));
                SetDefaultStyleMaps(importFile);
            }
            foreach (var setting in settings)
            {
                if (setting.Key == nameof(CatapultImportMarkdownFile.NewTopicStyles))
                    importFile.NewTopicStyles = new ValueStringList(setting.Value.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
                else if (!importFile.TrySetSetting(setting.Key, ImportSettingValue(importFile, setting)))
                    throw new CommandException(string.Format(S.Get(603, "The import has no setting '{0}' that takes '{1}'."), setting.Key, setting.Value));
            }

            var propertyBag = new PropertyBag();
            PrepareImportHost(propertyBag, project, newProject);

            var execContext = new ExecContext();
            var wrapper = new UnattendedMarkdownImport(propertyBag, execContext, importFile, newProject);
            try
            {
                if (!await wrapper.DoImportAsync(newProject))
                {
                    Console.Error.WriteLine(S.Get(604, "The import did not complete."));
                    return 1;
                }
            }
            catch (LogEntryException e)
            {
                Console.Error.WriteLine(string.Format(S.Get(605, "Error {0}: {1} ({2})"), e.LogEntry.ErrorID, e.LogEntry.Message, e.LogEntry.File));
                return 1;
            }
            finally
            {
                wrapper.CleanUp();
            }
            return PrintImported(S.Get(606, "Imported {0} file(s) into {1}"), importFile, project, execContext);
        }

        /// <summary>
        /// Splits a command's arguments: an option named in <paramref name="options"/> takes the
        /// next argument as its value there, one of <paramref name="switches"/> is entered there
        /// with no value, Key=Value arguments go to <paramref name="settings"/>, and the rest are
        /// returned in their order.
        /// </summary>
        private static List<string> ParseArguments(string[] args, Dictionary<string, string> options, List<KeyValuePair<string, string>> settings, params string[] switches)
        {
            var rest = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (switches.Contains(args[i]))
                    options[args[i]] = null;
                else if (options.ContainsKey(args[i]) && i + 1 < args.Length)
                    options[args[i]] = args[++i];
                else if (args[i].IndexOf('=') > 0)
                    settings.Add(new KeyValuePair<string, string>(args[i].Substring(0, args[i].IndexOf('=')), args[i].Substring(args[i].IndexOf('=') + 1)));
                else
                    rest.Add(args[i]);
            }
            return rest;
        }

        /// <summary>
        /// The project an import goes into; where it must exist and doesn't, the command fails
        /// with <paramref name="noProject"/> ({0} the project file). A new project is made as
        /// &lt;folder&gt;/&lt;name&gt;/&lt;name&gt;.flprj (the wizard's folder and name): a file
        /// given outside a folder of its name, or where a project file already is, is refused
        /// before anything is written.
        /// </summary>
        private static Url ImportProject(string projectFile, bool newProject, bool mustExist, string noProject)
        {
            var project = new Url(Path.GetFullPath(projectFile));
            if (mustExist && !project.DoesFileExist())
                throw new CommandException(string.Format(noProject, project.ToFileSystemPath()));
            if (newProject && Path.GetFileName(Path.GetDirectoryName(project.ToFileSystemPath())) != project.NameWithoutExtension)
                throw new CommandException(string.Format(S.Get(607, "A new project is made in a folder of its own name: {0} is not in a folder named {1}."), project.ToFileSystemPath(), project.NameWithoutExtension));
            if (newProject && project.DoesFileExist())
                throw new CommandException(string.Format(S.Get(608, "A project is already at {0}: a new project is not made over it."), project.ToFileSystemPath()));
            return project;
        }

        /// <summary>
        /// A setting's value as the wizard gives it: a relative path in a setting that names a
        /// file (a Url setting such as TableStyleSheet, which the wizard's file picker fills) is
        /// made absolute against the working folder, so that a re-import from elsewhere finds it.
        /// </summary>
        private static string ImportSettingValue(CatapultImportFile importFile, KeyValuePair<string, string> setting)
        {
            bool namesFile = importFile.GetType().GetProperties().Any(p => p.PropertyType == typeof(Url) && string.Equals(p.Name, setting.Key, StringComparison.OrdinalIgnoreCase));
            return namesFile && setting.Value.Length > 0 && new Url(setting.Value).IsRelative ? Path.GetFullPath(setting.Value) : setting.Value;
        }

        /// <summary>
        /// Prints the files an import made below imported ({0} their count, {1} the project); 0
        /// when it reported no errors.
        /// </summary>
        private static int PrintImported(string imported, CatapultImportFile importFile, Url project, ExecContext execContext)
        {
            Console.WriteLine(string.Format(imported, importFile.GeneratedFiles.Count, project.ToFileSystemPath()));
            foreach (var file in importFile.GeneratedFiles)
                Console.WriteLine("  " + file.Url.ToRelative(project.ToFolder()).ToUrl().OriginalString);
            return execContext.Exceptions.Count == 0 ? 0 : 1;
        }

        /// <summary>
        /// The host's part of an import: a command-line build (no dialog waits for a user) with an
        /// editor that has no project open; and the project's entries of the property bag as the
        /// wizard's importer view model fills them (HTML5 output).
        /// </summary>
        private static void PrepareImportHost(PropertyBag propertyBag, Url project, bool newProject)
        {
            GlobalVariables.IsMadbuild = true;
            UseEditorApplication();
            string folder = project.ToFolder().ToFileSystemPath();
            if (newProject)
            {
                propertyBag["attribute_Name"] = project.NameWithoutExtension;
                propertyBag["attribute_Folder"] = Path.GetDirectoryName(folder.TrimEnd('/', '\\'));
            }
            else
            {
                propertyBag["ExistingProjectName"] = project.NameWithoutExtension;
                propertyBag["ExistingProjectFolder"] = folder;
            }
            propertyBag["attribute_PrimaryTarget"] = $"/Project/Targets/HTML5.{CatapultTargetFile.Extension}";
        }

        /// <summary>
        /// The style maps the wizard's styles page starts with: 037's styles importer builds a
        /// group for each category from the Markdown tags it supports, auto-mapped, and the import
        /// file takes the groups' mappings and new-topic styles (MarkdownImporterViewModel's
        /// ProcessFilesAsync and UpdateImportDocument).
        /// </summary>
        public static void SetDefaultStyleMaps(CatapultImportMarkdownFile importFile)
        {
            using (var styles = new MarkdownStylesImporter(importFile, null, false))
            {
                styles.StyleGroups.Clear();
                styles.GenerateStyleGroup<ImportBlockStyle>(importFile.Stylesheet, styles.DefaultBlockStyles.Keys.ToList(), StyleCategory.Paragraph);
                styles.GenerateStyleGroup<ImportCssStyle>(importFile.Stylesheet, styles.DefaultListStyles.Keys.ToList(), StyleCategory.List);
                styles.GenerateStyleGroup<ImportCssStyle>(importFile.Stylesheet, styles.DefaultDefinitionListStyles.Keys.ToList(), StyleCategory.DefinitionList);
                styles.GenerateStyleGroup<ImportInlineStyle>(importFile.Stylesheet, styles.DefaultInlineStyles.Keys.ToList(), StyleCategory.Character);
                importFile.NewTopicStyles = styles.GetNewTopicStyles();
                importFile.BlockStyles = (Dictionary<string, string>)styles.GetMappedStyles(StyleCategory.Paragraph);
                importFile.InlineStyles = (Dictionary<string, string>)styles.GetMappedStyles(StyleCategory.Character);
                importFile.ListStyles = (Dictionary<string, string>)styles.GetMappedStyles(StyleCategory.List);
                importFile.DefinitionListStyles = (Dictionary<string, string>)styles.GetMappedStyles(StyleCategory.DefinitionList);
            }
        }

        /// <summary>
        /// 037's controller wrapper with controllers that show no dialog.
        /// </summary>
        private class UnattendedMarkdownImport : MarkdownImporterControllerWrapper
        {
            public UnattendedMarkdownImport(PropertyBag propertyBag, ExecContext execContext, CatapultImportMarkdownFile importFile, bool isNewProject)
                : base(propertyBag, execContext, importFile, isNewProject)
            {
            }

            protected override IImporterController CreateImporterController(ExecContext execContext)
            {
                var controller = (MarkdownImporterController)base.CreateImporterController(execContext);
                controller.RunWithoutUI = true;
                return controller;
            }
        }
    }
}
