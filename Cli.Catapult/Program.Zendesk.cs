using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TELTATRO.AppKit;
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
                        catch (HttpRequestException e)
                        {
                            Console.Error.WriteLine(S.Get(704, "The sign-in page did not sign in: {0}"), e.GetBaseException().Message);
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
            return RunWindowed(() => ShowDestinationOptions(new ZendeskDestinationProvider(), "ZendeskUrl", host, values, "sync_attribute_DefaultCategory",
                S.Get(705, "There are no credentials for {0}; log in first (catapult login zendesk)."), S.Get(706, "The categories did not load in time."), S.Get(711, "Settings:"), dialog =>
                {
                    var categories = Find<ComboBox>(dialog, "sync_attribute_DefaultCategory");
                    var sections = Find<ComboBox>(dialog, "sync_attribute_DefaultSection");
                    var segments = Find<ComboBox>(dialog, "sync_attribute_UserVisibility");
                    var groups = Find<ComboBox>(dialog, "sync_attribute_PermissionGroup");
                    SelectListed(categories, values.TryGetValue("DefaultCategory", out var category) ? category : null);
                    SelectListed(sections, values.TryGetValue("DefaultSection", out var section) ? section : null);
                    SelectListed(segments, values.TryGetValue("UserVisibility", out var segment) ? segment : null);
                    SelectListed(groups, values.TryGetValue("PermissionGroup", out var group) ? group : null);
                    PrintItems(S.Get(707, "Permission groups:"), groups);
                    PrintItems(S.Get(708, "User segments:"), segments);
                    PrintItems(S.Get(709, "Categories:"), categories);
                    PrintItems(string.Format(S.Get(710, "Sections of {0}:"), categories.Text), sections);
                }));
        }

        private async Task<int> PublishZendeskAsync(string[] args, CancellationToken cancellationToken)
        {
            var output = OutputFolder(args);
            var values = ParseServiceNowArguments(args, 1);
            string host = Required(values, "Host");

            var publisher = new Publisher { Host = host, SourceFolder = output };
            var project = LoadPublishProject(publisher, values);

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
            var transporter = new CountingZendeskTransporter();
            return await PublishWithSettingsAsync(publisher, transporter, settings, values,
                S.Get(705, "There are no credentials for {0}; log in first (catapult login zendesk)."),
                S.Get(712, "Published to {0}: {1} uploaded, {2} unchanged, {3} removed, {4} failed, {5} errors, {6} warnings."), transporter.Counts);
        }

        /// <summary>
        /// The Zendesk transporter, which empties the publisher's lists and creates, updates and
        /// deletes the articles and translations itself: the summary counts those (uploaded:
        /// created or updated; unchanged: matched and left as they were; removed: deleted).
        /// </summary>
        private class CountingZendeskTransporter : ZendeskFileTransporter
        {
            public int[] Counts()
            {
                int uploaded = ToCreateArticle.Count + ToUpdateArticle.Count + ToCreateTranslation.Count + ToUpdateTranslation.Count;
                return new[] { uploaded, ArticleMappings.Count + TranslationMappings.Count - uploaded, ToDeleteArticle.Count + ToDeleteTranslation.Count };
            }
        }
    }
}
