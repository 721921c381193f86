using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.WpfKit.Dialogs;
using TELTATRO.ZendeskKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The Zendesk destination (030): logging in through the provider's own Login, the options
    /// pane in the host's destination dialog, and publishing an output folder. The destination's
    /// server is Host=host[:port] (the domain the user enters, "acme.zendesk.com" or
    /// "localhost:8444" for the stand-in); the tokens are kept in the password safe below
    /// Publisher.CredentialsRegistry. The provider's sign-in window is WPF, which does not run
    /// here: the login command does the user's part in it (the domain on the landing page, the
    /// e-mail and password on the sign-in page) and the window's own steps end the sign-in.
    /// </summary>
    public partial class Program
    {
        private void AddZendeskCommands()
        {
            _commands.Add(new Command("login zendesk", "login zendesk Host=<host> User=<email> Password=<password>",
                S.Get(700, "Signs in to a Zendesk Help Center (OAuth with PKCE) and keeps the tokens."), (args, ct) => Task.FromResult(LoginZendesk(ParseServiceNowArguments(args, 0)))));
            _commands.Add(new Command("options zendesk", "options zendesk Host=<host> [<Setting>=<value> ...]",
                S.Get(701, "Shows the destination options with the Help Center's permission groups, user segments, categories and sections; prints the chosen settings."),
                (args, ct) => Task.FromResult(ZendeskOptions(ParseServiceNowArguments(args, 0)))));
            _commands.Add(new Command("publish zendesk", "publish zendesk <output-folder> Host=<host> DefaultCategory=<id> DefaultSection=<id> PermissionGroup=<id> [Project=<flprj>] [<Setting>=<value> ...]",
                S.Get(702, "Publishes an output folder to a Zendesk Help Center as articles."), PublishZendeskAsync));
        }

        private int LoginZendesk(Dictionary<string, string> values)
        {
            string host = Required(values, "Host");
            return RunWindowed(() =>
            {
                var provider = new ZendeskDestinationProvider();
                using (var dialog = new DestinationDialog(provider, Publisher.CredentialsRegistry, null) { UA = new ConsoleUserAssistant(), ExecContext = new ExecContext() })
                {
                    dialog["ZendeskUrl"] = "https://" + host;
                    bool loggedIn = false;
                    dialog.Shown += (o, e) => dialog.BeginInvoke((Action)(() =>
                    {
                        WebAuthenticationDialog.ShowInPlace = web => SignInToZendesk(web, host, values);
                        try
                        {
                            loggedIn = dialog.Login();
                        }
                        finally
                        {
                            WebAuthenticationDialog.ShowInPlace = null;
                            dialog.Close();
                        }
                    }));
                    dialog.ShowDialog();
                    if (!loggedIn)
                        return 1;
                    Console.WriteLine(S.Get(703, "Logged in to {0}; the tokens are kept for {1}."), provider.GetHostName(), host);
                    return 0;
                }
            });
        }

        /// <summary>
        /// The user's part in the sign-in window: enters the domain on the landing page (its
        /// script object names the sign-in page), signs in there with the e-mail and password,
        /// and the browser reaching the redirect address ends the sign-in as in the window. A
        /// sign-in page that does not send the browser on is reported and the window closed.
        /// </summary>
        private static bool? SignInToZendesk(WebAuthenticationDialog web, string domain, Dictionary<string, string> values)
        {
            return Task.Run(async () =>
            {
                string signIn = await web.Control.ScriptObject.UpdateDomain(domain);
                using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                {
                    var page = await browser.GetAsync(signIn);
                    var form = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        ["email"] = values.TryGetValue("User", out var user) ? user : string.Empty,
                        ["password"] = values.TryGetValue("Password", out var password) ? password : string.Empty
                    });
                    var reply = page.IsSuccessStatusCode ? await browser.PostAsync(signIn, form) : page;
                    var location = reply.Headers.Location;
                    if (location != null && web.Control.IsRedirect(location))
                        return (await web.Control.CompleteAsync(location)).Token != null;
                    var error = Regex.Match(await reply.Content.ReadAsStringAsync(), "<p class=\"error\">(.*?)</p>");
                    Console.Error.WriteLine(S.Get(704, "The sign-in page did not sign in: {0}"), error.Success ? System.Net.WebUtility.HtmlDecode(error.Groups[1].Value) : reply.ReasonPhrase);
                    return false;
                }
            }).GetAwaiter().GetResult();
        }

        private int ZendeskOptions(Dictionary<string, string> values)
        {
            string host = Required(values, "Host");
            return RunWindowed(() =>
            {
                var provider = new ZendeskDestinationProvider();
                using (var dialog = new DestinationDialog(provider, Publisher.CredentialsRegistry, null) { UA = new ConsoleUserAssistant(), ExecContext = new ExecContext() })
                {
                    dialog["ZendeskUrl"] = "https://" + host;
                    foreach (var setting in values.Where(v => !v.Key.Equals("Host", StringComparison.OrdinalIgnoreCase)))
                        dialog[setting.Key] = setting.Value;

                    var categories = Find<ComboBox>(dialog, "sync_attribute_DefaultCategory");
                    var sections = Find<ComboBox>(dialog, "sync_attribute_DefaultSection");
                    var segments = Find<ComboBox>(dialog, "sync_attribute_UserVisibility");
                    var groups = Find<ComboBox>(dialog, "sync_attribute_PermissionGroup");
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    var started = DateTime.Now;
                    dialog.Shown += (o, e) =>
                    {
                        if (!dialog.HasCredentials(dialog.Host))
                        {
                            Console.Error.WriteLine(S.Get(705, "There are no credentials for {0}; log in first (catapult login zendesk)."), dialog.Host);
                            dialog.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        timer.Start();
                    };
                    timer.Tick += (o, e) =>
                    {
                        if (dialog.GetControlProperty(categories, ControlProperties.loading) as bool? != false)
                        {
                            if (DateTime.Now - started > ServiceNowLoadTimeout)
                            {
                                timer.Stop();
                                Console.Error.WriteLine(S.Get(706, "The categories did not load in time."));
                                dialog.DialogResult = DialogResult.Cancel;
                            }
                            return;
                        }
                        timer.Stop();
                        if (!dialog.OptionsControl.Enabled || categories.Items.Count == 0)
                        {
                            dialog.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        Select(categories, values.TryGetValue("DefaultCategory", out var category) ? category : null);
                        Select(sections, values.TryGetValue("DefaultSection", out var section) ? section : null);
                        Select(segments, values.TryGetValue("UserVisibility", out var segment) ? segment : null);
                        Select(groups, values.TryGetValue("PermissionGroup", out var group) ? group : null);
                        foreach (var (title, combo) in new[] { (S.Get(707, "Permission groups:"), groups), (S.Get(708, "User segments:"), segments), (S.Get(709, "Categories:"), categories) })
                        {
                            Console.WriteLine(title);
                            foreach (DialogItem item in combo.Items)
                                Console.WriteLine("  {0}  {1}", item.Value, item.Text);
                        }
                        Console.WriteLine(S.Get(710, "Sections of {0}:"), categories.Text);
                        foreach (DialogItem item in sections.Items)
                            Console.WriteLine("  {0}  {1}", item.Value, item.Text);
                        Find<Button>(dialog, "_OKButton").PerformClick();
                    };
                    var result = dialog.ShowDialog();
                    timer.Dispose();
                    if (result != DialogResult.OK)
                        return 1;
                    Console.WriteLine(S.Get(711, "Settings:"));
                    foreach (var setting in dialog.GetSettings().OrderBy(s => s.Key, StringComparer.Ordinal))
                        Console.WriteLine("  {0}={1}", setting.Key, setting.Value);
                    return 0;
                }
            });
        }

        private async Task<int> PublishZendeskAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length == 0)
                throw new CommandException(S.Get(514, "The output folder is missing."));
            var output = new Url(Path.GetFullPath(args[0]) + "/");
            if (!output.DoesDirectoryExist())
                throw new CommandException(string.Format(S.Get(515, "The output folder '{0}' does not exist."), args[0]));
            var values = ParseServiceNowArguments(args, 1);
            string host = Required(values, "Host");

            var publisher = new Publisher { Host = host, SourceFolder = output };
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

            // The options pane's defaults; the ids come from "options zendesk".
            var settings = new Dictionary<string, string>
            {
                ["TocDefinesCatsAndSecs"] = "True",
                ["TocDefinitionType"] = "both",
                ["DefaultCategory"] = Required(values, "DefaultCategory"),
                ["DefaultSection"] = Required(values, "DefaultSection"),
                ["PreserveUnsafeHtml"] = "False",
                ["Exclusions"] = "Default.htm,Default_CSH.htm,Search.htm",
                ["DefaultLabels"] = string.Empty,
                ["KeywordsForLabels"] = "True",
                ["ConceptsForLabels"] = "False",
                ["PublishAfterUpload"] = "False",
                ["UserVisibility"] = string.Empty,
                ["PermissionGroup"] = Required(values, "PermissionGroup"),
                ["PruneLabels"] = "False",
                ["DestinationName"] = "Zendesk",
                ["ProjectName"] = project?.SourceUrl.GetFileName() ?? output.GetFileName(),
                ["CreateSubSections"] = "False",
                ["RemoveStaleFiles"] = publisher.RemoveStaleFiles.ToString()
            };
            foreach (string key in settings.Keys.ToList())
            {
                if (values.TryGetValue(key, out var value))
                    settings[key] = value;
            }

            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            if (!safe.LookupCredential(host, null, out var user, out var password))
                throw new CommandException(string.Format(S.Get(705, "There are no credentials for {0}; log in first (catapult login zendesk)."), host));

            await publisher.PublishAsync(new ZendeskFileTransporter(), settings, user, password);
            Console.WriteLine(S.Get(712, "Published to {0}: {1} uploaded, {2} unchanged, {3} removed, {4} failed, {5} errors, {6} warnings."),
                host, publisher.Uploaded.Count, publisher.Unchanged.Count, publisher.Removed.Count, publisher.Failed.Count,
                publisher.ExecContext.Exceptions.Count, publisher.ExecContext.Warnings.Count);
            return publisher.Failed.Count == 0 && publisher.ExecContext.Exceptions.Count == 0 ? 0 : 1;
        }
    }
}
