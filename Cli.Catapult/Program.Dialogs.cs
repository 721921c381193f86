/*
 * Exposes the editor's dialogs and the text analysis as console commands. Each command parses its
 * words with ParseDialogArguments, sets up what the dialog edits, and inside RunWindowed shows the
 * dialog through ShowDriven. ShowDriven hooks the static Dialog.DialogShown event, so a lambda
 * runs after each dialog appears and fills its controls by name through Find, FindRow and
 * ClickRow, then presses OK with PressOK. An exception in that lambda cancels the dialog and is
 * thrown again once ShowDialog has returned. Afterwards the command reads the dialog's results and
 * prints them, returning 0 on success and 1 when the dialog was cancelled or refused the input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Stubs.TopicCompiler;
using TELTATRO.AppKit;
using TELTATRO.CatapultELearningKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.TextAnalysisKit.Controllers;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlConditionsUserInterfaceKit;
using TELTATRO.XmlFormatUserInterfaceKit;
using TELTATRO.XmlKit;
using TextAnalysisKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The editor's dialogs (001, 028, 010) and the text analysis (011): the commands do the
    /// editor's part (give the dialog what it edits), show the dialog, fill and press its own
    /// controls as a user would, and print what it returns.
    /// </summary>
    public partial class Program
    {
        /// <summary>
        /// How long the preview command's 100 ms timer keeps waiting for the viewer's page text
        /// before giving up.
        /// </summary>
        private static readonly TimeSpan PreviewTimeout = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Each handler is synchronous and wrapped in Task.FromResult, so the cancellation token is
        /// not passed on. The arguments each handler gets are those after the command's words.
        /// </summary>
        private void AddDialogCommands()
        {
            // Include and exclude options may be repeated; they are applied in the order given.
            _commands.Add(new Command("dialog conditions", "dialog conditions <tag-set-file>... [--expression <e>] [--include <Set.Tag>] [--exclude <Set.Tag>] [--advanced <e>]",
                S.Get(1300, "Shows the conditional text dialog with the tag sets' tags; sets actions or an advanced expression; prints the expression."), (args, ct) => Task.FromResult(ConditionsCommand(ParseDialogArguments(args)))));
            _commands.Add(new Command("dialog preview", "dialog preview <topic> --expression <e>",
                S.Get(1301, "Compiles a topic under a condition expression and shows it in the preview dialog; prints the preview's text."), (args, ct) => Task.FromResult(PreviewCommand(ParseDialogArguments(args)))));
            _commands.Add(new Command("dialog variables", "dialog variables <variable-file>... [--set <Set.Name>=<value>] [--reset <set>]",
                S.Get(1302, "Overrides variables (or restores a set's defaults) in the variables dialog; prints the overrides and the variables."), (args, ct) => Task.FromResult(VariablesCommand(ParseDialogArguments(args)))));
            _commands.Add(new Command("dialog select-variable", "dialog select-variable <variable-file>... [--select <Set.Name>]",
                S.Get(1303, "Picks a variable in the select variable dialog; prints its long name."), (args, ct) => Task.FromResult(SelectVariableCommand(ParseDialogArguments(args)))));
            // The xref and auto-number commands share FormatCommand; its flag picks which dialog
            // is shown and what is printed.
            _commands.Add(new Command("dialog xref-format", "dialog xref-format <format> [--append <text>]",
                S.Get(1304, "Edits a cross-reference format; prints its preview and the format."), (args, ct) => Task.FromResult(FormatCommand(ParseDialogArguments(args), false))));
            _commands.Add(new Command("dialog autonumber-format", "dialog autonumber-format <format> [--append <text>] [--position <p>] [--class <c>] [--stylesheet <css>]",
                S.Get(1305, "Edits an auto-number format; prints its preview and the block style's auto-number properties."), (args, ct) => Task.FromResult(FormatCommand(ParseDialogArguments(args), true))));
            _commands.Add(new Command("dialog select-test-toc", "dialog select-test-toc <project-file> [--toc <name>]",
                S.Get(1306, "Picks a TOC of the project in the select test TOC dialog; prints it."), (args, ct) => Task.FromResult(SelectTestTocCommand(ParseDialogArguments(args)))));
            _commands.Add(new Command("analyze", "analyze <topic>...",
                S.Get(1307, "Runs the text analysis on topics; prints the readability figures."), (args, ct) => Task.FromResult(AnalyzeCommand(ParseDialogArguments(args)))));
        }

        /// <summary>
        /// The arguments: the files (or values) first, then "--name value" options, in order.
        /// </summary>
        private class DialogArguments
        {
            /// <summary>
            /// Every argument not starting with "--", in command-line order.
            /// </summary>
            public List<string> Values { get; } = new List<string>();
            /// <summary>
            /// Duplicates are kept, so an option given twice acts twice in the commands that loop
            /// over Options.
            /// </summary>
            public List<KeyValuePair<string, string>> Options { get; } = new List<KeyValuePair<string, string>>();

            public string Option(string name)
            {
                // The last value given for the name wins, e.g. "--toc a --toc b" gives "b". An
                // absent option yields the default pair, whose Value is null.
                return Options.LastOrDefault(o => o.Key == name).Value;
            }

            public string RequiredValue(string what)
            {
                // Only the first value is returned; any further values are ignored here.
                if (Values.Count == 0)
                    throw new CommandException(string.Format(S.Get(1308, "The {0} is missing."), what));
                return Values[0];
            }

            public List<Url> Files(string what)
            {
                // Called only for its check, so an empty list reports the missing item instead of
                // returning an empty list.
                RequiredValue(what);
                // ToList runs the existence check on every value now, so a missing file throws
                // before any window opens; each path is made absolute.
                return Values.Select(v =>
                {
                    if (!File.Exists(v))
                        throw new CommandException(string.Format(S.Get(1309, "The file '{0}' does not exist."), v));
                    return new Url(Path.GetFullPath(v));
                }).ToList();
            }
        }

        private static DialogArguments ParseDialogArguments(string[] args)
        {
            var parsed = new DialogArguments();
            for (int i = 0; i < args.Length; i++)
            {
                // Values and options are collected separately wherever they appear. An option
                // always takes the next argument as its value, even one starting with "--". For
                // example, "a b --include S.T c" gives the values a, b and c and the single option
                // (include, S.T).
                if (!args[i].StartsWith("--"))
                    parsed.Values.Add(args[i]);
                else if (i + 1 < args.Length)
                    parsed.Options.Add(new KeyValuePair<string, string>(args[i].Substring(2), args[++i]));
                else
                    throw new CommandException(string.Format(S.Get(1310, "The option '{0}' has no value."), args[i]));
            }
            return parsed;
        }

        /// <summary>
        /// Shows the dialog; each time it (or a dialog it opens) shows, the user's part runs
        /// once it is on screen. The dialog's result; when the user's part fails (a name the
        /// dialog does not list), the dialogs are closed and its error is thrown.
        /// </summary>
        private static DialogResult ShowDriven(Dialog dialog, Action<Dialog> userPart)
        {
            Exception failure = null;
            // DialogShown is static and fires for every Dialog, including ones this dialog opens,
            // so userPart gets each one and must skip those it does not handle.
            EventHandler shown = (o, e) =>
            {
                var shownDialog = (Dialog)o;
                // BeginInvoke defers the user's part until the Shown event has finished and the
                // modal loop is running, so the controls are on screen when it fills them.
                shownDialog.BeginInvoke((Action)(() =>
                {
                    // A failure cancels both the dialog that failed and the outer dialog, so
                    // ShowDialog returns and the error can be thrown.
                    if (!DoUserPart(shownDialog, () => userPart(shownDialog), ref failure))
                        dialog.DialogResult = DialogResult.Cancel;
                }));
            };
            Dialog.DialogShown += shown;
            try
            {
                var result = dialog.ShowDialog();
                // The error is thrown here, after the modal loop has ended, so it reaches the
                // command rather than the message loop.
                if (failure != null)
                    throw failure;
                return result;
            }
            finally
            {
                // Unhooking in finally keeps this handler from driving dialogs shown by later
                // commands, even when ShowDialog or the throw above fails.
                Dialog.DialogShown -= shown;
            }
        }

        /// <summary>
        /// Does the user's part in a dialog on screen; when it fails (a name the dialog does not
        /// list), the dialog is cancelled and the error kept in failure, to be thrown once the
        /// dialog has closed. False when it failed.
        /// </summary>
        private static bool DoUserPart(Form dialog, Action userPart, ref Exception failure)
        {
            try
            {
                userPart();
                return true;
            }
            catch (Exception error)
            {
                // Written through ref so the variable captured in ShowDriven sees it; setting
                // DialogResult on the modal form closes it.
                failure = error;
                dialog.DialogResult = DialogResult.Cancel;
                return false;
            }
        }

        /// <summary>
        /// Presses the dialog's OK button (its accept button, or the one named mOK).
        /// </summary>
        private static void PressOK(Dialog dialog)
        {
            (dialog.AcceptButton as Button ?? Find<Button>(dialog, "mOK")).PerformClick();
        }

        /// <summary>
        /// Makes the grid's row the current one, as a user's click on it does.
        /// </summary>
        private static void ClickRow(DataGridView grid, DataGridViewRow row, string column = null)
        {
            // Without a column, the row's first visible cell becomes current, because WinForms
            // refuses an invisible cell as the current cell.
            grid.CurrentCell = row.Cells[column ?? row.Cells.Cast<DataGridViewCell>().First(c => c.Visible).OwningColumn.Name];
            // Selected is set only when moving the current cell has not already selected the row.
            if (!row.Selected)
                row.Selected = true;
        }

        private static DataGridViewRow FindRow(DataGridView grid, string column, string text)
        {
            // Cell values are compared as text, ignoring case; a null value converts to an empty
            // string. The first matching row is used.
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => string.Equals(Convert.ToString(r.Cells[column].Value), text, StringComparison.OrdinalIgnoreCase));
            // The CommandException raised here is what ShowDriven reports when a name is not
            // listed.
            if (row == null)
                throw new CommandException(string.Format(S.Get(1311, "The dialog lists no '{0}'."), text));
            return row;
        }

        private static void UseEditorApplication()
        {
            // Reuses the shared application when there is one. The editor and MDI editor are
            // created only when unset, so existing ones are kept.
            var application = TELTATRO.AppKit.Application.Shared ?? new TELTATRO.AppKit.Application();
            application.PrimaryEditor = application.PrimaryEditor ?? new Editor();
            application.PrimaryMdiEditor = application.PrimaryMdiEditor ?? new MdiEditor();
        }

        #region Conditions and preview (001)

        private int ConditionsCommand(DialogArguments args)
        {
            // The tag set files are loaded before any window is shown, so a bad file fails early.
            var sets = args.Files(S.Get(1312, "condition tag set file")).Select(url =>
            {
                var set = new ConditionTagSetFile();
                set.Load(url);
                return set;
            }).ToList();
            UseEditorApplication();
            return RunWindowed(() =>
            {
                using (var page = new ConditionalExpressionDialogPage(null, sets) { UA = new ConsoleUserAssistant() })
                {
                    page.ConfigureForTarget(false, true);
                    // The editor's part: the element's condition expression is what the dialog edits.
                    page.PropertyBag["attribute_ConditionTagExpression"] = args.Option("expression") ?? string.Empty;
                    // Records whether the dialog's check refused the advanced expression; the
                    // command then returns 1 as it does for a cancelled dialog.
                    bool refused = false;
                    var result = ShowDriven(page, shown =>
                    {
                        // A confirmation that opens while the page is driven has its message
                        // printed and is accepted. The return keeps the page's filling from
                        // running for it.
                        if (shown is ShowOnceDialog once)
                        {
                            Console.WriteLine(S.Get(1313, "Confirmed: {0}"), Find<Label>(once, "mMessage").Text);
                            PressOK(once);
                            return;
                        }
                        // Any other nested dialog is left alone.
                        if (shown != page)
                            return;
                        refused = !FillConditions(page, args);
                        // On refusal Cancel is pressed, so the page closes without storing the
                        // expression.
                        if (refused)
                            Find<Button>(page, "mCancel").PerformClick();
                        else
                            PressOK(page);
                    });
                    if (refused || result != DialogResult.OK)
                        return 1;
                    // The result is read back from the key the editor's part filled before the
                    // dialog was shown.
                    Console.WriteLine(S.Get(1314, "Expression: {0}"), page.PropertyBag["attribute_ConditionTagExpression"]);
                    return 0;
                }
            });
        }

        /// <summary>
        /// Lists the tags, sets the actions (select a tag, pick Include or Exclude) and types an
        /// advanced expression; false when the dialog's check refuses the expression.
        /// </summary>
        private static bool FillConditions(ConditionalExpressionDialogPage page, DialogArguments args)
        {
            // The wrapper's inner grid holds the tag rows.
            var table = Find<ConditionTagTableWrapper>(page, "mTable").Inner;
            Console.WriteLine(S.Get(1315, "Tags:"));
            // Each row's Tag object is printed next to its current Action cell.
            foreach (DataGridViewRow row in table.Rows)
                Console.WriteLine("  {0,-30} {1}", row.Tag, row.Cells["Action"].Value);
            foreach (var option in args.Options.Where(o => o.Key == "include" || o.Key == "exclude"))
            {
                // Options are applied in command-line order. The tag's row is selected through its
                // Tag column, then the radio button named after the option is pressed: "--include
                // S.T" presses includeButton.
                ClickRow(table, FindRow(table, "Tag", option.Value), "Tag");
                Find<RadioButton>(page, option.Key + "Button").PerformClick();
            }
            string advanced = args.Option("advanced");
            if (advanced != null)
            {
                // Switches to advanced mode before the expression is typed.
                Find<RadioButton>(page, "mAdvanced").PerformClick();
                Find<TextBox>(page, "mAdvancedExpression").Text = advanced;
                // After the text is set, a non-empty warning label is taken as the dialog refusing
                // the expression.
                var warning = Find<Label>(page, "mWarningText");
                if (!string.IsNullOrEmpty(warning.Text))
                {
                    Console.Error.WriteLine(S.Get(1316, "The dialog refuses the expression: {0}"), warning.Text);
                    return false;
                }
            }
            return true;
        }

        private int PreviewCommand(DialogArguments args)
        {
            var topic = args.Files(S.Get(1317, "topic"))[0];
            // With no resolver, loading the topic does not fetch external DTDs or entities.
            var document = new XmlDocument { XmlResolver = null };
            XmlDocumentWrapper.Load(document, topic);
            return RunWindowed(() =>
            {
                using (var dialog = new PreviewDialog { UA = new ConsoleUserAssistant() })
                {
                    // The editor's part: the topic, its compiler and the expression to preview under.
                    dialog.TopicUrl = topic;
                    dialog.DocumentCompiler = new PreviewCompiler();
                    dialog.DocumentWrapper = new XmlDocumentWrapper(document, topic);
                    dialog.ConditionalExpression = args.Option("expression") ?? string.Empty;
                    string text = null;
                    // A WinForms timer ticks on the dialog's thread, so it can read the viewer and
                    // close the dialog directly.
                    var timer = new Timer { Interval = 100 };
                    var started = DateTime.Now;
                    timer.Tick += (o, e) =>
                    {
                        var viewer = (dialog.Editor as MdiEditor)?.Editors.FirstOrDefault() as TopicPreviewWebBrowserEditor;
                        // The timer keeps waiting while the first MDI editor is not a preview
                        // viewer with page text, until PreviewTimeout has passed. After that, text
                        // may stay null and the command fails.
                        if (viewer?.PageText == null && DateTime.Now - started < PreviewTimeout)
                            return;
                        timer.Stop();
                        text = viewer?.PageText;
                        // The toolbar: its commands answer through the dialog (Lock is pressed).
                        var toolbar = dialog.Controls.OfType<PreviewToolStrip>().First();
                        // The button whose text matches the lock command's menu title is pressed,
                        // and then every button's state is printed.
                        toolbar.Items.OfType<ToolStripButton>().First(b => b.Text == new MiscTogglePreviewPaneLockCommand().MenuTitle).PerformClick();
                        foreach (var button in toolbar.Items.OfType<ToolStripButton>())
                            Console.WriteLine(S.Get(1334, "{0}: {1}, {2}"), button.Text, button.Enabled ? S.Get(1335, "enabled") : S.Get(1336, "disabled"), button.Checked ? S.Get(1337, "checked") : S.Get(1338, "not checked"));
                        // Closing the dialog ends ShowDialog below.
                        dialog.Close();
                    };
                    // The timer starts only once the dialog is on screen, so the wait is measured
                    // from then.
                    dialog.Shown += (o, e) => timer.Start();
                    dialog.ShowDialog();
                    timer.Dispose();
                    if (text == null)
                    {
                        Console.Error.WriteLine(S.Get(1318, "The preview did not show in time."));
                        return 1;
                    }
                    Console.WriteLine(S.Get(1319, "Preview of {0} under \"{1}\":"), topic.FileName, dialog.ConditionalExpression);
                    // Splitting on both CR and LF, with empty entries removed, drops blank lines;
                    // each remaining line is trimmed and indented.
                    foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                        Console.WriteLine("  " + line.Trim());
                    return 0;
                }
            });
        }

        #endregion

        #region Variables and formats (028)

        /// <summary>
        /// The editor's variable sets: the files given, in the folder they share.
        /// </summary>
        private class VariableFiles : IVariableSource
        {
            /// <summary>
            /// The files in the order given; lookups search them in this order.
            /// </summary>
            private readonly List<Url> _files;

            public VariableFiles(List<Url> files)
            {
                _files = files;
                // The deepest folder holding all the files. Starting from C:\a\b for C:\a\b\x and
                // C:\a\c\y, the loop goes up to C:\a, which both paths start with. At least one
                // file is needed, which Files ensures.
                string folder = Path.GetDirectoryName(files[0].ToFileSystemPath());
                while (files.Any(f => !f.ToFileSystemPath().StartsWith(folder + Path.DirectorySeparatorChar)))
                    folder = Path.GetDirectoryName(folder);
                // The trailing slash marks the URL as a folder.
                VariableSetFolder = new Url(folder + "/");
            }

            public IUrl VariableSetFolder { get; }

            public UrlList CollectVariableSets()
            {
                var list = new UrlList();
                // A new list on each call, so callers may change it.
                list.AddRange(_files);
                return list;
            }

            public VariableDefinition LookupVariable(string longName)
            {
                foreach (var url in _files)
                {
                    // Each file is loaded again on each lookup, with its set name taken relative
                    // to the shared folder. Files that fail to load are skipped.
                    var file = new VariablesFile { SetName = VariableSet.GetSetName(url, VariableSetFolder) };
                    // The first definition whose long name matches, ignoring case, is returned;
                    // null when no file has it.
                    if (file.TryLoad(url) && file.VariableSet.Lookup(longName) is VariableDefinition definition && definition.LongName.Equals(longName, StringComparison.OrdinalIgnoreCase))
                        return definition;
                }
                return null;
            }
        }

        private int VariablesCommand(DialogArguments args)
        {
            var source = new VariableFiles(args.Files(S.Get(1320, "variable file")));
            return RunWindowed(() =>
            {
                using (var dialog = new VariableOverrideDialog { UA = new ConsoleUserAssistant() })
                {
                    // The editor's part: the variables to override, and a bag for the overrides.
                    dialog.VariableSource = new VariableOverrideSource(source, new VariableSet());
                    // The dialog writes the overrides into this bag, which is printed after OK.
                    dialog.NewPropertyBag = new PropertyBag();
                    var result = ShowDriven(dialog, shown =>
                    {
                        if (shown != dialog)
                            return;
                        FillVariables(dialog, args);
                        PressOK(dialog);
                    });
                    if (result != DialogResult.OK)
                        return 1;
                    Console.WriteLine(S.Get(1321, "Overrides:"));
                    // Paths are sorted by ordinal comparison so the output is stable; a null value
                    // prints as "(default)".
                    foreach (var path in dialog.NewPropertyBag.Keys.OrderBy(p => p.Path, StringComparer.Ordinal))
                        Console.WriteLine("  {0} = {1}", path, dialog.NewPropertyBag[path] ?? S.Get(1322, "(default)"));
                    Console.WriteLine(S.Get(1323, "Variables:"));
                    // The variables as they stand with the overrides applied in the dialog.
                    foreach (var definition in dialog.CurrentVariables.Definitions)
                        Console.WriteLine("  {0} = {1}", definition.LongName, definition.Definition);
                    return 0;
                }
            });
        }

        /// <summary>
        /// For each option in turn: picks the set and types the variable's new definition into
        /// its cell (a date/time one through its format dialog), or presses Restore Defaults.
        /// </summary>
        private static void FillVariables(VariableOverrideDialog dialog, DialogArguments args)
        {
            var sets = Find<DataGridView>(dialog, "mSets");
            var variables = Find<DataGridView>(dialog, "mVariables");
            // Options are processed in order, so sets and resets take effect in the sequence
            // given; options other than set and reset are ignored.
            foreach (var option in args.Options)
            {
                if (option.Key == "reset")
                {
                    ClickRow(sets, FindRow(sets, "Sets", option.Value));
                    Find<Button>(dialog, "mReset").PerformClick();
                    continue;
                }
                if (option.Key != "set")
                    continue;
                int equals = option.Value.IndexOf('=');
                // Rejects a value with no '=' (index -1) or with nothing before it (index 0). Only
                // the first '=' splits, so "General.Title=a=b" gives the long name "General.Title"
                // and the value "a=b".
                if (equals <= 0)
                    throw new CommandException(string.Format(S.Get(1324, "'{0}' is not of the form Set.Name=value."), option.Value));
                VariableFormatter.SplitLongVariable(option.Value.Substring(0, equals), out string setName, out string name);
                string value = option.Value.Substring(equals + 1);
                // The set is picked before the variables grid is searched, as a user would do.
                ClickRow(sets, FindRow(sets, "Sets", setName));
                var row = FindRow(variables, "Variable", name);
                ClickRow(variables, row, "Value");
                // A variable with any other type goes through its format dialog rather than a
                // typed value.
                if ((VariableType)row.Cells["VariableType"].Value != VariableType.NoDefinitionType)
                {
                    // A date/time definition is edited in its format dialog, which the cell opens.
                    EventHandler formatShown = null;
                    formatShown = (o, e) =>
                    {
                        if (!(o is EditFormatVariableDialog format))
                            return;
                        // The handler removes itself on the first format dialog so it fills only
                        // that one. ShowDriven's own handler also sees the format dialog but skips
                        // it, since it is not the main dialog.
                        Dialog.DialogShown -= formatShown;
                        format.BeginInvoke((Action)(() =>
                        {
                            Find<TextBox>(format, "mFormat").Text = value;
                            PressOK(format);
                        }));
                    };
                    Dialog.DialogShown += formatShown;
                    // Opening the Value cell for editing opens the format dialog that the handler
                    // above fills.
                    variables.BeginEdit(false);
                }
                else
                    row.Cells["Value"].Value = value;
            }
        }

        private int SelectVariableCommand(DialogArguments args)
        {
            var files = new UrlList();
            files.AddRange(args.Files(S.Get(1320, "variable file")));
            return RunWindowed(() =>
            {
                using (var dialog = new SelectVariableDialog { UA = new ConsoleUserAssistant() })
                {
                    dialog.LoadVariableFiles(files);
                    var result = ShowDriven(dialog, shown =>
                    {
                        if (shown != dialog)
                            return;
                        string select = args.Option("select");
                        // Without --select, OK is pressed on whatever the dialog selects
                        // initially.
                        if (select != null)
                        {
                            VariableFormatter.SplitLongVariable(select, out string setName, out string name);
                            var sets = Find<DataGridView>(dialog, "mSets");
                            ClickRow(sets, FindRow(sets, "Sets", setName));
                            var names = Find<DataGridView>(dialog, "mNames");
                            ClickRow(names, FindRow(names, "Name", name), "Name");
                        }
                        PressOK(dialog);
                    });
                    if (result != DialogResult.OK)
                        return 1;
                    // The selection is printed by its long name.
                    Console.WriteLine(S.Get(1325, "Selected: {0}"), dialog.Selected);
                    return 0;
                }
            });
        }

        private int FormatCommand(DialogArguments args, bool autoNumber)
        {
            // The format is the first positional value; it is required.
            string format = args.RequiredValue(S.Get(1326, "format"));
            string stylesheet = args.Option("stylesheet");
            return RunWindowed(() =>
            {
                Dialog dialog;
                // Both the initial format and the printed properties use the block style's
                // auto-number format path.
                var formatPath = new DialogPropertyPath("block-style", "mc-auto-number-format");
                if (autoNumber)
                {
                    // The editor's part: the paragraph style's auto-number properties as stored.
                    var autoNumberDialog = new EditAutoNumberFormatDialog();
                    if (stylesheet != null)
                        autoNumberDialog.Stylesheet = new CssComputedStylesheet(new Url(Path.GetFullPath(stylesheet)));
                    autoNumberDialog.PropertyBag[formatPath] = format;
                    dialog = autoNumberDialog;
                }
                else
                    dialog = new EditFormatDialog { XmlFormat = format };
                // The using block disposes whichever dialog was made.
                using (dialog)
                {
                    dialog.UA = new ConsoleUserAssistant();
                    string preview = null;
                    var result = ShowDriven(dialog, shown =>
                    {
                        if (shown != dialog)
                            return;
                        var box = Find<TextBox>(dialog, "mFormat");
                        string append = args.Option("append");
                        if (append != null)
                        {
                            // Moving the caret to the end and replacing the empty selection
                            // appends the text, as typing would.
                            box.SelectionStart = box.TextLength;
                            box.SelectedText = append;
                        }
                        if (autoNumber)
                        {
                            foreach (var (combo, option) in new[] { ("mPosition", "position"), ("mTagClass", "class") })
                            {
                                // The position and class options are chosen in their combo boxes;
                                // when Select reports no match, the command fails with the
                                // option's value.
                                if (!Select(Find<ComboBox>(dialog, combo), args.Option(option)))
                                    throw new CommandException(string.Format(S.Get(1311, "The dialog lists no '{0}'."), args.Option(option)));
                            }
                        }
                        var commands = Find<DataGridView>(dialog, "mTable");
                        Console.WriteLine(S.Get(1327, "Commands:"));
                        foreach (DataGridViewRow row in commands.Rows)
                            Console.WriteLine("  {0,-14} {1}", row.Cells["Command"].Value, row.Cells["Description"].Value);
                        // The preview text is read before OK closes the dialog and its browser.
                        preview = Find<CustomWebBrowser>(dialog, "mPreview").DocumentVisibleText;
                        PressOK(dialog);
                    });
                    if (result != DialogResult.OK)
                        return 1;
                    Console.WriteLine(S.Get(1328, "Preview: {0}"), preview);
                    // The xref dialog's result is its edited format. For auto-numbers every
                    // property path in the bag is printed, sorted ordinally.
                    if (!autoNumber)
                        Console.WriteLine(S.Get(1329, "Format: {0}"), ((EditFormatDialog)dialog).XmlFormat);
                    else
                    {
                        foreach (var path in dialog.PropertyBag.Paths.OrderBy(p => p.Path, StringComparer.Ordinal))
                            Console.WriteLine("  {0} = {1}", path, dialog.PropertyBag[path]);
                    }
                    return 0;
                }
            });
        }

        #endregion

        #region E-learning (010) and text analysis (011)

        private int SelectTestTocCommand(DialogArguments args)
        {
            var project = new CatapultProject();
            project.Load(args.Files(S.Get(1330, "project file"))[0]);
            // The candidates are the project's TOC files, taken from the TOC type folder under its
            // data folder.
            var tocs = FileSystem.Shared.CollectFiles(project.ProjectDataFolder.AddFolder(CatapultTocFile.TypeFolder), "*." + CatapultTocFile.Extension);
            return RunWindowed(() =>
            {
                using (var dialog = new SelectTestTocDialog { UA = new ConsoleUserAssistant(), TocUrls = tocs, Message = S.Get(1331, "Select the TOC of the test:") })
                {
                    var result = ShowDriven(dialog, shown =>
                    {
                        if (shown != dialog)
                            return;
                        var table = Find<DataGridView>(dialog, "mTable");
                        string toc = args.Option("toc");
                        // Without --toc the first row is taken. With no rows the index throws, and
                        // ShowDriven throws that again once the dialog has closed.
                        ClickRow(table, toc == null ? table.Rows[0] : FindRow(table, "File", toc));
                        PressOK(dialog);
                    });
                    // An OK with nothing selected also counts as failure.
                    if (result != DialogResult.OK || dialog.SelectedToc == null)
                        return 1;
                    // The TOC is printed relative to the project's base URL.
                    Console.WriteLine(S.Get(1332, "Selected TOC: {0}"), dialog.SelectedToc.ToRootFrom(project.BaseUrl));
                    return 0;
                }
            });
        }

        /// <summary>
        /// Runs without any window: the topics are queued on the controller's analysis and the run
        /// command is sent to it directly.
        /// </summary>
        private static int AnalyzeCommand(DialogArguments args)
        {
            var controller = new TextAnalysisController();
            foreach (var topic in args.Files(S.Get(1317, "topic")))
                controller.Analysis.AnalyzeFiles.Add(topic);
            // The menu command, sent to the controller that answers it.
            if (!controller.OnCommand(new CommandContext(new RunAnalysisCommand())))
                return 1;
            var analysis = controller.Analysis;
            // The totals come first, then each of the analysis texts on its own line.
            Console.WriteLine(S.Get(1333, "Words: {0}, sentences: {1}, syllables: {2}, punctuation marks: {3}"), analysis.TotalWords, analysis.TotalSentences, analysis.TotalSyllables, analysis.TotalPunctuation);
            Console.WriteLine(analysis.LengthAnalysis);
            Console.WriteLine(analysis.PunctuationAnalysis);
            Console.WriteLine(analysis.UniqueWordsAnalysis);
            Console.WriteLine(analysis.ReadingEaseAnalysis);
            Console.WriteLine(analysis.ReadingLevelAnalysis);
            return 0;
        }

        #endregion
    }
}
