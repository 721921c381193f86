using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The ServiceNow destination (004 over 026): logging in through the provider's own dialog,
    /// the options pane in the host's destination dialog, and publishing an output folder. The
    /// destination's server is Host=host[:port] ("acme.service-now.com", or "localhost:8443" for
    /// a stand-in); credentials are kept in the password safe below Publisher.CredentialsRegistry.
    /// The dialogs are real: the commands fill their controls and press their buttons.
    /// </summary>
    public partial class Program
    {
        private static readonly TimeSpan ServiceNowLoadTimeout = TimeSpan.FromSeconds(120);

        private void AddServiceNowCommands()
        {
            _commands.Add(new Command("login servicenow", "login servicenow Host=<host> ClientId=<id> ClientSecret=<secret> User=<user> Password=<password>",
                S.Get(500, "Logs in to a ServiceNow instance (OAuth) and keeps the refresh token."), (args, ct) => Task.FromResult(LoginServiceNow(ParseServiceNowArguments(args, 0)))));
            _commands.Add(new Command("options servicenow", "options servicenow Host=<host> [<Setting>=<value> ...]",
                S.Get(501, "Shows the destination options with the instance's knowledge bases and categories; prints the chosen settings."), (args, ct) => Task.FromResult(ServiceNowOptions(ParseServiceNowArguments(args, 0)))));
            _commands.Add(new Command("publish servicenow", "publish servicenow <output-folder> Host=<host> DefaultKnowledgeBase=<sys_id> [Project=<flprj>] [<Setting>=<value> ...]",
                S.Get(502, "Publishes an output folder to ServiceNow as knowledge articles."), PublishServiceNowAsync));
        }

        /// <summary>
        /// The Key=Value arguments after the first skip ones; keys ignore case.
        /// </summary>
        private static Dictionary<string, string> ParseServiceNowArguments(string[] args, int skip)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string arg in args.Skip(skip))
            {
                int equals = arg.IndexOf('=');
                if (equals <= 0)
                    throw new CommandException(string.Format(S.Get(503, "'{0}' is not of the form Key=Value."), arg));
                values[arg.Substring(0, equals)] = arg.Substring(equals + 1);
            }
            return values;
        }

        private static string Required(Dictionary<string, string> values, string key)
        {
            if (!values.TryGetValue(key, out var value) || string.IsNullOrEmpty(value))
                throw new CommandException(string.Format(S.Get(504, "{0}=<value> is required."), key));
            return value;
        }

        /// <summary>
        /// The instance name is the host up to its first '.' or ':'; the rest is the instance host
        /// suffix the login dialog appends.
        /// </summary>
        private static string UseServiceNowHost(string host)
        {
            int end = host.IndexOfAny(new[] { '.', ':' });
            DomainClientSpecControl.InstanceHostSuffix = end < 0 ? string.Empty : host.Substring(end);
            return end < 0 ? host : host.Substring(0, end);
        }

        private int LoginServiceNow(Dictionary<string, string> values)
        {
            string host = Required(values, "Host");
            string instance = UseServiceNowHost(host);
            return RunWindowed(() =>
            {
                var provider = new ServiceNowDestinationProvider();
                using (var dialog = new DestinationDialog(provider, Publisher.CredentialsRegistry, null) { UA = new ConsoleUserAssistant(), ExecContext = new ExecContext() })
                {
                    dialog["ServiceNowUrl"] = "https://" + host;
                    bool loggedIn = false, cancelled = false;
                    ShowDriven(dialog, shownDialog =>
                    {
                        if (shownDialog == dialog)
                        {
                            loggedIn = dialog.Login();
                            dialog.Close();
                        }
                        else if (shownDialog is ClientSpecAndLoginDialog login)
                        {
                            cancelled = !FillServiceNowLogin(login, instance, values);
                        }
                    });
                    if (!loggedIn || cancelled)
                        return 1;
                    Console.WriteLine(S.Get(505, "Logged in to {0}; the refresh token is kept for {1}."), provider.ServerUrl, provider.ServerUrl.Host);
                    return 0;
                }
            });
        }

        /// <summary>
        /// Fills both pages of the login dialog and presses Next and Finish; when a page does not
        /// accept its input (the dialog has told why), the dialog is cancelled and false returned.
        /// </summary>
        private static bool FillServiceNowLogin(ClientSpecAndLoginDialog login, string instance, Dictionary<string, string> values)
        {
            Find<Control>(login, "_DomainSpec").Text = instance;
            Find<Control>(login, "_ClientID").Text = values.TryGetValue("ClientId", out var id) ? id : string.Empty;
            Find<Control>(login, "_ClientSecret").Text = values.TryGetValue("ClientSecret", out var secret) ? secret : string.Empty;
            Find<Button>(login, "_NextButton").PerformClick();
            if (Find<Control>(login, "_LoginSpecControl").Visible)
            {
                Find<Control>(login, "_UsernameText").Text = values.TryGetValue("User", out var user) ? user : string.Empty;
                Find<Control>(login, "_PasswordText").Text = values.TryGetValue("Password", out var password) ? password : string.Empty;
                Find<Button>(login, "_OKButton").PerformClick();
                if (login.DialogResult == DialogResult.OK)
                    return true;
            }
            login.DialogResult = DialogResult.Cancel;
            return false;
        }

        private int ServiceNowOptions(Dictionary<string, string> values)
        {
            string host = Required(values, "Host");
            UseServiceNowHost(host);
            return RunWindowed(() => ShowDestinationOptions(new ServiceNowDestinationProvider(), "ServiceNowUrl", host, values, "sync_attribute_DefaultKnowledgeBase",
                S.Get(506, "There are no credentials for {0}; log in first (catapult login servicenow)."), S.Get(507, "The knowledge bases did not load in time."), S.Get(513, "Settings:"), dialog =>
                {
                    var knowledgeBases = Find<ComboBox>(dialog, "sync_attribute_DefaultKnowledgeBase");
                    var categories = Find<ComboBox>(dialog, "sync_attribute_ServiceNowDefaultCategory");
                    SelectListed(knowledgeBases, values.TryGetValue("DefaultKnowledgeBase", out var knowledgeBase) ? knowledgeBase : null);
                    SelectListed(categories, values.TryGetValue("ServiceNowDefaultCategory", out var category) ? category : null);
                    PrintItems(S.Get(508, "Knowledge bases:"), knowledgeBases);
                    PrintItems(string.Format(S.Get(509, "Categories of {0}:"), knowledgeBases.Text), categories);
                    Console.WriteLine(S.Get(510, "Versioning: {0}"), Find<CheckBox>(dialog, "sync_attribute_UseVersioning").Enabled ? S.Get(511, "available") : S.Get(512, "not available"));
                }));
        }

        /// <summary>
        /// The options dialog of a destination whose pane loads its lists from the server, with
        /// the destination's address (urlSetting) and the settings given: without credentials for
        /// the host (noCredentials says so) it is cancelled, and so it is when the list named does
        /// not load in time (timeout says so) or the pane stays disabled or the list empty. Once the
        /// list has loaded, choose does the user's part and OK is pressed; the settings chosen are
        /// printed below settingsTitle. A value that a list lacks is thrown once the dialog has
        /// closed.
        /// </summary>
        private static int ShowDestinationOptions(DestinationProvider provider, string urlSetting, string host, Dictionary<string, string> values, string list, string noCredentials, string timeout, string settingsTitle, Action<DestinationDialog> choose)
        {
            using (var dialog = new DestinationDialog(provider, Publisher.CredentialsRegistry, null) { UA = new ConsoleUserAssistant(), ExecContext = new ExecContext() })
            {
                dialog[urlSetting] = "https://" + host;
                foreach (var setting in values.Where(v => !v.Key.Equals("Host", StringComparison.OrdinalIgnoreCase)))
                    dialog[setting.Key] = setting.Value;

                var loadingList = Find<ComboBox>(dialog, list);
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                var started = DateTime.Now;
                Exception failure = null;
                dialog.Shown += (o, e) =>
                {
                    if (!dialog.HasCredentials(dialog.Host))
                    {
                        Console.Error.WriteLine(noCredentials, dialog.Host);
                        dialog.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    timer.Start();
                };
                timer.Tick += (o, e) =>
                {
                    if (dialog.GetControlProperty(loadingList, ControlProperties.loading) as bool? != false)
                    {
                        if (DateTime.Now - started > ServiceNowLoadTimeout)
                        {
                            timer.Stop();
                            Console.Error.WriteLine(timeout);
                            dialog.DialogResult = DialogResult.Cancel;
                        }
                        return;
                    }
                    timer.Stop();
                    if (!dialog.OptionsControl.Enabled || loadingList.Items.Count == 0)
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    if (DoUserPart(dialog, () => choose(dialog), ref failure))
                        Find<Button>(dialog, "_OKButton").PerformClick();
                };
                var result = dialog.ShowDialog();
                timer.Dispose();
                if (failure != null)
                    throw failure;
                if (result != DialogResult.OK)
                    return 1;
                return PrintSettings(settingsTitle, dialog.GetSettings());
            }
        }

        /// <summary>
        /// Prints the settings, by key, below the title; returns 0.
        /// </summary>
        private static int PrintSettings(string title, Dictionary<string, string> settings)
        {
            Console.WriteLine(title);
            foreach (var setting in settings.OrderBy(s => s.Key, StringComparer.Ordinal))
                Console.WriteLine("  {0}={1}", setting.Key, setting.Value);
            return 0;
        }

        private static void PrintItems(string title, ComboBox combo)
        {
            Console.WriteLine(title);
            foreach (DialogItem item in combo.Items)
                Console.WriteLine("  {0}  {1}", item.Value, item.Text);
        }

        /// <summary>
        /// Selects the item whose value or text is the given one, as the user would (an unknown or
        /// empty one leaves the selection as it is); false when the list has no such item.
        /// </summary>
        private static bool Select(ComboBox combo, string valueOrText)
        {
            if (string.IsNullOrEmpty(valueOrText))
                return true;
            for (int i = 0; i < combo.Items.Count; i++)
            {
                var item = (DialogItem)combo.Items[i];
                if (Convert.ToString(item.Value) == valueOrText || item.Text == valueOrText)
                {
                    if (combo.SelectedIndex != i)
                        combo.SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Selects the item as Select does; one the list lacks is reported as the dialogs report a
        /// name they do not list.
        /// </summary>
        private static void SelectListed(ComboBox combo, string valueOrText)
        {
            if (!Select(combo, valueOrText))
                throw new CommandException(string.Format(S.Get(1311, "The dialog lists no '{0}'."), valueOrText));
        }

        private async Task<int> PublishServiceNowAsync(string[] args, CancellationToken cancellationToken)
        {
            var output = OutputFolder(args);
            var values = ParseServiceNowArguments(args, 1);
            string host = Required(values, "Host");
            UseServiceNowHost(host);

            var publisher = new Publisher { Host = host, SourceFolder = output };
            var project = LoadPublishProject(publisher, values);

            var settings = new Dictionary<string, string>
            {
                ["TocDefinesCats"] = "True",
                ["DefaultKnowledgeBase"] = Required(values, "DefaultKnowledgeBase"),
                ["ServiceNowDefaultCategory"] = string.Empty,
                ["Exclusions"] = "Default.htm,Default_CSH.htm,Search.htm",
                ["DefaultKeywords"] = string.Empty,
                ["KeywordsForKeywords"] = "True",
                ["ConceptsForKeywords"] = "False",
                ["KeywordsForTags"] = "False",
                ["ConceptsForTags"] = "False",
                ["DefaultTags"] = string.Empty,
                ["WorkflowState"] = "draft",
                ["PruneKeywords"] = "False",
                ["PruneTags"] = "False",
                ["DestinationName"] = "ServiceNow",
                ["ProjectName"] = project?.SourceUrl.GetFileName() ?? output.GetFileName(),
                ["UseVersioning"] = "False"
            };
            // With versioning the transporter empties the publisher's lists: the summary counts its own actions.
            var transporter = new ServiceNowFileTransporter();
            return await PublishWithSettingsAsync(publisher, transporter, settings, values,
                S.Get(506, "There are no credentials for {0}; log in first (catapult login servicenow)."),
                S.Get(516, "Published to {0}: {1} uploaded, {2} unchanged, {3} removed, {4} failed, {5} errors, {6} warnings."), transporter.VersioningCounts);
        }

        /// <summary>
        /// The output folder the first argument names; it must exist.
        /// </summary>
        private static Url OutputFolder(string[] args)
        {
            if (args.Length == 0)
                throw new CommandException(S.Get(514, "The output folder is missing."));
            var output = new Url(Path.GetFullPath(args[0]) + "/");
            if (!output.DoesDirectoryExist())
                throw new CommandException(string.Format(S.Get(515, "The output folder '{0}' does not exist."), args[0]));
            return output;
        }

        /// <summary>
        /// Loads the project named (Project=) into the publisher and gives the publisher its
        /// target (Target=, else the project's) and the RemoveStaleFiles and OverwriteAllFiles
        /// given; returns the project, or null.
        /// </summary>
        private static CatapultProject LoadPublishProject(Publisher publisher, Dictionary<string, string> values)
        {
            CatapultProject project = null;
            if (values.TryGetValue("Project", out var projectPath))
            {
                project = new CatapultProject();
                project.Load(new Url(Path.GetFullPath(projectPath)));
                publisher.ProjectFolder = project.BaseUrl;
                publisher.Language = project.GetProjectProperty("xml:lang") ?? publisher.Language;
            }
            publisher.Target = LoadServiceNowTarget(project, values.TryGetValue("Target", out var targetPath) ? targetPath : null);
            if (values.TryGetValue("RemoveStaleFiles", out var removeStale))
                publisher.RemoveStaleFiles = Convert.ToBoolean(removeStale);
            if (values.TryGetValue("OverwriteAllFiles", out var overwrite))
                publisher.OverwriteAllFiles = Convert.ToBoolean(overwrite);
            return project;
        }

        /// <summary>
        /// Publishes with the destination's default settings, each replaced by the value given,
        /// and the credentials kept for the publisher's host and directory (noCredentials says
        /// when there are none); prints the counts with published (uploaded, unchanged and
        /// removed: the publisher's files, unless counts gives them). 0 when nothing failed.
        /// </summary>
        private static async Task<int> PublishWithSettingsAsync(Publisher publisher, FileTransporter transporter, Dictionary<string, string> settings, Dictionary<string, string> values, string noCredentials, string published,
            Func<int[]> counts = null)
        {
            foreach (string key in settings.Keys.ToList())
            {
                if (values.TryGetValue(key, out var value))
                    settings[key] = value;
            }

            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            if (!safe.LookupCredential(publisher.Host, publisher.Directory, out var user, out var password))
                throw new CommandException(string.Format(noCredentials, publisher.Host));

            await publisher.PublishAsync(transporter, settings, user, password);
            int[] done = counts?.Invoke() ?? new[] { publisher.Uploaded.Count, publisher.Unchanged.Count, publisher.Removed.Count };
            Console.WriteLine(published,
                publisher.Host, done[0], done[1], done[2], publisher.Failed.Count,
                publisher.ExecContext.Exceptions.Count, publisher.ExecContext.Warnings.Count);
            return publisher.Failed.Count == 0 && publisher.ExecContext.Exceptions.Count == 0 ? 0 : 1;
        }

        /// <summary>
        /// The target named (absolute or from the project's folder), else the project's default
        /// target, else its first; without a project an empty target.
        /// </summary>
        private static CatapultTargetFile LoadServiceNowTarget(CatapultProject project, string path)
        {
            if (path != null)
            {
                var named = project != null ? project.TryLoadTarget(new Url(path)) : null;
                if (named == null)
                {
                    named = new CatapultTargetFile(project);
                    named.Load(new Url(Path.GetFullPath(path)));
                }
                return named;
            }
            if (project == null)
                return new CatapultTargetFile();
            string defaultTarget = project.GetProjectProperty("DefaultTarget");
            var target = string.IsNullOrEmpty(defaultTarget) ? null : project.TryLoadTarget(new Url(defaultTarget));
            return target ?? project.CollectTargets().Select(url => project.TryLoadTarget(url)).FirstOrDefault(t => t != null) ?? new CatapultTargetFile(project);
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).OfType<T>().First();
        }

        /// <summary>
        /// The one thread of the program that runs windows (an STA thread with a message loop, kept
        /// for the program's life): Windows Forms under Mono hands its asynchronous work to the
        /// first thread that used it, so every window must live on that thread.
        /// </summary>
        private static readonly Lazy<Control> WindowThread = new Lazy<Control>(() =>
        {
            Control marshal = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                marshal = new Control();
                marshal.CreateControl();
                ready.Set();
                System.Windows.Forms.Application.Run();
            }) { IsBackground = true, Name = "Windows" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return marshal;
        });

        /// <summary>
        /// Ends the window thread's message loop, if a command started it, and waits for the
        /// thread, so that the program exits when its command is done.
        /// </summary>
        private static void EndWindowThread()
        {
            if (!WindowThread.IsValueCreated)
                return;
            Thread thread = null;
            WindowThread.Value.Invoke((Action)(() =>
            {
                thread = Thread.CurrentThread;
                WindowThread.Value.Dispose();
                System.Windows.Forms.Application.ExitThread();
            }));
            thread.Join();
        }

        /// <summary>
        /// Runs windowed work on the program's window thread and waits for it, so that the
        /// console's async context stays free of Windows Forms; meanwhile what the parts tell the
        /// user through UserAssistant.Shared goes to the console.
        /// </summary>
        private static int RunWindowed(Func<int> work)
        {
            int result = 1;
            Exception failure = null;
            WindowThread.Value.Invoke((Action)(() =>
            {
                var shared = UserAssistant.Shared;
                UserAssistant.Shared = new ConsoleUserAssistant();
                try
                {
                    result = work();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    UserAssistant.Shared = shared;
                }
            }));
            if (failure != null)
                throw failure;
            return result;
        }

        /// <summary>
        /// The dialogs' user assistant in a console: errors to standard error, notes to standard
        /// output.
        /// </summary>
        private class ConsoleUserAssistant : IUserAssistant
        {
            public System.Windows.Forms.Control Owner => null;
            public void ReportException(string message, string title = null)
            {
                Console.Error.WriteLine(message);
            }

            public void Prompt(string message, string title)
            {
                Console.WriteLine(message);
            }
        }
    }
}
