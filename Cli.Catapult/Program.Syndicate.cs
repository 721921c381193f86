/*
 * Drives the Syndicate destination dialog from the console. Each command builds a
 * DestinationDialog from Key=Value arguments, shows it through RunWindowed and scripts it from its
 * Shown event, posting button clicks and calls with BeginInvoke so they run once the dialog's
 * message loop is going. Login replaces the web sign-in window with SignInToSyndicate through the
 * static WebAuthenticationDialog.ShowInPlace hook. Options drives the folder dialog through the
 * static Dialog.DialogShown event, and both hooks are removed in finally blocks. Publishing needs
 * no dialog: it looks up the credentials stored for the host in the password safe and hands them
 * to a Publisher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.MitaFen;
using TELTATRO.PublishingKit;
using TELTATRO.WpfKit.Dialogs;

namespace Cli.Catapult
{
    /// <summary>
    /// The Syndicate destination (038): logging in on the service's web sign-in (the WPF dialog's
    /// part is done here: the domain entered on its landing page, the user name and password sent
    /// on the sign-in page, the cookie read at the redirect address, all through the dialog's own
    /// control), the options pane with its remote folder dialog, and publishing an output as a
    /// document or a new version of it. The server is Host=host[:port]; the session token is kept
    /// in the password safe below Publisher.CredentialsRegistry, as the provider stores it.
    /// </summary>
    public partial class Program
    {
        /// <summary>
        /// Each command parses its Key=Value arguments with ParseServiceNowArguments: login and
        /// options start at argument 0, while publish starts after its output folder.
        /// </summary>
        private void AddSyndicateCommands()
        {
            _commands.Add(new Command("login syndicate", "login syndicate Host=<host> User=<user> Password=<password>",
                S.Get(800, "Logs in on the Syndicate web sign-in and keeps the session token."), (args, ct) => Task.FromResult(LoginSyndicate(ParseServiceNowArguments(args, 0)))));
            _commands.Add(new Command("options syndicate", "options syndicate Host=<host> [Folder=<path>] [DocumentName=<name>] [DocumentDescription=<text>]",
                S.Get(801, "Shows the destination options, browses the service's folders (Folder= is chosen) and prints the settings."), (args, ct) => Task.FromResult(SyndicateOptions(ParseServiceNowArguments(args, 0)))));
            _commands.Add(new Command("publish syndicate", "publish syndicate <output-folder> Host=<host> [Project=<file.flprj>] [Target=<file.fltar>] [Folder=<path>] [DocumentName=<name>] [DocumentDescription=<text>]",
                S.Get(802, "Publishes an output to Syndicate as a new document, or as a new version of the document of that name."), PublishSyndicateAsync));
        }

        private static DestinationDialog CreateSyndicateDialog(Dictionary<string, string> values)
        {
            var dialog = new DestinationDialog(new SyndicateDestinationProvider(), Publisher.CredentialsRegistry, null) { UA = new ConsoleUserAssistant(), ExecContext = new ExecContext() };
            dialog["ClickUrl"] = "https://" + Required(values, "Host");
            foreach (var setting in values.Where(v => !new[] { "Host", "User", "Password" }.Contains(v.Key, StringComparer.OrdinalIgnoreCase)))
                dialog[setting.Key] = setting.Value;
            return dialog;
        }

        /// <summary>
        /// Returns 0 only when the dialog's Login succeeds. The login runs inside the modal dialog
        /// so it has a live window, and loggedIn is read only after ShowDialog has returned.
        /// </summary>
        private int LoginSyndicate(Dictionary<string, string> values)
        {
            string host = Required(values, "Host");
            return RunWindowed(() =>
            {
                using (var dialog = CreateSyndicateDialog(values))
                {
                    bool loggedIn = false;
                    // For as long as this dialog runs, the web sign-in is done by the scripted
                    // sign-in instead of a window. The hook is static, so the finally below clears
                    // it to keep later dialogs from signing in with these values.
                    WebAuthenticationDialog.ShowInPlace = web => SignInToSyndicate(web, host, values);
                    // Posted rather than run inside Shown, so Login starts after the dialog has
                    // finished showing. Close then ends ShowDialog whatever Login returned.
                    dialog.Shown += (o, e) => dialog.BeginInvoke((Action)(() =>
                    {
                        loggedIn = dialog.Login();
                        dialog.Close();
                    }));
                    try
                    {
                        dialog.ShowDialog();
                    }
                    finally
                    {
                        WebAuthenticationDialog.ShowInPlace = null;
                    }
                    if (!loggedIn)
                    {
                        Console.Error.WriteLine(S.Get(803, "Not logged in to {0}."), host);
                        return 1;
                    }
                    // Only the stored context is printed; the other out value is discarded.
                    dialog.GetCredentials(dialog.Host, out var context, out _);
                    Console.WriteLine(S.Get(804, "Logged in to {0}; the session token is kept for {1} as {2}."), dialog["ClickUrl"], dialog.Host, context);
                    return 0;
                }
            });
        }

        /// <summary>
        /// The user's part in the web sign-in dialog: enters the domain on the landing page, signs
        /// in on the page the dialog goes to, and lets the dialog end the sign-in with the cookies
        /// the browser then holds; false (the window closed) when the landing page offers no domain
        /// field or the sign-in page refused.
        /// </summary>
        private static bool? SignInToSyndicate(WebAuthenticationDialog web, string host, Dictionary<string, string> values)
        {
            // The dialog's browser starts on the landing page, whose domain field the user fills in:
            // its form hands the domain to the window's script object.
            var landingPage = web.Control.StartUri;
            // The landing page is checked as text before anything is submitted. A missing file, or
            // one without the window.external.SubmitDomain( call, ends the sign-in with false.
            if (!File.Exists(landingPage.LocalPath) || !File.ReadAllText(landingPage.LocalPath).Contains("window.external.SubmitDomain("))
            {
                Console.Error.WriteLine(S.Get(817, "The landing page {0} offers no domain field."), landingPage.LocalPath);
                return false;
            }
            Uri signInPage = null;
            // The sign-in page is the address the control asks to navigate to after the domain is
            // submitted; it stays null if no navigation is requested.
            web.Control.NavigationRequested += (o, uri) => signInPage = uri;
            // Started on a pool thread and then waited for, so the async call's continuations need
            // no synchronization context of this thread, which Wait blocks.
            Task.Run(() => web.Control.SubmitDomainAsync(host)).Wait();
            if (signInPage == null)
            {
                Console.Error.WriteLine(S.Get(805, "The landing page found no sign-in page for {0}."), host);
                return false;
            }

            var cookies = new CookieContainer();
            // Redirects are not followed, so the response to the POST itself is kept: its Location
            // header gives the redirect address, and the cookies it sets land in cookies.
            using (var browser = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }))
            {
                // A missing User or Password is sent as an empty field rather than left out.
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["username"] = values.TryGetValue("User", out var user) ? user : string.Empty,
                    ["password"] = values.TryGetValue("Password", out var password) ? password : string.Empty
                });
                using (var response = browser.PostAsync(signInPage, form).Result)
                {
                    var redirected = response.Headers.Location == null ? null : new Uri(signInPage, response.Headers.Location);
                    // Anything but a redirect to the address the control accepts, including a
                    // plain success or error status, is reported with its status code and reason
                    // and ends with false.
                    if (!web.Control.IsRedirect(redirected))
                    {
                        Console.Error.WriteLine(S.Get(806, "The sign-in page {0} did not sign in ({1} {2})."), signInPage, (int)response.StatusCode, response.ReasonPhrase);
                        return false;
                    }
                    // The control finishes the sign-in from the redirect address and the Cookie
                    // header the container holds for it, again on a pool thread. An error is
                    // printed, but only a token makes the result true.
                    var result = Task.Run(() => web.Control.CompleteAsync(redirected, cookies.GetCookieHeader(redirected))).Result;
                    if (result.Error != null)
                        Console.Error.WriteLine(result.Error.Message);
                    return result.Token != null;
                }
            }
        }

        /// <summary>
        /// Returns 0 and prints the dialog's settings only if the options dialog closes with OK. A
        /// missing login, a folder the service does not list, or a refused pane each close it with
        /// Cancel and give 1.
        /// </summary>
        private int SyndicateOptions(Dictionary<string, string> values)
        {
            return RunWindowed(() =>
            {
                using (var dialog = CreateSyndicateDialog(values))
                {
                    // Dialog.DialogShown is static and is raised for other dialogs too. This
                    // handler acts only on a SyndicateFolderDialog, and posts the folder choice so
                    // it runs once that dialog is up.
                    EventHandler shown = (o, e) =>
                    {
                        if (o is SyndicateFolderDialog folders)
                            folders.BeginInvoke((Action)(() => ChooseSyndicateFolder(folders, dialog)));
                    };
                    // Credentials are checked before browsing, because browsing lists the
                    // service's folders. Setting DialogResult to Cancel closes the modal dialog
                    // before anything is browsed.
                    dialog.Shown += (o, e) =>
                    {
                        if (!dialog.HasCredentials(dialog.Host))
                        {
                            Console.Error.WriteLine(S.Get(807, "There are no credentials for {0}; log in first (catapult login syndicate)."), dialog.Host);
                            dialog.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        // The browse button is found by its control name and clicked, which opens
                        // the folder dialog that the shown handler then drives.
                        dialog.BeginInvoke((Action)(() => Find<Button>(dialog, "BrowseFolderButton").PerformClick()));
                    };
                    // Subscribed only around ShowDialog and removed in finally, so the static
                    // event keeps no handler after this command.
                    Dialog.DialogShown += shown;
                    DialogResult result;
                    try
                    {
                        result = dialog.ShowDialog();
                    }
                    finally
                    {
                        Dialog.DialogShown -= shown;
                    }
                    if (result != DialogResult.OK)
                        return 1;
                    return PrintSettings(S.Get(808, "Settings:"), dialog.GetSettings());
                }
            });
        }

        /// <summary>
        /// Lists the folders the remote folder dialog shows and accepts the one it opened at (the
        /// Folder setting's; one it does not list is reported and both dialogs cancelled); the
        /// options dialog is accepted once the folder dialog has closed, and a refusal of its pane
        /// is reported.
        /// </summary>
        private static void ChooseSyndicateFolder(SyndicateFolderDialog folders, DestinationDialog dialog)
        {
            // With '/' as separator, FullPath joins node texts into the remote path printed as
            // Chosen; a node Guides under Docs gives Docs/Guides.
            folders.Browser.TreeView.PathSeparator = "/";
            Console.WriteLine(S.Get(809, "Folders:"));
            // Each root is expanded with all its descendants and printed from depth 1.
            foreach (TreeNode root in folders.Browser.TreeView.Nodes)
            {
                root.ExpandAll();
                PrintSyndicateFolder(root, 1);
            }
            // An empty InitialDirectory skips this check. A non-empty one that the tree cannot
            // resolve cancels both dialogs: the folder dialog right away, and the options dialog
            // once the folder dialog has closed.
            if (!string.IsNullOrEmpty(folders.InitialDirectory) && folders.Browser.LookupNode(new Url(folders.InitialDirectory), false) == null)
            {
                Console.Error.WriteLine(S.Get(815, "The service lists no folder {0}."), folders.InitialDirectory);
                // Set from FormClosed and posted to the options dialog, so its DialogResult
                // changes only after the folder dialog's modal loop has ended.
                folders.FormClosed += (o, e) => dialog.BeginInvoke((Action)(() => dialog.DialogResult = DialogResult.Cancel));
                folders.DialogResult = DialogResult.Cancel;
                return;
            }
            // With no selected node, an empty path is printed.
            Console.WriteLine(S.Get(810, "Chosen: {0}"), folders.Browser.SelectedNode?.FullPath);
            // Attached before the accept click below, so it sees the close that click causes. It
            // then presses the options OK button, and if the pane leaves DialogResult at anything
            // but OK, the result is turned into Cancel.
            folders.FormClosed += (o, e) => dialog.BeginInvoke((Action)(() =>
            {
                Find<Button>(dialog, "_OKButton").PerformClick();
                if (dialog.DialogResult != DialogResult.OK)
                {
                    Console.Error.WriteLine(S.Get(816, "The options were refused."));
                    dialog.DialogResult = DialogResult.Cancel;
                }
            }));
            ((Button)folders.AcceptButton).PerformClick();
        }

        /// <summary>
        /// Indents two spaces per level: roots at depth 1 get two spaces, and their children get
        /// four.
        /// </summary>
        private static void PrintSyndicateFolder(TreeNode node, int depth)
        {
            Console.WriteLine(new string(' ', depth * 2) + node.Text);
            foreach (TreeNode child in node.Nodes)
                PrintSyndicateFolder(child, depth + 1);
        }

        /// <summary>
        /// Returns 0 only when no file failed to upload. A missing or nonexistent output folder, or
        /// missing credentials, end it with a CommandException before anything is sent.
        /// </summary>
        private async Task<int> PublishSyndicateAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length == 0)
                throw new CommandException(S.Get(811, "The output folder is missing."));
            // Any trailing '/' is trimmed and one is appended, so the Url ends in '/'.
            var output = new Url(Path.GetFullPath(args[0]).TrimEnd('/') + "/");
            if (!output.DoesDirectoryExist())
                throw new CommandException(string.Format(S.Get(812, "The output folder '{0}' does not exist."), args[0]));
            // Settings start at argument 1, after the output folder.
            var values = ParseServiceNowArguments(args, 1);
            string host = Required(values, "Host");

            CatapultProject project = null;
            // Project is optional; without it, LoadServiceNowTarget receives null for the project.
            if (values.TryGetValue("Project", out var projectPath))
            {
                project = new CatapultProject();
                project.Load(new Url(Path.GetFullPath(projectPath)));
            }
            var target = LoadServiceNowTarget(project, values.TryGetValue("Target", out var targetPath) ? targetPath : null);
            // The target's output folder and the publisher's source folder are the same folder.
            target.OutputFolder = output;
            var publisher = new Publisher { Host = host, SourceFolder = output, Target = target };

            // Folder, DocumentName and DocumentDescription default to empty strings, so these keys
            // are present even when not given. Every value other than Host, Project and Target
            // overwrites or adds to them.
            var settings = new Dictionary<string, string> { ["Folder"] = string.Empty, ["DocumentName"] = string.Empty, ["DocumentDescription"] = string.Empty };
            foreach (var setting in values.Where(v => !new[] { "Host", "Project", "Target" }.Contains(v.Key, StringComparer.OrdinalIgnoreCase)))
                settings[setting.Key] = setting.Value;

            // Credentials are looked up by host in the safe below Publisher.CredentialsRegistry,
            // the registry the login dialog is built with. Without them, nothing is published.
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            if (!safe.LookupCredential(host, null, out var user, out var password))
                throw new CommandException(string.Format(S.Get(807, "There are no credentials for {0}; log in first (catapult login syndicate)."), host));

            await publisher.PublishAsync(new SyndicateFileTransporter(), settings, user, password);
            // Uploaded files are listed by name and extension; failures appear only as a count.
            Console.WriteLine(S.Get(813, "Published to {0}: {1} uploaded, {2} failed."), host, string.Join(", ", publisher.Uploaded.Select(u => u.GetFileNameAndExtension())), publisher.Failed.Count);
            // Prints the path of syndicate-publish.json in the target's temporary folder; the file
            // is not read here.
            Console.WriteLine(S.Get(814, "The outline sent: {0}"), target.TempFolder.AddFile("syndicate-publish.json").ToFileSystemPath());
            return publisher.Failed.Count == 0 ? 0 : 1;
        }
    }
}
