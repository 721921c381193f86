/*
 * Adds console commands that log in to Salesforce, log out, show the destination options and
 * publish an output folder, driving the provider's WinForms dialogs with no one at the screen.
 * Login either signs in with the transporter's password grant or shows the destination dialog,
 * whose embedded browser is swapped for a console browser that fetches pages over HTTP and fills
 * in the login form. The options command polls the pane with a timer until its lists have loaded,
 * then selects values, works the Channels and Categories dialogs and prints the results. Login and
 * logout replace WebBrowserProvider.Shared and restore it in a finally block, and every console
 * browser shares one static cookie store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.AppKit.WebBrowser;
using TELTATRO.AppKit.WebBrowser.Events;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.SalesforceKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The Salesforce Knowledge destination (015): logging in on the login host's page in the
    /// provider's own login dialog (or with the password grant the transporter offers), logging
    /// out, the options pane with its Channels and Categories dialogs, and publishing an output
    /// folder. Host=host[:port] names the login host (the SALESFORCE_LOGIN_HOST setting that
    /// SalesforceClient reads, SALESFORCE_SANDBOX_LOGIN_HOST with Sandbox=True); the org's
    /// instance is the one the login hands out. Credentials are kept in the password safe below
    /// Publisher.CredentialsRegistry under the login host.
    /// </summary>
    public partial class Program
    {
        /// <summary>
        /// Each command pairs a name and usage text with a handler; login and options parse their
        /// arguments from position 0 and ignore the cancellation token.
        /// </summary>
        private void AddSalesforceCommands()
        {
            _commands.Add(new Command("login salesforce", "login salesforce [Host=<login host>] [Sandbox=True] User=<user> Password=<password> [Grant=password]",
                S.Get(900, "Logs in to Salesforce on the login page of the login dialog (or with the password grant) and keeps the tokens."), (args, ct) => LoginSalesforceAsync(ParseServiceNowArguments(args, 0))));
            _commands.Add(new Command("logout salesforce", "logout salesforce [Host=<login host>] [Sandbox=True]",
                S.Get(901, "Logs out of Salesforce: revokes the refresh token and forgets the credentials."), LogoutSalesforceAsync));
            // The options handler is synchronous, so its exit code is wrapped with Task.FromResult
            // to fit the asynchronous command signature.
            _commands.Add(new Command("options salesforce", "options salesforce [Host=<login host>] [Sandbox=True] [ArticleType=<name>] [Channels=Pkb,Csp] [Categories=<group>:<category>,...] [<Setting>=<value> ...]",
                S.Get(902, "Shows the destination options with the org's article types, rich text fields, record types and libraries; prints the chosen settings."), (args, ct) => Task.FromResult(SalesforceOptions(ParseServiceNowArguments(args, 0)))));
            _commands.Add(new Command("publish salesforce", "publish salesforce <output-folder> [Host=<login host>] ArticleType=<name> [Project=<flprj>] [<Setting>=<value> ...]",
                S.Get(903, "Publishes an output folder to Salesforce Knowledge as articles."), PublishSalesforceAsync));
        }

        /// <summary>
        /// Points SalesforceClient at the login host given (Host=) and tells whether the sandbox
        /// login host is meant; returns the login host.
        /// </summary>
        private static string UseSalesforceHost(Dictionary<string, string> values, out bool sandbox)
        {
            // Sandbox defaults to false; Convert.ToBoolean takes only "true" or "false" in any
            // case and throws FormatException for other text.
            sandbox = values.TryGetValue("Sandbox", out var s) && Convert.ToBoolean(s);
            // The variable is set for this process only and before GetLoginHost is asked; without
            // Host= the existing setting stands.
            if (values.TryGetValue("Host", out var host) && !string.IsNullOrEmpty(host))
                Environment.SetEnvironmentVariable(sandbox ? "SALESFORCE_SANDBOX_LOGIN_HOST" : "SALESFORCE_LOGIN_HOST", host);
            return SalesforceClient.GetLoginHost(sandbox);
        }

        /// <summary>
        /// The credentials' folder in the password safe: the provider's login path, as the host
        /// hands it to Login.
        /// </summary>
        private static string SalesforceDirectory => new SalesforceDestinationProvider().GetPath();

        private async Task<int> LoginSalesforceAsync(Dictionary<string, string> values)
        {
            string host = UseSalesforceHost(values, out bool sandbox);
            // User and password are needed on the browser path too, because the page handler types
            // them into the login form.
            string user = Required(values, "User"), password = Required(values, "Password");
            // Only the exact, case-sensitive value "password" picks the password grant; any other
            // Grant value falls through to the browser login.
            if (values.TryGetValue("Grant", out var grant) && grant == "password")
                return await LoginSalesforceWithPasswordAsync(host, user, password, sandbox);

            var browsers = new ConsoleWebBrowserProvider();
            var previous = WebBrowserProvider.Shared;
            // The dialog builds its browser through the shared provider, so this swap must come
            // before the dialog is created; the finally block puts the previous provider back even
            // when the login throws.
            WebBrowserProvider.Shared = browsers;
            try
            {
                return RunWindowed(() =>
                {
                    var provider = new SalesforceDestinationProvider();
                    var ua = new ConsoleUserAssistant();
                    using (var dialog = new DestinationDialog(provider, Publisher.CredentialsRegistry, provider.GetPath()) { UA = ua, ExecContext = new ExecContext() })
                    {
                        // Both flags are captured by the handlers below; submitted ensures the
                        // form is filled in only once.
                        bool loggedIn = false, submitted = false;
                        // The user's part on the login page: the first time it shows, enter the
                        // user name and password; a page shown again tells why it refused them.
                        browsers.PageLoaded = browser =>
                        {
                            // Pages that load while the hosting form is hidden, or with no form
                            // around the browser, are ignored; the null check and "!= true" cover
                            // both.
                            if (browser.FindForm()?.Visible != true)
                                return;
                            var form = browser.ReadForm();
                            // The first page with a form gets the credentials; if the login page
                            // comes back after that, the code falls through and prints the page's
                            // text instead of submitting again.
                            if (form != null && !submitted)
                            {
                                submitted = true;
                                // "username" and "pw" are the field names filled in; hidden inputs
                                // read by ReadForm are sent back unchanged.
                                form["username"] = user;
                                form["pw"] = password;
                                browser.Submit(form);
                                return;
                            }
                            // The user reads the page and closes the dialog.
                            Console.Error.WriteLine(browser.PageText);
                            // Closing the form ends the login attempt, so Login returns and the
                            // dialog can close.
                            browser.FindForm()?.Close();
                        };
                        // Login is queued on the dialog's message loop after it shows, so the
                        // browser control exists and can pump messages; closing the dialog
                        // afterwards lets ShowDialog return.
                        dialog.Shown += (o, e) => dialog.BeginInvoke((Action)(() =>
                        {
                            loggedIn = provider.Login(dialog, ua, provider.GetPath(), Publisher.CredentialsRegistry, sandbox);
                            dialog.Close();
                        }));
                        dialog.ShowDialog();
                        // A failed or cancelled login gives exit code 1 with no message of its
                        // own.
                        if (!loggedIn)
                            return 1;
                        Console.WriteLine(S.Get(904, "Logged in to {0}; the refresh token is kept for {0}."), host);
                        return 0;
                    }
                });
            }
            finally
            {
                WebBrowserProvider.Shared = previous;
            }
        }

        /// <summary>
        /// The password grant, as the options pane signs in when the saved user is a mail address:
        /// the transporter's own sign-in; on success the user and password are kept for the host.
        /// Another user name is refused (the transporter would take the password for a refresh
        /// token).
        /// </summary>
        private static async Task<int> LoginSalesforceWithPasswordAsync(string host, string user, string password, bool sandbox)
        {
            try
            {
                // The MailAddress constructor throws FormatException for text that is not a mail
                // address, which is the only check done here.
                new MailAddress(user);
            }
            catch (FormatException)
            {
                Console.Error.WriteLine(S.Get(923, "The password grant takes a user name that is a mail address, not '{0}'."), user);
                return 1;
            }
            // SandboxLogin is set before InitializeAsync, so the sign-in goes to the matching
            // login host.
            var transporter = new SalesforceFileTransporter { SandboxLogin = sandbox };
            try
            {
                // Any exception from the sign-in is printed with its message and gives exit code
                // 1, and nothing is saved.
                await transporter.InitializeAsync(user, password);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(S.Get(905, "Login failed.") + " " + e.Message);
                return 1;
            }
            // Load comes first so other saved credentials survive; AddCredential files the user
            // and password under the same host and directory that logout looks up, and Save writes
            // them back.
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            safe.AddCredential(host, SalesforceDirectory, user, password);
            safe.Save();
            Console.WriteLine(S.Get(906, "Logged in to {0} as {1}; the credentials are kept for {0}."), host, user);
            return 0;
        }

        /// <summary>
        /// The provider's logout (the credentials forgotten, cookies, then the revocation it starts
        /// in the background). The command waits for that revocation, then until the refresh token
        /// no longer signs in.
        /// </summary>
        private async Task<int> LogoutSalesforceAsync(string[] args, CancellationToken cancellationToken)
        {
            var values = ParseServiceNowArguments(args, 0);
            string host = UseSalesforceHost(values, out bool sandbox);
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            // For a password-grant login the value read into refreshToken is the saved password.
            if (!safe.LookupCredential(host, SalesforceDirectory, out var user, out var refreshToken))
                throw new CommandException(string.Format(S.Get(907, "There are no credentials for {0}; log in first (catapult login salesforce)."), host));

            // The completion source captures the task handed to the Revoking event; TrySetResult
            // keeps the first task and ignores later ones.
            var revocation = new TaskCompletionSource<Task>();
            Action<Task> revoking = task => revocation.TrySetResult(task);
            var previous = WebBrowserProvider.Shared;
            WebBrowserProvider.Shared = new ConsoleWebBrowserProvider();
            // The handler is attached before Logout starts so the event cannot be missed, and it
            // is detached in the finally block because the event is static.
            SalesforceClient.Revoking += revoking;
            try
            {
                // Logout runs with no owner window; its result is not used, and success is judged
                // by the token check below.
                RunWindowed(() => new SalesforceDestinationProvider().Logout(null, new ConsoleUserAssistant(), SalesforceDirectory, Publisher.CredentialsRegistry, sandbox) ? 0 : 1);
                // The command waits for the revocation to be announced or for the timeout; only if
                // it was announced does it wait for the revocation task, and WhenAny on that task
                // does not rethrow its failure. A cancelled token completes the delay at once, so
                // the wait ends without throwing.
                if (await Task.WhenAny(revocation.Task, Task.Delay(ServiceNowLoadTimeout, cancellationToken)) == revocation.Task)
                    await Task.WhenAny(revocation.Task.Result);
            }
            finally
            {
                WebBrowserProvider.Shared = previous;
                SalesforceClient.Revoking -= revoking;
            }

            // A user containing "@" counts as revoked without checking, since the password grant
            // saves a password for such users rather than a refresh token.
            bool revoked = user != null && user.Contains("@");
            // Up to 50 sign-in attempts with a 200 ms pause after each successful one; the first
            // HttpWebException counts as revoked. For example, a token that still works all 50
            // times takes at least 10 seconds and gives exit code 1.
            for (int i = 0; i < 50 && !revoked; i++)
            {
                try
                {
                    // Each attempt uses a fresh client that is disposed before the pause.
                    using (var client = new SalesforceClient { IsSandbox = sandbox })
                        await client.InitializeAsync(refreshToken, (Action<string, string>)null);
                    await Task.Delay(200, cancellationToken);
                }
                catch (HttpWebException)
                {
                    revoked = true;
                }
            }
            Console.WriteLine(revoked ? S.Get(908, "Logged out of {0}.") : S.Get(909, "Logged out of {0}; the refresh token could not be revoked."), host);
            return revoked ? 0 : 1;
        }

        private int SalesforceOptions(Dictionary<string, string> values)
        {
            // The call is made for its side effects: it sets the login host and reports the
            // sandbox flag.
            UseSalesforceHost(values, out bool sandbox);
            return RunWindowed(() =>
            {
                var provider = new SalesforceDestinationProvider();
                using (var dialog = new DestinationDialog(provider, Publisher.CredentialsRegistry, provider.GetPath()) { UA = new ConsoleUserAssistant(), ExecContext = new ExecContext(), IsSandbox = sandbox })
                {
                    // These four lists are filled by the pane itself, so they are excluded,
                    // together with the command-only options, from the settings copied into the
                    // dialog; the key match ignores case.
                    var lists = new[] { "ArticleType", "RichTextField", "RecordType", "AssetLibrary" };
                    foreach (var setting in values.Where(v => !new[] { "Host", "Sandbox", "Channels", "Categories" }.Concat(lists).Contains(v.Key, StringComparer.OrdinalIgnoreCase)))
                        dialog[setting.Key] = setting.Value;
                    // Each list is a combo box named "sync_attribute_" followed by the setting
                    // name.
                    var combos = lists.ToDictionary(l => l, l => Find<ComboBox>(dialog, "sync_attribute_" + l));
                    // A WinForms timer ticks on the UI thread every 100 ms; step records whether
                    // the article type has been chosen yet.
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    var started = DateTime.Now;
                    int step = 0;
                    Exception failure = null;
                    // A list counts as loaded only when its loading property is exactly false; a
                    // missing value counts as still loading.
                    bool Loaded(string list) => dialog.GetControlProperty(combos[list], ControlProperties.loading) as bool? == false;
                    dialog.Shown += (o, e) =>
                    {
                        // Without saved credentials the dialog is cancelled before the timer
                        // starts, and setting DialogResult closes the modal dialog.
                        if (!dialog.HasCredentials(dialog.Host))
                        {
                            Console.Error.WriteLine(S.Get(907, "There are no credentials for {0}; log in first (catapult login salesforce)."), dialog.Host);
                            dialog.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        timer.Start();
                    };
                    timer.Tick += (o, e) =>
                    {
                        // The timeout runs from just before ShowDialog and covers every step, so
                        // slow loading of either phase ends in Cancel.
                        if (DateTime.Now - started > ServiceNowLoadTimeout)
                        {
                            timer.Stop();
                            Console.Error.WriteLine(S.Get(910, "The article types did not load in time."));
                            dialog.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        // The pane signs in, then loads the article types and the libraries.
                        if (step == 0)
                        {
                            // In the first phase the handler waits for both the article types and
                            // the libraries to load.
                            if (!Loaded("ArticleType") || !Loaded("AssetLibrary"))
                                return;
                            // If the pane is still disabled after loading, the dialog is cancelled
                            // without a message.
                            if (!dialog.OptionsControl.Enabled)
                            {
                                timer.Stop();
                                dialog.DialogResult = DialogResult.Cancel;
                                return;
                            }
                            // Choosing the article type loads its rich text fields and record types.
                            step = 1;
                            // ArticleType= with an empty value clears the choice; when the key is
                            // absent, TryGetValue leaves articleType null and SelectListed
                            // receives null.
                            if (values.TryGetValue("ArticleType", out var articleType) && articleType == string.Empty)
                                combos["ArticleType"].SelectedIndex = -1;
                            else if (!DoUserPart(dialog, () => SelectListed(combos["ArticleType"], articleType), ref failure))
                                timer.Stop();
                            // Returning here leaves the next ticks to wait for the lists that
                            // depend on the article type.
                            return;
                        }
                        // With no article type chosen, the rich text fields and record types are
                        // not awaited.
                        if (combos["ArticleType"].SelectedIndex >= 0 && (!Loaded("RichTextField") || !Loaded("RecordType")))
                            return;
                        // The timer stops before the user's part because ChooseInDialog pumps
                        // messages with DoEvents, which would otherwise run this handler again.
                        timer.Stop();
                        // If DoUserPart returns false, OK is not pressed; any failure it stores is
                        // thrown after ShowDialog returns.
                        if (!DoUserPart(dialog, () =>
                        {
                            SelectListed(combos["RichTextField"], values.TryGetValue("RichTextField", out var field) ? field : null);
                            SelectListed(combos["RecordType"], values.TryGetValue("RecordType", out var recordType) ? recordType : null);
                            SelectListed(combos["AssetLibrary"], values.TryGetValue("AssetLibrary", out var library) ? library : null);
                            PrintItems(S.Get(911, "Article types:"), combos["ArticleType"]);
                            PrintItems(string.Format(S.Get(912, "Rich text fields of {0}:"), combos["ArticleType"].Text), combos["RichTextField"]);
                            PrintItems(string.Format(S.Get(913, "Record types of {0}:"), combos["ArticleType"].Text), combos["RecordType"]);
                            PrintItems(S.Get(914, "Libraries:"), combos["AssetLibrary"]);
                            if (values.TryGetValue("Channels", out var channels))
                                ChooseInDialog<ChannelsDialog>(dialog, "mSelectChannelsButton", d => CheckChannels(d, channels));
                            if (values.TryGetValue("Categories", out var categories))
                                ChooseInDialog<CategoriesDialog>(dialog, "mCategorySelectionButton", d => CheckCategories(d, categories));
                            PrintUrlNames(dialog);
                        }, ref failure))
                            return;
                        // Pressing OK runs the dialog's own validation; if that leaves the result
                        // other than OK, the dialog is cancelled so that ShowDialog returns.
                        Find<Button>(dialog, "_OKButton").PerformClick();
                        if (dialog.DialogResult != DialogResult.OK)
                        {
                            Console.Error.WriteLine(S.Get(915, "The options were refused."));
                            dialog.DialogResult = DialogResult.Cancel;
                        }
                    };
                    var result = dialog.ShowDialog();
                    // The timer is disposed only after the dialog has closed, so no tick runs on a
                    // disposed dialog.
                    timer.Dispose();
                    // A failure from the user's part is rethrown here, outside the message loop.
                    if (failure != null)
                        throw failure;
                    if (result != DialogResult.OK)
                        return 1;
                    // The lists the pane fills itself are not synced: the host reads them off the pane.
                    var settings = dialog.GetSettings();
                    // A list with no text is reported as an empty string rather than null.
                    foreach (var list in lists)
                        settings[list] = dialog.GetControlString(combos[list]) ?? string.Empty;
                    return PrintSettings(S.Get(916, "Settings:"), settings);
                }
            });
        }

        /// <summary>
        /// Presses the pane's button that opens a dialog of type T, lets choose do the user's part
        /// in it once it shows, and presses its OK button; when choose fails (a name the dialog
        /// does not list), the dialog is cancelled and the error thrown.
        /// </summary>
        private static void ChooseInDialog<T>(Form owner, string button, Action<T> choose) where T : Dialog
        {
            // done is set whether or not choose succeeded, which ends the wait loop below.
            bool done = false;
            Exception failure = null;
            // The handler is attached to the static DialogShown event, and the type test ignores
            // dialogs of other types.
            EventHandler shown = (o, e) =>
            {
                if (o is T chooser)
                {
                    // The work is queued with BeginInvoke so the dialog finishes showing before
                    // its controls are changed.
                    chooser.BeginInvoke((Action)(() =>
                    {
                        // The OK button is looked up under both spellings, mOKButton and
                        // mOkButton; First throws if the dialog has neither.
                        if (DoUserPart(chooser, () => choose(chooser), ref failure))
                            chooser.Controls.Find("mOKButton", true).Concat(chooser.Controls.Find("mOkButton", true)).OfType<Button>().First().PerformClick();
                        done = true;
                    }));
                }
            };
            // Subscribing before the click ensures the dialog's first showing is seen; the finally
            // block removes the handler from the static event.
            Dialog.DialogShown += shown;
            try
            {
                // The pane may load what the dialog shows first; the dialog opens once it has.
                Find<Button>(owner, button).PerformClick();
                // PerformClick may return before the dialog opens, while the pane is still
                // loading, so the loop pumps messages until done or the timeout; a timeout on its
                // own throws nothing.
                var until = DateTime.Now + ServiceNowLoadTimeout;
                while (!done && DateTime.Now < until)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            finally
            {
                Dialog.DialogShown -= shown;
            }
            if (failure != null)
                throw failure;
        }

        /// <summary>
        /// Ticks the channels named by their values (Pkb, Csp, Prm) or their labels, and prints
        /// what the dialog returns; one the dialog does not list is thrown.
        /// </summary>
        private static void CheckChannels(ChannelsDialog dialog, string channels)
        {
            var list = Find<CheckedListBox>(dialog, "mChannelsList");
            // Names are split on commas with empty entries dropped but not trimmed, so "Pkb, Csp"
            // looks for " Csp" and throws.
            var wanted = channels.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // A name matches an item's Value or its Literal exactly, with case counting.
            var unlisted = wanted.FirstOrDefault(w => !dialog.Items.Any(i => i.Value == w || i.Literal == w));
            if (unlisted != null)
                throw new CommandException(string.Format(S.Get(1311, "The dialog lists no '{0}'."), unlisted));
            // Every item is set, so channels not named become unticked.
            for (int i = 0; i < dialog.Items.Count; i++)
                list.SetItemChecked(i, wanted.Contains(dialog.Items[i].Value) || wanted.Contains(dialog.Items[i].Literal));
            Console.WriteLine(S.Get(917, "Channels: {0}"), dialog.SelectedChannels);
        }

        /// <summary>
        /// Ticks, group by group, the categories named group:category (API names), and prints what
        /// the dialog returns; one the dialog does not list is thrown.
        /// </summary>
        private static void CheckCategories(CategoriesDialog dialog, string categories)
        {
            var groups = Find<ListBox>(dialog, "mGroupList");
            var tree = Find<TreeView>(dialog, "mCategoryTree");
            // Each entry splits on ':' into group and category; "Products:Phones" gives
            // ["Products", "Phones"], while an entry with no colon has one part, never matches and
            // is reported as unlisted.
            var wanted = categories.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split(':')).ToList();
            var unlisted = wanted.ToList();
            for (int i = 0; i < groups.Items.Count; i++)
            {
                // The tree is read after each group is selected, so what is printed and ticked for
                // group i is what the tree shows for it.
                groups.SelectedIndex = i;
                // The group name comes from dialog.Groups at the same index as the list box item.
                string group = dialog.Groups[i].FullName;
                Console.WriteLine(S.Get(918, "Categories of {0}: {1}"), group, string.Join(", ", Traverse(tree.Nodes).Select(n => n.Name)));
                foreach (TreeNode node in Traverse(tree.Nodes))
                {
                    // Only unticked nodes are ticked; nodes that are not named keep their state,
                    // unlike channels.
                    if (wanted.Any(w => w[0] == group && w.Length > 1 && w[1] == node.Name) && !node.Checked)
                        node.Checked = true;
                }
                // An entry leaves the unlisted set once its group's tree has a node with the
                // category's name.
                unlisted.RemoveAll(w => w[0] == group && w.Length > 1 && Traverse(tree.Nodes).Any(n => n.Name == w[1]));
            }
            if (unlisted.Count > 0)
                throw new CommandException(string.Format(S.Get(1311, "The dialog lists no '{0}'."), string.Join(":", unlisted[0])));
            Console.WriteLine(S.Get(919, "Categories: {0}"), dialog.Selections);
        }

        /// <summary>
        /// Walks the tree depth first, each node before its children, recursing into every level.
        /// </summary>
        private static IEnumerable<TreeNode> Traverse(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in Traverse(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>
        /// The URL name the pane previews for each naming choice, then the choice asked for is
        /// restored; and the Salesforce locale of some project languages.
        /// </summary>
        private static void PrintUrlNames(DestinationDialog dialog)
        {
            var naming = Find<ComboBox>(dialog, "sync_attribute_UrlGenerator");
            var preview = Find<Control>(dialog, "mPreviewBox");
            // The current naming choice is saved so it can be restored after each choice has been
            // previewed.
            var chosen = naming.SelectedIndex;
            Console.WriteLine(S.Get(920, "URL names of the sample topic (Content\\Topic.htm, \"Topic Title\", CSH_Identifier, affix \"{0}\"):"), Find<Control>(dialog, "sync_attribute_UrlAffix").Text);
            for (int i = 0; i < naming.Items.Count; i++)
            {
                // Changing the selection refreshes the preview, which is read on the next line.
                naming.SelectedIndex = i;
                Console.WriteLine("  {0}  {1}", ((DialogItem)naming.Items[i]).Value, preview.Text);
            }
            naming.SelectedIndex = chosen;
            Console.WriteLine(S.Get(921, "Salesforce locales:"));
            // A fixed sample of project languages shows how ToSalesforceLocale maps them.
            foreach (var language in new[] { "en-us", "de-de", "fr", "pt-br", "zh-tw" })
                Console.WriteLine("  {0}  {1}", language, SalesforceFileTransporter.ToSalesforceLocale(language));
        }

        private async Task<int> PublishSalesforceAsync(string[] args, CancellationToken cancellationToken)
        {
            var output = OutputFolder(args);
            // The output folder is argument 0, so the settings are parsed from position 1.
            var values = ParseServiceNowArguments(args, 1);
            string host = UseSalesforceHost(values, out bool sandbox);

            // Directory matches the folder that login writes to, so the saved credentials are
            // found for the same host.
            var publisher = new Publisher { Host = host, SourceFolder = output, Directory = SalesforceDirectory };
            // LoadPublishProject may give null, and then the project name falls back to the output
            // folder's name.
            var project = LoadPublishProject(publisher, values);

            // The options pane's defaults; its RecordType list is the transporter's RecordTypeId.
            var settings = new Dictionary<string, string>
            {
                ["ArticleType"] = Required(values, "ArticleType"),
                ["RichTextField"] = string.Empty,
                ["Summary"] = string.Empty,
                ["PublishAfterUpload"] = "False",
                ["IncludeImages"] = "True",
                ["DestinationName"] = "Salesforce",
                ["ProjectName"] = project?.SourceUrl.GetFileName() ?? output.GetFileName(),
                ["Exclusions"] = "Default.htm,Default_CSH.htm,Search.htm",
                ["OptimizeUpload"] = "True",
                ["SandboxLogin"] = sandbox.ToString(),
                ["GenerateLightningLinks"] = "False",
                ["RecordTypeId"] = values.TryGetValue("RecordType", out var recordType) ? recordType : string.Empty,
                ["AssetLibrary"] = string.Empty,
                ["CategoryMappingType"] = "Default",
                ["Categories"] = string.Empty,
                ["PruneCategories"] = "False",
                ["UrlGenerator"] = "simple",
                ["UrlAffix"] = string.Empty,
                ["DestinationId"] = string.Empty,
                ["Channels"] = "Internal App:App"
            };
            // The transporter receives these defaults together with the command's own values; the
            // two messages are for a missing login and for the final counts.
            return await PublishWithSettingsAsync(publisher, new SalesforceFileTransporter(), settings, values,
                S.Get(907, "There are no credentials for {0}; log in first (catapult login salesforce)."),
                S.Get(922, "Published to {0}: {1} uploaded, {2} unchanged, {3} removed, {4} failed, {5} errors, {6} warnings."));
        }

        /// <summary>
        /// The program's embedded browsers: no engine draws pages here, so a page is read over
        /// HTTPS (redirects followed, each address first put to NavigationAllowed and then
        /// reported by AddressChanged, as a browser does) and the command does the user's part
        /// on it (PageLoaded). The cookies are one store for all of them.
        /// </summary>
        private class ConsoleWebBrowserProvider : IWebBrowserProvider
        {
            /// <summary>
            /// The store is static, so cookies set during login carry over to every browser created
            /// later in the same process.
            /// </summary>
            public static readonly CookieContainer Cookies = new CookieContainer();

            /// <summary>
            /// Set by the login command; it is called after every page load and after a network
            /// error.
            /// </summary>
            public Action<ConsoleWebBrowser> PageLoaded { get; set; }

            /// <summary>
            /// The browser type is ignored: every request gets a console browser that fills its
            /// parent.
            /// </summary>
            public IWebBrowser CreateWebBrowser(BrowserType browserType)
            {
                return new ConsoleWebBrowser(this) { Dock = DockStyle.Fill };
            }

            public IWebBrowser AcquireWebBrowser(object parentControl)
            {
                var parent = (Control)parentControl;
                // An existing console browser in the parent is reused, so repeated calls do not
                // stack browsers.
                var browser = parent.Controls.OfType<ConsoleWebBrowser>().FirstOrDefault() ?? (ConsoleWebBrowser)CreateWebBrowser(BrowserType.Standard);
                parent.Controls.Add(browser);
                return browser;
            }
        }

        private class ConsoleWebBrowser : Control, IWebBrowser
        {
            private readonly ConsoleWebBrowserProvider _provider;
            /// <summary>
            /// Automatic redirects are off so that LoadAsync can check and report each hop itself;
            /// every instance uses the shared cookie store.
            /// </summary>
            private readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = ConsoleWebBrowserProvider.Cookies });
            /// <summary>
            /// Every address that answered is recorded for ReadCookiesAsync.
            /// </summary>
            private readonly List<Uri> _visited = new List<Uri>();
            private string _address;

            public ConsoleWebBrowser(ConsoleWebBrowserProvider provider)
            {
                _provider = provider;
            }

            /// <summary>
            /// By default every address is allowed.
            /// </summary>
            public Func<string, bool> NavigationAllowed { get; set; } = url => true;

            public event WebBrowserAddressChangedEventHandler AddressChanged;

            public string Page { get; private set; } = string.Empty;

            /// <summary>
            /// Setting Address only starts a navigation; the getter changes once a response has
            /// arrived.
            /// </summary>
            public string Address { get => _address; set => Navigate(value); }

            /// <summary>
            /// Setting DocumentText replaces the page without loading anything or raising events.
            /// </summary>
            public string DocumentText { get => Page; set => Page = value; }

            public object ObjectForScripting { get; set; }

            public event TELTATRO.AppKit.WebBrowser.Events.WebBrowserDocumentCompletedEventHandler DocumentCompleted;

            /// <summary>
            /// The console browser runs no script.
            /// </summary>
            public void ExecuteScriptAsync(string script, params object[] args)
            {
            }

            /// <summary>
            /// The page's error message (id="error"), else its text, without markup.
            /// </summary>
            public string PageText
            {
                get
                {
                    // Takes the first element with id="error" up to the next closing tag; tags
                    // become spaces, entities are decoded and the ends are trimmed.
                    var error = Regex.Match(Page, "id=\"error\"[^>]*>(?<e>.*?)</", RegexOptions.Singleline);
                    return WebUtility.HtmlDecode(Regex.Replace(error.Success ? error.Groups["e"].Value : Page, "<[^>]+>", " ")).Trim();
                }
            }

            public void Navigate(string url)
            {
                // The task is discarded, so Navigate returns at once and the result arrives
                // through PageLoaded and DocumentCompleted.
                _ = LoadAsync(HttpMethod.Get, url, null);
            }

            /// <summary>
            /// The page's first form: its action and its named inputs with their values.
            /// </summary>
            public Dictionary<string, string> ReadForm()
            {
                // Only the first form with a double-quoted action attribute matches; a page
                // without one gives null.
                var form = Regex.Match(Page, "<form[^>]*action=\"(?<a>[^\"]*)\"[^>]*>(?<f>.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (!form.Success)
                    return null;
                // The action is kept under the key "<action>" next to the fields.
                var fields = new Dictionary<string, string> { ["<action>"] = WebUtility.HtmlDecode(form.Groups["a"].Value) };
                foreach (Match input in Regex.Matches(form.Groups["f"].Value, "<input(?<i>[^>]*)>", RegexOptions.IgnoreCase))
                {
                    var name = Regex.Match(input.Groups["i"].Value, "name=\"(?<v>[^\"]*)\"");
                    var type = Regex.Match(input.Groups["i"].Value, "type=\"(?<v>[^\"]*)\"").Groups["v"].Value;
                    // Inputs without a name, and submit buttons, are skipped; a missing value
                    // gives an empty string, and a later input with the same name overwrites an
                    // earlier one.
                    if (name.Success && type != "submit")
                        fields[name.Groups["v"].Value] = WebUtility.HtmlDecode(Regex.Match(input.Groups["i"].Value, "value=\"(?<v>[^\"]*)\"").Groups["v"].Value);
                }
                return fields;
            }

            /// <summary>
            /// Sends the form (from ReadForm, filled in) as its Submit button does.
            /// </summary>
            public void Submit(Dictionary<string, string> form)
            {
                // A relative action is resolved against the current address, so a page must have
                // loaded first.
                var action = new Uri(new Uri(_address), form["<action>"]).ToString();
                // The "<action>" entry is left out of the posted fields.
                var content = new FormUrlEncodedContent(form.Where(f => f.Key != "<action>"));
                _ = LoadAsync(HttpMethod.Post, action, content);
            }

            private async Task LoadAsync(HttpMethod method, string url, HttpContent content)
            {
                while (true)
                {
                    // Each hop, redirects included, is asked first; a refusal ends the load
                    // silently with no PageLoaded.
                    if (!NavigationAllowed(url))
                        return;
                    HttpResponseMessage response;
                    try
                    {
                        response = await _http.SendAsync(new HttpRequestMessage(method, url) { Content = content });
                    }
                    catch (HttpRequestException e)
                    {
                        // A network failure becomes the page text and is passed to PageLoaded, so
                        // the login handler prints it.
                        Page = e.Message;
                        _provider.PageLoaded?.Invoke(this);
                        return;
                    }
                    _visited.Add(new Uri(url));
                    string old = _address;
                    _address = url;
                    // AddressChanged is raised only when the address actually changes.
                    if (old != url)
                        AddressChanged?.Invoke(this, new WebBrowserAddressChangedEventArgs(old, url));
                    // A 3xx answer with a Location header is followed as a GET with no body, as a
                    // browser does after a posted form; a relative Location is resolved against
                    // the current address. Any other status, 4xx and 5xx included, is read as the
                    // page.
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && response.Headers.Location != null)
                    {
                        url = new Uri(new Uri(url), response.Headers.Location).ToString();
                        (method, content) = (HttpMethod.Get, null);
                        continue;
                    }
                    Page = await response.Content.ReadAsStringAsync();
                    _provider.PageLoaded?.Invoke(this);
                    DocumentCompleted?.Invoke(this, new TELTATRO.AppKit.WebBrowser.Events.WebBrowserDocumentCompletedEventArgs());
                    return;
                }
            }

            public Task<List<Cookie>> ReadCookiesAsync()
            {
                // Cookies are gathered for each distinct address visited, and Distinct drops
                // cookies returned for more than one address.
                return Task.FromResult(_visited.Distinct().SelectMany(u => ConsoleWebBrowserProvider.Cookies.GetCookies(u).Cast<Cookie>()).Distinct().ToList());
            }

            public Task DeleteCookiesAsync(IEnumerable<Cookie> cookiesToDelete)
            {
                // Each given cookie is marked expired; the list of visited addresses is left
                // unchanged.
                foreach (var cookie in cookiesToDelete)
                    cookie.Expired = true;
                return Task.CompletedTask;
            }

            protected override void Dispose(bool disposing)
            {
                // The HttpClient belongs to this control and is disposed with it.
                if (disposing)
                    _http.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
