/*
 * Drives the command-line program's login, options and publish commands for the zendesk
 * destination against a StandInServer, then checks the outcome through a ZendeskClient, the
 * password safe and the sample's output folder. Every test starts at least one server with its own
 * switches, such as page size, code lifetime, locale or throttling, and disposes it when its using
 * block ends. Login has to run before options, publish or Client, because those read the access
 * token that login kept in the password safe. Publish fills in the host, the project file and the
 * seeded category, section and group, then appends any further settings a test passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Cli.Catapult;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ZendeskKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The Zendesk destination (030) through the program's commands against the Zendesk stand-in,
    /// and the rules the jobs rest on. The registry and password safe live in a temporary folder
    /// per test.
    /// </summary>
    [Collection("Console")]
    public class ZendeskTests : DestinationTests
    {
        // The stand-in's seeded ids: its first permission group, its category and that
        // category's section.
        private const string Admins = "360000000001";
        private const string KnowledgeBase = "360000000005";
        private const string General = "360000000007";

        /// <summary>
        /// The default password is the one the server accepts, while the login test passes "wrong"
        /// to get a refusal; Run returns the exit code and both captured streams.
        /// </summary>
        private static (int ExitCode, string Out, string Error) Login(StandInServer server, string password = "password")
        {
            return Run("login", "zendesk", "Host=" + server.Host, "User=admin", "Password=" + password);
        }

        private static (int ExitCode, string Out, string Error) Publish(StandInServer server, string sample, params string[] settings)
        {
            // The sample's Output/HTML5 folder is the source and Sample.flprj the project, with
            // the seeded Knowledge Base category, General section and Admins group as defaults;
            // extra settings such as RemoveStaleFiles=True come after these.
            return Run(new[] { "publish", "zendesk", Path.Combine(sample, "Output", "HTML5"), "Host=" + server.Host, "Project=" + Path.Combine(sample, "Sample.flprj"),
                "DefaultCategory=" + KnowledgeBase, "DefaultSection=" + General, "PermissionGroup=" + Admins }.Concat(settings).ToArray());
        }

        /// <summary>
        /// A client of the stand-in with the access token the last login or publish kept.
        /// </summary>
        private static ZendeskClient Client(StandInServer server)
        {
            // The safe is loaded again on each call, so a client taken after a later publish picks
            // up whatever token that publish kept.
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            // The credential is looked up by host alone; the first out value, the refresh token in
            // the login test, is discarded, and the assertion fails the test if nothing is stored
            // for the host.
            Assert.True(safe.LookupCredential(server.Host, null, out _, out var accessToken));
            return new ZendeskClient { Root = new Url("https://" + server.Host), Token = accessToken };
        }

        [Fact]
        public void LoginKeepsTheTokensAndReportsARefusedSignInOrCodeOrAnUnreachableHost()
        {
            using (var server = new StandInServer("zendesk"))
            {
                // The refused attempt comes first, so the safe is filled by the successful login
                // that follows.
                var wrong = Login(server, "wrong");
                Assert.Equal(1, wrong.ExitCode);
                Assert.Contains("Invalid email or password.", wrong.Error);

                var login = Login(server);
                Assert.True(login.ExitCode == 0, login.Out + login.Error);
                var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
                safe.Load();
                Assert.True(safe.LookupCredential(server.Host, null, out var refreshToken, out var accessToken));
                // Both tokens are stored under the host and must differ.
                Assert.NotEqual(refreshToken, accessToken);
            }
            // With a code lifetime of 0 the authorization code has already expired when it is
            // exchanged, so login fails even with the right password.
            using (var server = new StandInServer("zendesk", "--code-lifetime", "0"))
            {
                var refused = Login(server);
                Assert.Equal(1, refused.ExitCode);
                Assert.Contains("Unable to log in to Zendesk: The authorization code has expired.", refused.Error);
            }

            // Nothing listens on port 9 of localhost, and the error must carry the socket's
            // "Connection refused" text.
            var unreachable = Run("login", "zendesk", "Host=localhost:9", "User=admin", "Password=password");
            Assert.Equal(1, unreachable.ExitCode);
            Assert.Contains("Connection refused", unreachable.Error);
        }

        [Fact]
        public void OptionsListTheGroupsSegmentsCategoriesAndSectionsAndReturnTheChosenSettings()
        {
            using (var server = new StandInServer("zendesk"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                // The group and segment are given by name; the output lists each id and name
                // separated by two blanks, and then Settings with the names resolved, so Writers
                // becomes 360000000002 and Signed-in users becomes 360000000003.
                var options = Run("options", "zendesk", "Host=" + server.Host, "PermissionGroup=Writers", "UserVisibility=Signed-in users");
                Assert.True(options.ExitCode == 0, options.Out + options.Error);
                Assert.Contains(Admins + "  Admins", options.Out);
                Assert.Contains("360000000003  Signed-in users", options.Out);
                Assert.Contains(KnowledgeBase + "  Knowledge Base", options.Out);
                Assert.Contains(General + "  General", options.Out);
                // The default category and section are printed even though neither was passed.
                Assert.Contains("DefaultCategory=" + KnowledgeBase, options.Out);
                Assert.Contains("DefaultSection=" + General, options.Out);
                Assert.Contains("PermissionGroup=360000000002", options.Out);
                Assert.Contains("UserVisibility=360000000003", options.Out);
            }
        }

        [Fact]
        public void OptionsReportACategoryOrGroupTheListsLack()
        {
            using (var server = new StandInServer("zendesk"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                // Neither name is in the seeded lists, so each run must fail with exit code 1 and
                // print no Settings block.
                foreach (var (setting, value) in new[] { ("DefaultCategory", "Greenhouse"), ("PermissionGroup", "Gardeners") })
                {
                    var options = Run("options", "zendesk", "Host=" + server.Host, setting + "=" + value);
                    Assert.Equal(1, options.ExitCode);
                    Assert.Contains("The dialog lists no '" + value + "'.", options.Error);
                    Assert.DoesNotContain("Settings:", options.Out);
                }
            }
        }

        [Fact]
        public async Task PublishBuildsTheHelpCenterFromTheTocThenUpdatesAndRemovesArticles()
        {
            // A page size of 1 makes every list read go through several pages, so the assertions
            // below also cover paging of categories, sections and articles.
            using (var server = new StandInServer("zendesk", "--page-size", "1"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                string sample = CopySample("Zendesk");
                string welcome = Path.Combine(sample, "Output", "HTML5", "Welcome.htm");
                // A paragraph of inline elements separated by single blanks, with a link to
                // Install.htm and non-ASCII text, goes in before the existing "<p>Start"
                // paragraph; it is checked further down.
                File.WriteAllText(welcome, File.ReadAllText(welcome).Replace("<p>Start", "<p>Press <b>Save</b> <i>then</i> <a href=\"Install.htm\">two words</a> and <span>grüße</span> <em>Müller</em>.</p><p>Start"));
                var first = Publish(server, sample);
                Assert.True(first.ExitCode == 0, first.Out + first.Error);
                // All three topics of the sample output are new on the first publish.
                Assert.Contains(": 3 uploaded, 0 unchanged, 0 removed,", first.Out);

                var client = Client(server);
                // The TOC: its top entries became categories, their entries sections.
                var categories = await client.GetAllPaginatedDataAsync<Category, CategoriesEnvelope>("/api/v2/help_center/en-us/categories.json");
                // Knowledge Base is the seeded category; the two others come from the TOC.
                Assert.Equal(new[] { "Getting Started", "Knowledge Base", "Reference" }, categories.Select(c => c.Name).OrderBy(n => n));
                var articles = await client.GetArticlesAsync();
                Assert.Equal(new[] { "Installing", "Settings", "Welcome" }, articles.Select(a => a.Title).OrderBy(t => t));
                var install = articles.Single(a => a.Title == "Installing");
                var sections = await client.GetAllPaginatedDataAsync<Section, SectionsEnvelope>("/api/v2/help_center/en-us/sections.json");
                Assert.Contains(sections, s => s.Id == install.SectionId && s.CategoryId == categories.Single(c => c.Name == "Getting Started").Id);
                // Labels come back unordered, so they are sorted before the comparison.
                Assert.Equal(new[] { "install", "setup" }, (await client.GetLabelsAsync("en-us", install.Id.Value)).Select(l => l.Name).OrderBy(n => n));
                var body = (await client.GetArticleTranslationsAsync(install.Id)).Single().Body;
                Assert.Contains("/hc/article_attachments/", body);
                // A link to Settings.htm#proxy must now point to the Settings article's URL with
                // the same fragment.
                Assert.Contains(articles.Single(a => a.Title == "Settings").HtmlUrl + "#proxy", body);
                // The theme zip is written beside the HTML5 folder; its contents are checked in
                // the theme test.
                Assert.True(File.Exists(Path.Combine(sample, "Output", "TorbeTra.HTML5.Theme.zip")));
                // The blanks between inline elements stay.
                Assert.Contains("<p>Press <b>Save</b> <i>then</i> <a href=\"" + install.HtmlUrl + "\">two words</a> and <span>grüße</span> <em>Müller</em>.</p>",
                    (await client.GetArticleTranslationsAsync(articles.Single(a => a.Title == "Welcome").Id)).Single().Body);

                // Second round: Install.htm changes and Settings.htm is deleted, so with
                // RemoveStaleFiles on the counts become 1 uploaded (Installing), 1 unchanged
                // (Welcome) and 1 removed (Settings).
                File.WriteAllText(Path.Combine(sample, "Output", "HTML5", "Install.htm"), File.ReadAllText(Path.Combine(sample, "Output", "HTML5", "Install.htm")).Replace("Run the installer", "Run the new installer"));
                File.Delete(Path.Combine(sample, "Output", "HTML5", "Reference", "Settings.htm"));
                var second = Publish(server, sample, "RemoveStaleFiles=True");
                Assert.True(second.ExitCode == 0, second.Out + second.Error);
                Assert.Contains(": 1 uploaded, 1 unchanged, 1 removed,", second.Out);
                client = Client(server);
                articles = await client.GetArticlesAsync();
                Assert.Equal(new[] { "Installing", "Welcome" }, articles.Select(a => a.Title).OrderBy(t => t));
                // The changed topic updates its existing article rather than creating a new one.
                Assert.Equal(install.Id, articles.Single(a => a.Title == "Installing").Id);
                Assert.Contains("Run the new installer", (await client.GetArticleTranslationsAsync(install.Id)).Single().Body);
            }
        }

        [Fact]
        public async Task AnArticleWhoseTopicIsGoneStaysUnlessRemoveStaleFilesIsSet()
        {
            using (var server = new StandInServer("zendesk"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                string sample = CopySample("Zendesk");
                Assert.Equal(0, Publish(server, sample).ExitCode);
                File.Delete(Path.Combine(sample, "Output", "HTML5", "Reference", "Settings.htm"));

                // This publish runs without RemoveStaleFiles, so the article of the deleted topic
                // must still be there.
                var again = Publish(server, sample);
                Assert.True(again.ExitCode == 0, again.Out + again.Error);
                Assert.Contains((await Client(server).GetArticlesAsync()), a => a.Title == "Settings");
            }
        }

        [Fact]
        public void APublishToAHelpCenterOfAnotherLanguageLeavesTheTopicsOutWithAWarning()
        {
            // The account's current locale is the Help Center's default one, de-de.
            using (var server = new StandInServer("zendesk", "--locale", "de-de"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                var publish = Publish(server, CopySample("Zendesk"));
                Assert.True(publish.ExitCode == 0, publish.Out + publish.Error);
                // Both streams are searched for the warning, and the exit code must still be 0.
                Assert.Contains("Locale 'en-us' of topic 'Welcome.htm' is not configured for this organization", publish.Out + publish.Error);
            }
        }

        [Fact]
        public async Task ATopicWithoutALogRecordTakesTheArticleOfItsTitleAndATrialPublishesTenTopics()
        {
            using (var server = new StandInServer("zendesk"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                string sample = CopySample("Zendesk");
                string output = Path.Combine(sample, "Output", "HTML5");
                // Ten extra topics are added to the sample's three, so 13 are available while only
                // ten may end up as articles.
                for (int i = 1; i <= 10; i++)
                    File.WriteAllText(Path.Combine(output, "Extra" + i + ".htm"), $"<html><head><title>Extra {i}</title></head><body><h1>Extra {i}</h1></body></html>");
                var client = Client(server);
                // An article titled "Extra 1" is created in General under Admins before any
                // publish, so no log record ties it to a topic.
                var existing = await client.CreateArticlePlaceholderAsync(await client.GetSectionAsync(ulong.Parse(General)), null, ulong.Parse(Admins), "Extra 1", "en-us");

                // Categories and sections are not built from the TOC in this run.
                var publish = Publish(server, sample, "TocDefinesCatsAndSecs=False");
                Assert.Contains("10160", publish.Error);
                var articles = await Client(server).GetArticlesAsync();
                // Ten topics went up, and "Extra 1" into the article that had its title.
                Assert.Equal(10, articles.Count);
                Assert.Contains(articles, a => a.Id == existing.Id);
            }
        }

        [Fact]
        public async Task TheClientRetriesAThrottledRequestAndFollowsEveryPage()
        {
            // Page size 1 makes the segment list take several requests, and the throttle switch
            // makes some of them wait.
            using (var server = new StandInServer("zendesk", "--page-size", "1", "--throttle-every", "2"))
            {
                // A token of the client-credentials grant: the login's options pane would send
                // requests of its own meanwhile.
                TokenResponse token;
                using (var http = new HttpClient())
                {
                    var reply = await http.PostAsync("https://" + server.Host + "/oauth/tokens", new StringContent(
                        "{\"grant_type\":\"client_credentials\",\"client_id\":\"YOUR_CLIENT_ID\",\"client_secret\":\"stand-in-secret\"}", Encoding.UTF8, "application/json"));
                    // The JSON reply is decoded from its raw bytes into a TokenResponse whose
                    // AccessToken the client uses directly.
                    token = Codecs.Json.Decode<TokenResponse>(await reply.Content.ReadAsByteArrayAsync());
                }
                var client = new ZendeskClient { Root = new Url("https://" + server.Host), Token = token.AccessToken };
                // Both values are set only by the WaitRequired handler, so they show whether a
                // wait happened and what it asked for.
                int waits = 0;
                int? asked = null;
                // The wait the server asks for (Retry-After: 1) is read before each delay.
                client.WaitRequired += () => { waits++; asked = client.RetryAfterResponseHeader; };
                var segments = await client.GetUserSegmentsAsync();
                // Two segments at one per page means at least two pages were followed despite the
                // throttling.
                Assert.Equal(new[] { "Agents and admins", "Signed-in users" }, segments.Select(s => s.Name).OrderBy(n => n));
                Assert.True(waits > 0);
                Assert.Equal(1, asked);
            }
        }

        [Fact]
        public void TheThemeZipHoldsTheRenamedThemeWithTheProjectStylesInlined()
        {
            using (var server = new StandInServer("zendesk"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                string sample = CopySample("Zendesk");
                Assert.Equal(0, Publish(server, sample).ExitCode);
                // The zip is read from the output folder that the publish above filled.
                using (var zip = ZipFile.OpenRead(Path.Combine(sample, "Output", "TorbeTra.HTML5.Theme.zip")))
                {
                    // ZipArchive.GetEntry returns null for a missing entry, so an absent file
                    // makes the test fail here.
                    string Read(string name)
                    {
                        using (var reader = new StreamReader(zip.GetEntry(name).Open()))
                            return reader.ReadToEnd();
                    }
                    Assert.Contains("\"name\": \"TorbeTra HTML5\"", Read("manifest.json"));
                    // The head template refers to the stylesheet through the asset helper.
                    Assert.Contains("{{asset 'Styles.css'}}", Read("templates/document_head.hbs"));
                    // The project stylesheet's images are embedded as base64 PNG data URLs.
                    Assert.Contains("url(data:image/png;base64,", Read("assets/Styles.css"));
                }
            }
        }
    }
}
