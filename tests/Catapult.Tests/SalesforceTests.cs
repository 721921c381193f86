/*
 * Runs the Salesforce destination's login, logout, options and publish commands against a local
 * server started per test, then reads the org's state back through the Partner SOAP client to
 * check what each command did. Every server-backed test logs in first and passes the same Host to
 * the later commands, which then work with the credentials that login stored in the password safe.
 * QueryAsync sets a process-wide environment variable that stays set after it returns, so tests in
 * this class share it. The remaining facts call the transporter, its dialogs and the bulk archive
 * directly, without a server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Cli.Catapult;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.SalesforceKit;
using TELTATRO.SalesforceKit.Salesforce.Partner;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The Salesforce Knowledge destination (015) through the program's commands against the
    /// Salesforce stand-in, and the rules the jobs rest on. The registry and password safe live in
    /// a temporary folder per test.
    /// </summary>
    [Collection("Console")]
    public class SalesforceTests : DestinationTests
    {
        /// <summary>
        /// A mail address, so it passes the password grant, which refuses any other user name.
        /// </summary>
        private const string Admin = "admin@example.com";
        /// <summary>
        /// Builds a login command from the host, this user and the password, then appends any extra
        /// settings such as Sandbox=True or Grant=password. It returns the exit code and what the
        /// command wrote to each stream.
        /// </summary>
        private static (int ExitCode, string Out, string Error) Login(StandInServer server, string password = "password", params string[] more)
        {
            return Run(new[] { "login", "salesforce", "Host=" + server.Host, "User=" + Admin, "Password=" + password }.Concat(more).ToArray());
        }

        /// <summary>
        /// Puts the command's output and error into the failure message, so a failed login shows
        /// why the test stopped.
        /// </summary>
        private static void LoginOrFail(StandInServer server)
        {
            var login = Login(server);
            Assert.True(login.ExitCode == 0, login.Out + login.Error);
        }

        /// <summary>
        /// The records a query gives, each as its selected fields by name.
        /// </summary>
        private static async Task<List<Dictionary<string, string>>> QueryAsync(StandInServer server, string soql)
        {
            // Process-wide and left set after the call, so every SalesforceClient created later in
            // the process signs in at this server.
            Environment.SetEnvironmentVariable("SALESFORCE_LOGIN_HOST", server.Host);
            using (var client = new SalesforceClient())
            {
                // Signs in with the user name and password rather than a stored token, so a query
                // works even after logout has cleared the safe.
                await client.InitializeAsync(Admin, "password");
                var result = await client.PartnerClient.QueryAsync(soql);
                // A query with no rows gives null records, which becomes an empty list. Each
                // record's elements are mapped to name and text, so booleans arrive as "true" or
                // "false" and numbers as text. This is why the tests compare VersionNumber with
                // "2".
                return (result.records ?? new sObject[0]).Select(r => r.Any.ToDictionary(e => e.LocalName, e => e.InnerText)).ToList();
            }
        }

        /// <summary>
        /// One sequence: wrong passwords under both grants, a refused user name, a good login,
        /// reuse of the token, logout with revocation, then a sandbox password grant.
        /// </summary>
        [Fact]
        public async Task LoginKeepsTheTokensLogoutRevokesThemAndWrongPasswordsAreReported()
        {
            // A slow revoke: logout waits for it, longer than it would check the token itself.
            using (var server = new StandInServer("salesforce", "--revoke-delay", "15000"))
            {
                // The default grant with a bad password fails with exit code 1 and asks for the
                // user name and password to be checked.
                var wrong = Login(server, "wrong");
                Assert.Equal(1, wrong.ExitCode);
                Assert.Contains("Please check your username and password.", wrong.Error);
                // The same bad password under the password grant fails with a different message,
                // one that points at the destination file.
                var wrongGrant = Login(server, "wrong", "Grant=password");
                Assert.Equal(1, wrongGrant.ExitCode);
                Assert.Contains("Please enter Salesforce credentials in the destination file.", wrongGrant.Error);
                // The password grant takes mail addresses only; another name is refused and not kept.
                var notMail = Run("login", "salesforce", "Host=" + server.Host, "User=admin", "Password=password", "Grant=password");
                Assert.Equal(1, notMail.ExitCode);
                Assert.Contains("The password grant takes a user name that is a mail address, not 'admin'.", notMail.Error);
                // Load is called again before each lookup so the safe reflects what the last
                // command wrote. Entries are keyed by host and the authorize path.
                var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
                safe.Load();
                // The refused login left nothing in the safe.
                Assert.False(safe.LookupCredential(server.Host, "services/oauth2/authorize", out _, out _));

                LoginOrFail(server);
                safe.Load();
                // After the OAuth login, the entry holds the identity URL under this host and, as
                // its second value, the refresh token.
                Assert.True(safe.LookupCredential(server.Host, "services/oauth2/authorize", out var identity, out var refreshToken));
                Assert.StartsWith("https://" + server.Host + "/id/", identity);
                using (var client = new SalesforceClient())
                {
                    // The stored refresh token alone signs a new client in, with no callback, and
                    // yields the identity that was stored.
                    await client.InitializeAsync(refreshToken, (Action<string, string>)null);
                    Assert.Equal(identity, client.Identity.Id);
                }

                // The existing comment on the server explains the delay: logout waits for the slow
                // revoke before it returns.
                var logout = Run("logout", "salesforce", "Host=" + server.Host);
                Assert.True(logout.ExitCode == 0, logout.Out + logout.Error);
                safe.Load();
                Assert.False(safe.LookupCredential(server.Host, "services/oauth2/authorize", out _, out _));
                // Once revoked, the same refresh token is rejected with
                // SalesforceHttpWebException.
                using (var client = new SalesforceClient())
                    await Assert.ThrowsAsync<SalesforceHttpWebException>(() => client.InitializeAsync(refreshToken, (Action<string, string>)null));

                // The sandbox password grant signs in on the sandbox login host, not the production one.
                Environment.SetEnvironmentVariable("SALESFORCE_LOGIN_HOST", null);
                // With the override cleared, the sandbox password grant still reports bad
                // credentials with the destination-file message.
                var wrongSandboxGrant = Login(server, "wrong", "Sandbox=True", "Grant=password");
                Assert.Equal(1, wrongSandboxGrant.ExitCode);
                Assert.Contains("Please enter Salesforce credentials in the destination file.", wrongSandboxGrant.Error);
                var sandboxGrant = Login(server, "password", "Sandbox=True", "Grant=password");
                Assert.True(sandboxGrant.ExitCode == 0, sandboxGrant.Out + sandboxGrant.Error);
                safe.Load();
                Assert.True(safe.LookupCredential(server.Host, "services/oauth2/authorize", out var sandboxUser, out _));
                Assert.Equal(Admin, sandboxUser);
            }
        }

        [Fact]
        public async Task OptionsListTheOrgAndReturnTheChosenSettings()
        {
            using (var server = new StandInServer("salesforce"))
            {
                LoginOrFail(server);
                // The ids are read first because the command takes names but prints and writes
                // ids.
                string howTo = (await QueryAsync(server, "select Id from RecordType where Name = 'How To'")).Single()["Id"];
                string logs = (await QueryAsync(server, "select Id from ContentWorkspace where Name = 'Publish Logs'")).Single()["Id"];

                // Every setting is given by name. The output lists the choices each pane offers,
                // then a block of the resulting settings.
                var options = Run("options", "salesforce", "Host=" + server.Host, "ArticleType=Knowledge__kav", "RichTextField=Details__c", "RecordType=How To",
                    "AssetLibrary=Publish Logs", "Channels=Pkb,Csp", "Categories=Products:Mobile_Phones", "UrlAffix=v2", "UrlGenerator=title+suffix");

                Assert.True(options.ExitCode == 0, options.Out + options.Error);
                // Each listed choice prints as its API name, two spaces, then its label.
                Assert.Contains("Knowledge__kav  Knowledge", options.Out);
                Assert.Contains("FAQ__kav  FAQ", options.Out);
                // Some org items are absent from the lists: the Glossary article type and the
                // Retired record type do not appear.
                Assert.DoesNotContain("Glossary__kav", options.Out);
                Assert.Contains("Body__c  Body", options.Out);
                Assert.Contains(howTo + "  How To", options.Out);
                Assert.DoesNotContain("Retired", options.Out);
                Assert.Contains(logs + "  Publish Logs", options.Out);
                Assert.Contains("Categories of Products: All_Products, Mobile_Phones, Tablets", options.Out);
                // The URL generators are shown with sample names built with the affix v2, prefixed
                // or suffixed as the generator says.
                Assert.Contains("title+suffix  Topic-Title-v2", options.Out);
                Assert.Contains("path+prefix  v2-Content-Topic", options.Out);
                Assert.Contains("cshid  CSH-Identifier", options.Out);
                // Locales are listed in their web form followed by their Salesforce form.
                Assert.Contains("pt-br  pt_BR", options.Out);
                Assert.Contains("ArticleType=Knowledge__kav", options.Out);
                Assert.Contains("RichTextField=Details__c", options.Out);
                // In the settings block, the record type and the asset library given by name come
                // back as the ids read above.
                Assert.Contains("RecordType=" + howTo, options.Out);
                Assert.Contains("AssetLibrary=" + logs, options.Out);
                Assert.Contains("Channels=Internal App:App,Customer:Csp,Public Knowledge Base:Pkb", options.Out);
                Assert.Contains("Categories=Products:Mobile_Phones", options.Out);
                // A stored setting is shown, an unstored one its default.
                Assert.Contains("UrlGenerator=title+suffix", options.Out);
                Assert.Contains("CategoryMappingType=Default", options.Out);

                // An empty ArticleType fails with exit code 1, and the error names the Article
                // Type field.
                var empty = Run("options", "salesforce", "Host=" + server.Host, "ArticleType=");
                Assert.Equal(1, empty.ExitCode);
                Assert.Contains("Article Type", empty.Error);
            }
        }

        [Fact]
        public void OptionsReportARecordTypeChannelOrCategoryThePaneOrItsDialogsLack()
        {
            using (var server = new StandInServer("salesforce"))
            {
                LoginOrFail(server);
                // Each pair is a setting naming something the org lacks and the part the error
                // quotes; for a category that part is group:name.
                foreach (var (setting, value) in new[] { ("RecordType=How Too", "How Too"), ("Channels=Pkb,Kiosk", "Kiosk"), ("Categories=Products:Tablettes", "Products:Tablettes") })
                {
                    var options = Run("options", "salesforce", "Host=" + server.Host, "ArticleType=Knowledge__kav", setting);
                    Assert.Equal(1, options.ExitCode);
                    // The command fails before it prints any settings block.
                    Assert.Contains("The dialog lists no '" + value + "'.", options.Error);
                    Assert.DoesNotContain("Settings:", options.Out);
                }
            }
        }

        [Fact]
        public void OptionsTakeTheCredentialsOfASandboxLogin()
        {
            using (var server = new StandInServer("salesforce"))
            {
                // The login is made with Sandbox=True, and the options command below passes
                // Sandbox=True too.
                var login = Login(server, "password", "Sandbox=True");
                Assert.True(login.ExitCode == 0, login.Out + login.Error);

                var options = Run("options", "salesforce", "Host=" + server.Host, "Sandbox=True", "ArticleType=Knowledge__kav");

                Assert.True(options.ExitCode == 0, options.Out + options.Error);
                Assert.Contains("ArticleType=Knowledge__kav", options.Out);
            }
        }

        /// <summary>
        /// Publishes the sample output (four topics with links and an image, one too big for the
        /// bulk job), then again after one topic changed and one was removed.
        /// </summary>
        [Fact]
        public async Task PublishMakesPublishedArticlesThenUpdatesAndArchives()
        {
            using (var server = new StandInServer("salesforce"))
            {
                LoginOrFail(server);
                string howTo = (await QueryAsync(server, "select Id from RecordType where Name = 'How To'")).Single()["Id"];
                string logs = (await QueryAsync(server, "select Id from ContentWorkspace where Name = 'Publish Logs'")).Single()["Id"];
                // A fresh copy of the sample, so the edits below leave the shared sample
                // untouched.
                string sample = CopySample("Salesforce");
                string output = Path.Combine(sample, "Output", "CleanXHTML");
                // PublishAfterUpload=True makes the articles Online. Only the App and Pkb channels
                // are chosen, and every topic gets the Products:Mobile_Phones category.
                string[] publish = { "publish", "salesforce", output, "Host=" + server.Host, "Project=" + Path.Combine(sample, "Sample.flprj"), "ArticleType=Knowledge__kav",
                    "RichTextField=Body__c", "RecordType=" + howTo, "AssetLibrary=" + logs, "Categories=Products:Mobile_Phones", "Channels=Internal App:App,Public Knowledge Base:Pkb", "PublishAfterUpload=True" };
                // This query reads the Online versions; it runs before and after the second
                // publish.
                const string Online = "select Id, KnowledgeArticleId, Title, UrlName, Body__c, IsVisibleInPkb, IsVisibleInCsp, RecordTypeId, VersionNumber from Knowledge__kav where PublishStatus = 'Online'";

                var first = Run(publish);
                Assert.True(first.ExitCode == 0, first.Out + first.Error);
                // The articles are keyed by title, so the sample's titles must be unique.
                var articles = (await QueryAsync(server, Online)).ToDictionary(a => a["Title"]);
                Assert.Equal(new[] { "Installing", "Manual", "Settings", "Welcome" }, articles.Keys.OrderBy(t => t));
                var install = articles["Installing"];
                Assert.Contains("src=\"data:image/png;base64,", install["Body__c"]);
                // The link to the Settings topic now points at that article's URL name and keeps
                // its #proxy fragment.
                Assert.Contains("/articles/Knowledge/" + articles["Settings"]["UrlName"] + "#proxy", install["Body__c"]);
                // Manual's body is larger than the bulk job's field limit, yet it is Online with
                // its whole body. It reached the org some other way than the bulk archive.
                Assert.True(articles["Manual"]["Body__c"].Length > UpsertArchive._MAX_FIELD_SIZE);
                // Pkb is visible because it was chosen; Csp is not, because the Customer channel
                // was left out.
                Assert.All(articles.Values, a => Assert.Equal(("true", "false"), (a["IsVisibleInPkb"], a["IsVisibleInCsp"])));
                Assert.All(articles.Values, a => Assert.Equal(howTo, a["RecordTypeId"]));
                var selections = await QueryAsync(server, "select ParentId, DataCategoryGroupName, DataCategoryName from Knowledge__DataCategorySelection");
                // The parent ids of the selections equal the article ids, so each article has
                // exactly one category selection.
                Assert.Equal(articles.Values.Select(a => a["Id"]).OrderBy(i => i), selections.Select(s => s["ParentId"]).OrderBy(i => i));
                Assert.All(selections, s => Assert.Equal("Products/Mobile_Phones", s["DataCategoryGroupName"] + "/" + s["DataCategoryName"]));
                // The only latest ContentVersion is the publish log. Its document belongs to the
                // chosen library, and its base64 data holds an entry for Install.htm.
                var log = (await QueryAsync(server, "select ContentDocumentId, Title, VersionData from ContentVersion where IsLatest = true")).Single();
                Assert.Equal(logs, (await QueryAsync(server, $"select ParentId from ContentDocument where Id = '{log["ContentDocumentId"]}'")).Single()["ParentId"]);
                Assert.Contains("<f p=\"Install.htm\"", Encoding.UTF8.GetString(Convert.FromBase64String(log["VersionData"])));

                // Before the second publish, one topic's text changes and another topic is
                // deleted.
                File.WriteAllText(Path.Combine(output, "Install.htm"), File.ReadAllText(Path.Combine(output, "Install.htm")).Replace("Run the installer", "Run the new installer"));
                File.Delete(Path.Combine(output, "Welcome.htm"));
                var second = Run(publish);
                Assert.True(second.ExitCode == 0, second.Out + second.Error);

                // The log of the first publish was read back: the edited topic is a new version of
                // the same article, the removed one is gone, the others were left alone.
                var now = (await QueryAsync(server, Online)).ToDictionary(a => a["Title"]);
                Assert.Equal(new[] { "Installing", "Manual", "Settings" }, now.Keys.OrderBy(t => t));
                // The edited topic stays the same knowledge article and becomes version 2.
                Assert.Equal((install["KnowledgeArticleId"], "2"), (now["Installing"]["KnowledgeArticleId"], now["Installing"]["VersionNumber"]));
                Assert.Contains("Run the new installer", now["Installing"]["Body__c"]);
                // The first version of the edited article is now Archived.
                Assert.Equal("Archived", (await QueryAsync(server, $"select PublishStatus from Knowledge__kav where Id = '{install["Id"]}'")).Single()["PublishStatus"]);
                // The deleted topic's article is gone under every status.
                Assert.Empty(await QueryAsync(server, "select Id from Knowledge__kav where Title = 'Welcome'"));
                // The unchanged topic keeps the same version Id, so it was not uploaded again.
                Assert.Equal(articles["Settings"]["Id"], now["Settings"]["Id"]);
                // The log was uploaded again as version 2 of the same document; there is still
                // exactly one latest version.
                Assert.Equal("2", (await QueryAsync(server, "select VersionNumber from ContentVersion where IsLatest = true")).Single()["VersionNumber"]);
            }
        }

        /// <summary>
        /// A link and an image whose file names hold a space, escaped as the output writes them:
        /// the bulk job and the transporter's own upload (OptimizeUpload=False) alike rewrite the
        /// link to the article and inline the image.
        /// </summary>
        [Theory]
        [InlineData("True")]
        [InlineData("False")]
        public async Task LinksAndImagesWhoseNamesHoldASpaceArePatched(string optimizeUpload)
        {
            // Runs once with the bulk job and once with the transporter's own upload.
            using (var server = new StandInServer("salesforce"))
            {
                LoginOrFail(server);
                string sample = CopySample("Salesforce");
                string output = Path.Combine(sample, "Output", "CleanXHTML");
                Directory.CreateDirectory(Path.Combine(output, "Pests"));
                File.WriteAllText(Path.Combine(output, "Pests", "Codling Moth.htm"), "<html xml:lang=\"en-us\"><head><title>Apfelwickler – Codling Moth</title></head><body><p>Eier</p></body></html>");
                File.Copy(Path.Combine(output, "Images", "logo.png"), Path.Combine(output, "Images", "moth trap.png"));
                // Install's image and link now use the escaped %20 forms.
                File.WriteAllText(Path.Combine(output, "Install.htm"), File.ReadAllText(Path.Combine(output, "Install.htm"))
                    .Replace("Images/logo.png", "Images/moth%20trap.png").Replace("Reference/Settings.htm#proxy", "Pests/Codling%20Moth.htm"));

                var publish = Run("publish", "salesforce", output, "Host=" + server.Host, "Project=" + Path.Combine(sample, "Sample.flprj"), "ArticleType=Knowledge__kav",
                    "RichTextField=Body__c", "OptimizeUpload=" + optimizeUpload);

                Assert.True(publish.ExitCode == 0, publish.Out + publish.Error);
                var articles = (await QueryAsync(server, "select Title, UrlName, Body__c from Knowledge__kav")).ToDictionary(a => a["Title"]);
                Assert.Contains("src=\"data:image/png;base64,", articles["Installing"]["Body__c"]);
                // The href ends right after the URL name, so the escaped file name was resolved to
                // its article with nothing left over.
                Assert.Contains("href=\"/articles/Knowledge/" + articles["Apfelwickler – Codling Moth"]["UrlName"] + "\"", articles["Installing"]["Body__c"]);
            }
        }

        /// <summary>
        /// Publishes with the options pane's defaults (the articles stay drafts) and the TOC's
        /// categories: a topic gets the category its TOC entry lies under, one the TOC does not
        /// place the default category.
        /// </summary>
        [Fact]
        public async Task PublishTakesThePanesDefaultsAndTheCategoriesOfTheToc()
        {
            using (var server = new StandInServer("salesforce"))
            {
                LoginOrFail(server);
                string sample = CopySample("Salesforce");
                // PublishAfterUpload is left out and CategoryMappingType is Name; Mobile_Phones is
                // the default category.
                var publish = Run("publish", "salesforce", Path.Combine(sample, "Output", "CleanXHTML"), "Host=" + server.Host, "Project=" + Path.Combine(sample, "Sample.flprj"),
                    "ArticleType=Knowledge__kav", "RichTextField=Body__c", "CategoryMappingType=Name", "Categories=Products:Mobile_Phones");

                Assert.True(publish.ExitCode == 0, publish.Out + publish.Error);
                var articles = (await QueryAsync(server, "select Id, Title, PublishStatus from Knowledge__kav")).ToDictionary(a => a["Title"]);
                // Without PublishAfterUpload the articles stay drafts.
                Assert.All(articles.Values, a => Assert.Equal("Draft", a["PublishStatus"]));
                // Keyed by parent id, so an article with two selections would throw here.
                var selections = (await QueryAsync(server, "select ParentId, DataCategoryName from Knowledge__DataCategorySelection")).ToDictionary(s => s["ParentId"], s => s["DataCategoryName"]);
                // Installing takes All_Products from its TOC entry, while Manual, which the TOC
                // does not place, takes the default Mobile_Phones.
                Assert.Equal(("All_Products", "Mobile_Phones"), (selections[articles["Installing"]["Id"]], selections[articles["Manual"]["Id"]]));
            }
        }

        /// <summary>
        /// Published again with a Products category before the Regions one the articles already
        /// have: the Products selection is added and the Regions one is left as it is.
        /// </summary>
        [Fact]
        public async Task ALaterCategoryGroupKeepsItsSelectionWhenAnEarlierGroupIsAdded()
        {
            using (var server = new StandInServer("salesforce"))
            {
                LoginOrFail(server);
                string sample = CopySample("Salesforce");
                string output = Path.Combine(sample, "Output", "CleanXHTML");
                string[] publish = { "publish", "salesforce", output, "Host=" + server.Host, "Project=" + Path.Combine(sample, "Sample.flprj"),
                    "ArticleType=Knowledge__kav", "RichTextField=Body__c" };

                // The first publish gives every article the Regions:Europe selection only.
                var first = Run(publish.Append("Categories=Regions:Europe").ToArray());
                Assert.True(first.ExitCode == 0, first.Out + first.Error);
                File.WriteAllText(Path.Combine(output, "Install.htm"), File.ReadAllText(Path.Combine(output, "Install.htm")).Replace("Run the installer", "Run the new installer"));
                // The second publish lists the Products group ahead of the Regions group the
                // article already has.
                var second = Run(publish.Append("Categories=Products:Mobile_Phones,Regions:Europe").ToArray());
                Assert.True(second.ExitCode == 0, second.Out + second.Error);

                string install = (await QueryAsync(server, "select Id from Knowledge__kav where Title = 'Installing'")).Single()["Id"];
                var selections = await QueryAsync(server, $"select DataCategoryGroupName, DataCategoryName from Knowledge__DataCategorySelection where ParentId = '{install}'");
                // Both selections are present, and the Regions one survives the new group placed
                // before it.
                Assert.Equal(new[] { "Products/Mobile_Phones", "Regions/Europe" }, selections.Select(s => s["DataCategoryGroupName"] + "/" + s["DataCategoryName"]).OrderBy(s => s));
            }
        }

        private static SalesforceFileTransporter Transporter(string folder, string urlGenerator = "simple")
        {
            // The trailing slash makes the folder the source base for the topic URLs.
            var transporter = new SalesforceFileTransporter { Publisher = new Publisher { SourceFolder = new Url(folder + "/"), Target = new CatapultTargetFile() } };
            transporter.ApplySettings(new Dictionary<string, string>
            {
                ["ArticleType"] = "Knowledge__kav", ["RichTextField"] = "Body__c", ["Summary"] = "", ["PublishAfterUpload"] = "True", ["IncludeImages"] = "True",
                ["DestinationName"] = "Salesforce", ["ProjectName"] = "Sample", ["Exclusions"] = "Default.htm,Search.htm", ["OptimizeUpload"] = "True",
                ["SandboxLogin"] = "False", ["GenerateLightningLinks"] = "False", ["RecordTypeId"] = "012A", ["AssetLibrary"] = "", ["CategoryMappingType"] = "Default",
                ["Categories"] = "", ["PruneCategories"] = "False", ["UrlGenerator"] = urlGenerator, ["UrlAffix"] = "", ["DestinationId"] = "",
                ["Channels"] = "Internal App:App,Customer:Csp,Public Knowledge Base:Pkb"
            });
            return transporter;
        }

        [Fact]
        public void ATrialPublishesOnlyTenTopicsAndNoExcludedOrOtherFiles()
        {
            var transporter = Transporter(_folder);
            // The shared license controller is in trial.
            Assert.True(SalesforceLicenseController.Shared.InTrial);
            // Default.htm is refused because it is listed in Exclusions, and the image because it
            // is not a topic.
            Assert.False(transporter.Accepts(new Url(_folder + "/Default.htm")));
            Assert.False(transporter.Accepts(new Url(_folder + "/Images/logo.png")));
            // Of twelve distinct topic URLs, only ten are accepted under the trial.
            Assert.Equal(10, Enumerable.Range(1, 12).Count(i => transporter.Accepts(new Url(_folder + "/Topic" + i + ".htm"))));
        }

        [Fact]
        public void UrlNamesFollowTheirGeneratorAndFallBackToTheTitleWithAChecksum()
        {
            var topic = new Url("Content/Getting_started.htm", UrlParseOptions.None, UriKind.RelativeOrAbsolute);
            // Each call varies only the generator and the CSH id. The affix is x1 and the
            // destination is Dest.
            string Name(string generator, string cshid = "") => SalesforceFileTransporter.GetUrlName(topic, "Getting started: A & B", generator, "x1", cshid, null, "Dest");
            // The title's ':' and '&' are dropped and its spaces become hyphens: "Getting started:
            // A & B" gives Getting-started-A-B, then -x1.
            Assert.Equal("Getting-started-A-B-x1", Name("title+suffix"));
            Assert.Equal("x1-Getting-started-A-B", Name("title+prefix"));
            // The path generators use the folder and the file name without .htm, with underscores
            // turned into hyphens: Content-Getting-started.
            Assert.Equal("Content-Getting-started-x1", Name("path+suffix"));
            Assert.Equal("x1-Content-Getting-started", Name("path+prefix"));
            // The CSH id Intro_01 becomes Intro-01, and no affix is added.
            Assert.Equal("Intro-01", Name("cshid", "Intro_01"));
            // No CSH id, or the simple generator: the title and a checksum of the path and factors.
            Assert.Equal(Name("simple"), Name("cshid"));
            Assert.Matches("^Getting-started-A-B-[0-9A-Fa-f]+$", Name("simple"));
            // The checksum depends on more than the path: a different affix and destination give a
            // different name.
            Assert.NotEqual(Name("simple"), SalesforceFileTransporter.GetUrlName(topic, "Getting started: A & B", "simple", "", "", null, "Other"));
            Assert.Equal("en_US", SalesforceFileTransporter.ToSalesforceLocale("en-us"));
        }

        [Fact]
        public void ALogEntryIsUploadedAgainWhenTheArticleTypeFieldOrRecordTypeChanged()
        {
            var transporter = Transporter(_folder);
            var doc = new XmlDocument();
            var entry = (XmlElement)doc.AppendChild(doc.CreateElement("f"));
            entry.SetAttribute("at", "Knowledge__kav");
            entry.SetAttribute("rtf", "Body__c");
            entry.SetAttribute("rt", "012A");
            var file = new Url(_folder + "/Topic.htm");
            // A log entry whose at, rtf and rt match the transporter's settings needs no new
            // upload.
            Assert.False(transporter.RequiresReupload(file, entry));
            foreach (var (attribute, value) in new[] { ("at", "FAQ__kav"), ("rtf", "Details__c"), ("rt", "012B") })
            {
                // Each case clones the matching entry and changes one attribute, so only that
                // attribute differs.
                var changed = (XmlElement)entry.CloneNode(true);
                changed.SetAttribute(attribute, value);
                Assert.True(transporter.RequiresReupload(file, changed));
            }
        }

        [Fact]
        public void TheDialogsWriteTheirSelectionsAsTheTransporterReadsThem()
        {
            using (var channels = new ChannelsDialog())
            {
                // A partial list, one part bare and one as label:name, reads back as the full
                // label:name list.
                channels.SelectedChannels = "Pkb,Customer:Csp";
                Assert.Equal("Internal App:App,Customer:Csp,Public Knowledge Base:Pkb", channels.SelectedChannels);
            }
            // Builds a category tree node whose label is its name with underscores turned into
            // spaces.
            DataCategory Node(string name, params DataCategory[] children) => new DataCategory { name = name, label = name.Replace('_', ' '), childCategories = children };
            // The last argument matches a category to a selection string by its bare FullName,
            // such as Smart_Phones.
            var products = SalesforceFileTransporter.CategoryGroup.Create(new DescribeDataCategoryGroupResult { name = "Products", label = "Products" },
                new DescribeDataCategoryGroupStructureResult { topCategories = new[] { Node("All", Node("Phones", Node("Smart_Phones")), Node("Tablets")) } }, (c, s) => c.FullName == s);
            using (var categories = new CategoriesDialog { Groups = new List<SalesforceFileTransporter.CategoryGroup> { products } })
            {
                // A ticked category ticks its subtree; only the top-most ticked one is written.
                categories.Selections = "Products:Phones,Products:Smart_Phones,Other:X";
                // Smart_Phones is ticked only because its parent, Phones, is ticked.
                Assert.True(products.Categories.Single(c => c.FullName == "Smart_Phones").Selected);
                // The ticked child is not written, only the top-most ticked category.
                Assert.Equal("Products:Phones", categories.Selections);
            }
        }

        [Fact]
        public void TheBulkArchiveHoldsTheRecordsAndEjectsOversizedBodies()
        {
            File.WriteAllText(Path.Combine(_folder, "Small.htm"), "<html xml:lang=\"en-us\"><head><title>Small one</title></head><body><p>Hello</p></body></html>");
            // Big's paragraph holds exactly the limit in characters; with the tags, its body is
            // over the limit.
            File.WriteAllText(Path.Combine(_folder, "Big.htm"), "<html xml:lang=\"en-us\"><head><title>Big one</title></head><body><p>" + new string('x', UpsertArchive._MAX_FIELD_SIZE) + "</p></body></html>");
            var transporter = Transporter(_folder);
            string zip = Path.Combine(_folder, "batch.zip");
            // The archive's properties below are set before any AddFile.
            var archive = UpsertArchive.Create(transporter, zip);
            archive.ExecContext = new ExecContext(TextWriter.Null, TextWriter.Null);
            archive.SupportedLanguages = new HashSet<string> { "en_US" };
            archive.OrganizationLocale = "en_US";
            archive.Channels = new List<string> { "Pkb" };
            archive.ArticleType = "Knowledge__kav";
            // Spaces become hyphens: "Small one" gives Small-one.
            archive.UrlGenerator = (url, title) => title.Replace(' ', '-');
            // Mapping Small's path to an existing article id makes its record carry that Id.
            archive.UpsertMap[Path.Combine(_folder, "Small.htm")] = "ka0A";
            archive.AddFile(Path.Combine(_folder, "Small.htm"), "Body__c");
            archive.AddFile(Path.Combine(_folder, "Big.htm"), "Body__c");
            // Close writes request.txt into the zip, which is read below.
            archive.Close();

            string request;
            using (var read = ZipFile.OpenRead(zip))
            using (var reader = new StreamReader(read.GetEntry("request.txt").Open()))
                request = reader.ReadToEnd();
            var records = Codecs.Json.Decode<List<Dictionary<string, object>>>(request);
            // Only the small topic is a record; the big one is not.
            var record = records.Single();
            // The body is only the inner content of the page's body element.
            Assert.Equal(("Small one", "Small-one", "ka0A", "<p>Hello</p>"), (record["Title"], record["UrlName"], record["Id"], record["Body__c"]));
            // Only Pkb is visible, since it is the only channel set.
            Assert.Equal((true, false, false), (record["IsVisibleInPkb"], record["IsVisibleInCsp"], record["IsVisibleInPrm"]));
            // Language is left out of the record here, where the topic's en-us and the
            // organization locale are both en_US.
            Assert.False(record.ContainsKey("Language"));
            // The oversized topic is recorded with its path and language instead of being added as
            // a record.
            var ejected = archive.EjectionMapList.Single();
            Assert.Equal((Path.Combine(_folder, "Big.htm"), "en_US"), (ejected["Path"], ejected["Language"]));
            // The count covers only the record that was written.
            Assert.Equal(1, archive.RecordsInserted);
        }
    }
}
