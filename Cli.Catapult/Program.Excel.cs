/*
 * Runs Excel workbook work from the command line: a headless import into a project, two dialogs
 * driven from the console, and a two-step extraction and replacement of a workbook's texts. The
 * import builds or loads a CatapultImportExcelFile and applies the Key=Value settings, sending
 * slash keys to the registry. It then scans and imports through ExcelImport, whose CleanUp always
 * runs afterwards. The dialog commands hook the window's Shown event to play the user's part,
 * print what they see and close the window. ExtractRuns numbers texts in one order, so "excel
 * replace" numbers match "excel runs" numbers for the same workbook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CatapultImportWpfKit;
using TELTATRO.CatapultMsExcelImportUserInterfaceKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CommonInterfacesKit.Translation;
using TELTATRO.CoreKit;
using TELTATRO.MsExcelKit;

namespace Cli.Catapult
{
    /// <summary>
    /// Excel import (003's engine run by 041's controller, through 007 or 021 as the setting
    /// Office/DontUseExcel picks), the term-mapping dialog and the translation round trip of 007.
    /// </summary>
    public partial class Program
    {
        /// <summary>
        /// Each command has a name, a usage line, a description and a handler; the synchronous
        /// handlers are wrapped in Task.FromResult so that every command fits the same asynchronous
        /// signature.
        /// </summary>
        private void AddExcelCommands()
        {
            _commands.Add(new Command("import excel", "import excel <workbook.xlsx>... --project <project-file> [--new] [Key=Value ...]",
                S.Get(1100, "Imports Excel workbooks (or re-imports a saved import file) into a project, or into a new one with --new."), ImportExcelAsync));
            _commands.Add(new Command("dialog excel-term-mapping", "dialog excel-term-mapping <workbook>",
                S.Get(1101, "Shows the column mapping dialog for the workbook's first sheet and prints the mapping it returns."), (args, ct) => Task.FromResult(ExcelTermMapping(args))));
            _commands.Add(new Command("dialog excel-import", "dialog excel-import <workbook.xlsx>... [Office/DontUseExcel=true]",
                S.Get(1180, "Opens the Excel import wizard (it checks for Excel first), enters the workbooks on its source files page, scans them and goes through its pages to the Filters page; prints each page, the scanned sheets and the Filters tree, then cancels."), (args, ct) => Task.FromResult(ExcelImportWizard(args))));
            _commands.Add(new Command("excel runs", "excel runs <workbook>",
                S.Get(1102, "Lists the workbook's translatable texts (cells, comments, headers, footers, sheet names), numbered."), (args, ct) => Task.FromResult(ExcelRuns(args))));
            _commands.Add(new Command("excel replace", "excel replace <workbook> <translations> <out.xlsx>",
                S.Get(1103, "Writes a copy of the workbook with the texts replaced ('<number><TAB><text>' lines, numbers as 'excel runs' lists them)."), (args, ct) => Task.FromResult(ExcelReplace(args))));
        }

        private async Task<int> ImportExcelAsync(string[] args, CancellationToken cancellationToken)
        {
            // "--project" is preset to null so the usage check below can tell when no project path
            // was given; "--new" is handed over as a flag and tested with ContainsKey.
            var options = new Dictionary<string, string> { ["--project"] = null };
            var settings = new List<KeyValuePair<string, string>>();
            var sources = ParseArguments(args, options, settings, "--new");
            bool newProject = options.ContainsKey("--new");
            // At least one source and a project path are both required; otherwise the usage text
            // is raised as the error.
            if (sources.Count == 0 || options["--project"] == null)
                throw new CommandException(S.Get(1104, "Usage: catapult import excel <workbook.xlsx>... --project <project-file> [--new] [Key=Value ...]"));
            var project = ImportProject(options["--project"], newProject, !newProject, S.Get(1105, "No project at {0} (use --new to create it)."));

            // A saved import file runs again with its workbooks, settings and last run's files;
            // workbooks start a new import file with the wizard's defaults.
            var importFile = new CatapultImportExcelFile();
            // Defaults are set first, so a new import starts from them; in the reimport case Load
            // then reads the saved file into the same object.
            importFile.SetDefaults();
            // Reimport needs exactly one source with the import-file extension; given two
            // arguments, an import file among them is added like any workbook.
            bool reimport = sources.Count == 1 && new Url(sources[0]).HasExtensionIn(CatapultImportExcelFile.Extension);
            if (reimport)
                importFile.Load(new Url(Path.GetFullPath(sources[0])));
            else
            {
                // Paths are made absolute against the current folder before AddUnique, so a
                // workbook named twice, even as different relative paths to the same file, is
                // added once.
                foreach (string source in sources)
                    importFile.Files.AddUnique(new Url(Path.GetFullPath(source)));
            }
            // Settings are applied after loading or adding the workbooks, so a value given on the
            // command line overrides the one in a saved import file.
            foreach (var setting in settings)
            {
                // "Office/DontUseExcel=true" is the program's option (Options > General, "Import
                // Excel Files Without MS Office"), kept in the registry; the rest are the import's.
                if (setting.Key.LastIndexOf('/') > 0)
                    SetProgramOption(setting.Key, setting.Value);
                else if (!importFile.TrySetSetting(setting.Key, ImportSettingValue(importFile, setting)))
                    throw new CommandException(string.Format(S.Get(1106, "The import has no setting '{0}' that takes '{1}'."), setting.Key, setting.Value));
            }

            var propertyBag = new PropertyBag();
            PrepareImportHost(propertyBag, project, newProject);

            var execContext = new ExecContext();
            // Reimport is set before scanning because ScanSourceFiles and WriteImportDocument both
            // branch on it.
            var import = new ExcelImport(propertyBag, execContext, importFile, newProject) { Reimport = reimport };
            try
            {
                // Prints which reader the registry option selects, after any option from the
                // command line was written.
                WriteExcelReader();
                // The import runs only when the scan succeeded; either step returning false gives
                // exit code 1, and the finally block still cleans up.
                if (!import.ScanSourceFiles() || !await import.DoImportAsync(newProject))
                {
                    Console.Error.WriteLine(S.Get(1108, "The import did not complete."));
                    return 1;
                }
            }
            finally
            {
                import.CleanUp();
            }
            // Reached only when both steps succeeded.
            return PrintImported(S.Get(1109, "Imported {0} file(s) into {1}"), importFile, project, execContext);
        }

        private int ExcelTermMapping(string[] args)
        {
            if (args.Length != 1)
                throw new CommandException(S.Get(1110, "Usage: catapult dialog excel-term-mapping <workbook>"));
            // The workbook is opened before the window starts, and the dialog reads its columns
            // from this wrapper.
            var wrapper = new MsExcelAsposeWrapper();
            wrapper.OpenWorkbook(new Url(Path.GetFullPath(args[0])));
            return RunWindowed(() =>
            {
                using (var dialog = new ExcelTermMappingDialog(wrapper) { UA = new ConsoleUserAssistant() })
                {
                    // The user's part: read the columns the dialog offers, then accept them.
                    dialog.Shown += (o, e) =>
                    {
                        // Finds the grid by its control name, searching child controls too; First
                        // throws if no such grid exists, and three cells are printed per row.
                        var grid = dialog.Controls.Find("dgvMapping", true).OfType<System.Windows.Forms.DataGridView>().First();
                        Console.WriteLine(S.Get(1111, "Columns:"));
                        foreach (System.Windows.Forms.DataGridViewRow row in grid.Rows)
                            Console.WriteLine("  {0}  {1}  {2}", row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value);
                        // Accepting inside Shown closes the dialog with its result without input,
                        // so ShowDialog returns right after.
                        dialog.Accept();
                    };
                    // Any result other than OK gives exit code 1 and prints no mapping.
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return 1;
                    Console.WriteLine(S.Get(1112, "Mapping:"));
                    foreach (var mapping in dialog.Mapping)
                        Console.WriteLine("  {0}={1}:{2}", ExcelTermMappingDialog.GetColNameFromIndex(mapping.Item1 + 1), mapping.Item2, mapping.Item3);
                    return 0;
                }
            });
        }

        private int ExcelImportWizard(string[] args)
        {
            // An argument with '=' after its first character is a setting; every other argument,
            // including one that starts with '=', is taken as a workbook path.
            var workbooks = args.Where(arg => arg.IndexOf('=') <= 0).Select(Path.GetFullPath).ToList();
            if (workbooks.Count == 0)
                throw new CommandException(S.Get(1181, "Usage: catapult dialog excel-import <workbook.xlsx>... [Office/DontUseExcel=true]"));
            // Options are written before the wizard opens so its own reader check sees them;
            // unlike "import excel", any key with '=' goes to the registry, slash or not.
            foreach (string setting in args.Where(arg => arg.IndexOf('=') > 0))
                SetProgramOption(setting.Substring(0, setting.IndexOf('=')), setting.Substring(setting.IndexOf('=') + 1));
            WriteExcelReader();
            return RunWindowed(() =>
            {
                using (var wizard = new ImportWizardDialog { UA = new ConsoleUserAssistant() })
                {
                    // Stays 1 unless the walk below reaches the Filters page.
                    int result = 1;
                    // The user's part, once the wizard has checked for Excel (a failed check closes
                    // it): type the workbooks on the source files page and press Next on each page.
                    wizard.Shown += (o, e) => wizard.BeginInvoke((Action)(() =>
                    {
                        if (wizard.IsDisposed || !wizard.Visible)
                            return;
                        var next = Find<System.Windows.Forms.Button>(wizard, "Next");
                        // Each round prints the page, fills the source files on their page and
                        // presses Next; the loop ends when Next is disabled or the page does not
                        // change.
                        while (true)
                        {
                            string page = wizard.CurrentPage;
                            Console.WriteLine(S.Get(1182, "Page: {0}"), wizard.FindPage(page).Text);
                            if (page == "SourceFilesMS Excel")
                                Find<System.Windows.Forms.TextBox>(wizard.FindPage(page), "attribute_SourceFiles").Text = string.Join("|", workbooks);
                            if (!next.Enabled)
                                break;
                            next.PerformClick();
                            // An unchanged page means Next was refused; without this break the
                            // loop would press Next forever.
                            if (wizard.CurrentPage == page)
                            {
                                Console.Error.WriteLine(S.Get(1183, "The wizard stays on this page."));
                                break;
                            }
                            // Leaving the source files page is what scans the workbooks, so the
                            // importer's scanned files can be listed now.
                            if (page == "SourceFilesMS Excel")
                            {
                                foreach (var xml in ((TELTATRO.CatapultMsExcelImportKit.MsExcelImporter)wizard.Importer).SourceUrls)
                                    Console.WriteLine(S.Get(1184, "  Scanned: {0}"), xml.ToFileSystemPath());
                            }
                        }
                        // Only ending on the Filters page counts as success; each node is indented
                        // two spaces per level and marked [x] when checked.
                        if (wizard.FindPage(wizard.CurrentPage) is ImportFilterSheetsDialogPage filters)
                        {
                            foreach (var node in filters.Browser.TreeView.GetAllNodes())
                                Console.WriteLine("  {0}[{1}] {2}", new string(' ', node.Level * 2), node.Checked ? "x" : " ", node.Text);
                            result = 0;
                        }
                        // Closing ends ShowDialog, which then returns the result set above.
                        wizard.Close();
                    }));
                    wizard.ShowDialog();
                    return result;
                }
            });
        }

        /// <summary>
        /// Keeps a program option given as Folder/Name ("Office/DontUseExcel") in the registry.
        /// </summary>
        private static void SetProgramOption(string key, string value)
        {
            // "Office/DontUseExcel" gives folder "Office" and name "DontUseExcel"; with no slash
            // LastIndexOf is -1, Math.Max keeps the substring length at 0, and the whole key
            // becomes the name.
            int slash = key.LastIndexOf('/');
            new Registry(Registry.Shared, key.Substring(0, Math.Max(slash, 0))).SetAttribute(key.Substring(slash + 1), value);
        }

        private static void WriteExcelReader()
        {
            // The option defaults to false, so without it the workbooks are read through Excel.
            Console.WriteLine(string.Format(S.Get(1107, "Reading the workbooks through {0}."), Registry.Shared.GetBool("Office/DontUseExcel", false) ? "Aspose.Cells (007)" : "Excel (021)"));
        }

        /// <summary>
        /// Placeholder("3") gives "{3}", the form the restore pass in ExcelReplace matches.
        /// </summary>
        private static string Placeholder(string number) => "{" + number + "}";

        /// <summary>
        /// The first pass of 007's translation round trip: one unit per text, each replaced in the
        /// open workbook by its numbered placeholder.
        /// </summary>
        private static List<KeyValuePair<string, ITokenizedString>> ExtractRuns(MsExcelAsposeWrapper wrapper)
        {
            // The list order gives the run numbers, the first item being number 1; Cast is needed
            // to turn FindFormattedRuns' results into typed pairs.
            return wrapper.FindFormattedRuns(false, (ts, type, count) => new KeyValuePair<string, ITokenizedString>(type, ts), Placeholder)
                .Cast<KeyValuePair<string, ITokenizedString>>().ToList();
        }

        private int ExcelRuns(string[] args)
        {
            if (args.Length != 1)
                throw new CommandException(S.Get(1113, "Usage: catapult excel runs <workbook>"));
            var wrapper = new MsExcelAsposeWrapper();
            wrapper.OpenWorkbook(new Url(Path.GetFullPath(args[0])));
            var runs = ExtractRuns(wrapper);
            // Prints number, type and tagged text separated by tabs; ExcelReplace reads the first
            // field as the number and the last as the text, so an edited copy of this output can
            // be fed back.
            for (int i = 0; i < runs.Count; i++)
                Console.WriteLine("{0}\t{1}\t{2}", i + 1, runs[i].Key, runs[i].Value.TaggedString);
            return 0;
        }

        private int ExcelReplace(string[] args)
        {
            if (args.Length != 3)
                throw new CommandException(S.Get(1114, "Usage: catapult excel replace <workbook> <translations> <out.xlsx>"));
            var translations = new Dictionary<string, string>();
            // Lines without a tab or without a numeric first field are skipped; a later line for
            // the same number overwrites an earlier one, e.g. "3<TAB>cell<TAB>Hola" maps "{3}" to
            // "Hola".
            foreach (string line in File.ReadAllLines(args[1]))
            {
                var fields = line.Split('\t');
                if (fields.Length > 1 && int.TryParse(fields[0], out int number))
                    translations[Placeholder(number.ToString())] = fields[fields.Length - 1];
            }
            var wrapper = new MsExcelAsposeWrapper();
            wrapper.OpenWorkbook(new Url(Path.GetFullPath(args[0])));
            // Extracting again puts the placeholders into this open workbook and numbers its runs
            // as "excel runs" did.
            var runs = ExtractRuns(wrapper);
            // The restore pass: each placeholder gets its translation, or its text back, also
            // inside the text handed over (a comment comes as <Font>{n}</Font>).
            wrapper.FindFormattedRuns(true, (ts, type, count) => null, text => Regex.Replace(text, @"\{(\d+)\}", placeholder =>
            {
                // A placeholder with a line in the translations file gets that line's last field.
                if (translations.TryGetValue(placeholder.Value, out string translation))
                    return translation;
                // Without a translation, a number from 1 to the run count gets its original text
                // back; "{0}" or a number above the count stays as it is.
                int number;
                return int.TryParse(placeholder.Groups[1].Value, out number) && number >= 1 && number <= runs.Count ? runs[number - 1].Value.TaggedString : placeholder.Value;
            }));
            // The changed workbook is saved under the output path given as the third argument.
            wrapper.CloseAndSave(new Url(Path.GetFullPath(args[2])));
            // Counts the runs whose number has a line in the translations file; numbers beyond the
            // run count are not counted.
            Console.WriteLine(string.Format(S.Get(1115, "Replaced {0} of {1} text(s) into {2}"), runs.Count(run => translations.ContainsKey(Placeholder((runs.IndexOf(run) + 1).ToString()))), runs.Count, Path.GetFullPath(args[2])));
            return 0;
        }

        /// <summary>
        /// What 041's wizard does around its controller (ImportWizardDialog: ScanSourceFiles,
        /// WriteImportDocument, SetImporterSettings), on the import framework's wrapper, with the
        /// controller running without dialogs.
        /// </summary>
        private class ExcelImport : ImporterControllerWrapper
        {
            /// <summary>
            /// Files produced by the scan, kept for SetImporterSettings to hand to the controller
            /// of an existing project.
            /// </summary>
            private UrlList mXmlFiles;

            public ExcelImport(PropertyBag propertyBag, ExecContext execContext, CatapultImportExcelFile importFile, bool isNewProject)
                : base(propertyBag, execContext, importFile, isNewProject)
            {
            }

            /// <summary>
            /// Each import gets its own temporary folder, removed in CleanUp.
            /// </summary>
            public override Url TempFolder { get; set; } = Url.GenerateTemporaryDirectory("MsExcelImport");

            /// <summary>
            /// A saved import file runs again as it is (its name, its settings), as the project's
            /// re-import does, not as a new import of the wizard's.
            /// </summary>
            public bool Reimport { get; set; }

            /// <summary>
            /// ImportFile is the import file given to the constructor, so this cast matches the
            /// object built in ImportExcelAsync.
            /// </summary>
            private CatapultImportExcelFile ImportDocument => (CatapultImportExcelFile)ImportFile;

            /// <summary>
            /// The controllers made for the import, cleaned up with it (their conversions of the
            /// workbooks, their importer's temporary files).
            /// </summary>
            private readonly List<ImporterController> mControllers = new List<ImporterController>();

            /// <summary>
            /// Every controller the base class asks for is recorded so that CleanUp reaches it.
            /// </summary>
            protected override IImporterController CreateImporterController(ExecContext execContext)
            {
                var controller = new FinishController { ExecContext = execContext, RunWithoutUI = true };
                mControllers.Add(controller);
                return controller;
            }

            public override bool ScanSourceFiles()
            {
                var files = ImportDocument.Files.ToUrlList();
                // No workbooks means no scan; returning false makes the command report that the
                // import did not complete.
                if (files.Count == 0)
                    return false;
                // A separate controller only scans; it is recorded too, since it has files to
                // clean up.
                var controller = new ImporterController(null) { ExecContext = ExecContext, RunWithoutUI = true, TempFolder = TempFolder, SourceFiles = ImportDocument.Files, ImportDocument = ImportDocument };
                mControllers.Add(controller);
                if (!Reimport)
                {
                    // A new import file is named after the first workbook in the temp folder, e.g.
                    // Book1.xlsx becomes Book1 with the import-file extension; a reimport keeps
                    // its loaded name.
                    var sourceUrl = new Url(Path.Combine(Path.GetTempPath(), files[0].GetFileNameAndExtension()));
                    sourceUrl.Extension = CatapultImportExcelFile.Extension;
                    ImportDocument.SourceUrl = sourceUrl;
                }
                if (!controller.ScanSourceFiles())
                    return false;
                // The scan results are stored only after a successful scan.
                mXmlFiles = controller.XmlFiles;
                SourceFiles = ImportDocument.Files;
                return true;
            }

            protected override void WriteImportDocument(string targetFolder)
            {
                // Only a new import saves its import file, named after the first workbook and made
                // unique in the target folder; a reimport keeps the file it loaded.
                if (!Reimport && ImportDocument.Files.Count > 0)
                {
                    Url savePath = ImportDocument.Files[0].Clone();
                    savePath.Extension = CatapultImportExcelFile.Extension;
                    ImportDocument.Save(GenerateUniqueSavePath(savePath, targetFolder));
                }
            }

            protected override bool SetImporterSettings(IImporterController importerController, PropertyBag propertyBag, string targetName, string targetFolder, bool isNewProject)
            {
                // The base settings come first; if they fail, the controller is not touched
                // further.
                if (!base.SetImporterSettings(importerController, propertyBag, targetName, targetFolder, isNewProject))
                    return false;
                var controller = (ImporterController)importerController;
                controller.ImportDocument = ImportDocument;
                // Into an existing project the controller reuses this import's temp folder, scan
                // results and sources, and gets the generated files from the import file.
                if (!isNewProject)
                {
                    controller.TempFolder = TempFolder;
                    controller.XmlFiles = mXmlFiles;
                    controller.OutputFiles = ImportDocument.GeneratedFiles;
                    controller.SourceFiles = ImportDocument.Files;
                }
                return true;
            }

            public override void CleanUp()
            {
                // Base cleanup first, then each recorded controller, then the temporary folder;
                // TryDeleteFolder is used for the folder.
                base.CleanUp();
                foreach (var controller in mControllers)
                    controller.CleanUp();
                FileSystem.Shared.TryDeleteFolder(TempFolder);
            }

            /// <summary>
            /// 041's controller as the wizard's Finish runs it: into an existing project, the
            /// confirmation comes first (ConfirmDeleteOld, which RunWithoutUI skips; its dialog of
            /// changed files answered with Replace, as a user pressing OK does), so that the
            /// previous import's files go and the project's other files are kept.
            /// </summary>
            private class FinishController : ImporterController
            {
                public FinishController() : base(null)
                {
                }

                public override async Task<bool> ImportAsync()
                {
                    // BeginInvoke presses OK once the confirmation dialog is up and processing
                    // messages, not while it is still being shown.
                    EventHandler replace = (o, e) => { if (o is TELTATRO.CatapultImportUserInterfaceKit.ConfirmDeleteDialog dialog) dialog.BeginInvoke((Action)(() => PressOK(dialog))); };
                    // The handler is attached only around ConfirmDeleteOld, so dialogs raised
                    // later by the base import are not answered, and the finally block removes it
                    // even when the confirmation throws.
                    Dialog.DialogShown += replace;
                    try
                    {
                        // A refused or failed confirmation ends the import with false before any
                        // files are imported.
                        if (!ConfirmDeleteOld())
                            return false;
                    }
                    finally
                    {
                        Dialog.DialogShown -= replace;
                    }
                    // Only after the confirmation does the base import run.
                    return await base.ImportAsync();
                }
            }
        }
    }
}
