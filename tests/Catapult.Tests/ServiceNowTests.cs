/*
 * Exercises the ServiceNow destination through the program's login, options and publish commands,
 * with servers started by StandInServer. Login keeps a refresh token in the password safe.
 * ClientAsync reads that token back to build a ServiceNowClient, which the tests use to check what
 * the commands created on the server. Other tests call the library directly: the mapping of error
 * replies to exception types, paging and token refresh, the trial limit of the file transporter,
 * language codes, and the category tree built from a TOC. Run, _folder and CopySample come from
 * DestinationTests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Cli.Catapult;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.ServiceNowKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The ServiceNow destination (004, 026) through the program's commands against the ServiceNow
    /// stand-in, and the rules the jobs rest on. The registry and password safe live in a
    /// temporary folder per test.
    /// </summary>
    [Collection("Console")]
    public class ServiceNowTests : DestinationTests
    {
        /// <summary>
        /// Signs in with a fixed client id, client secret and user; only the password varies, so a
        /// wrong one can be tried. Returns Run's exit code and captured output.
        /// </summary>
        private static (int ExitCode, string Out, string Error) Login(StandInServer server, string password = "password")
        {
            return Run("login", "servicenow", "Host=" + server.Host, "ClientId=stand-in", "ClientSecret=stand-in-secret", "User=admin", "Password=" + password);
        }

        private static void LoginOrFail(StandInServer server)
        {
            var login = Login(server);
            // The output and error text go into the failure message, so a failed login shows why.
            Assert.True(login.ExitCode == 0, login.Out + login.Error);
        }

        /// <summary>
        /// A client of the stand-in signed in with the refresh token the login kept.
        /// </summary>
        private static async Task<ServiceNowClient> ClientAsync(StandInServer server)
        {
            // Opens the safe from the same registry the login command wrote to, and looks up the
            // token by host with no user given.
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            Assert.True(safe.LookupCredential(server.Host, null, out _, out var refreshToken));
            var client = new ServiceNowClient { Root = new Url("https://" + server.Host) };
            // InitAsync starts the client from the kept refresh token with the same client id and
            // secret the login used.
            await client.InitAsync("stand-in", "stand-in-secret", refreshToken);
            return client;
        }

        [Fact]
        public void LoginKeepsTheRefreshTokenAndReportsAWrongPassword()
        {
            using (var server = new StandInServer("servicenow"))
            {
                // A wrong password fails with exit 1 and asks for new credentials.
                var wrong = Login(server, "wrong");
                Assert.Equal(1, wrong.ExitCode);
                Assert.Contains("Could not establish session, please supply new credentials.", wrong.Error);

                var login = Login(server);
                Assert.Equal(0, login.ExitCode);
                var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
                safe.Load();
                // A successful login stores a non-empty refresh token for the host.
                Assert.True(safe.LookupCredential(server.Host, null, out var user, out var refreshToken));
                Assert.False(string.IsNullOrEmpty(refreshToken));
                // The client id is kept as well and is looked up by the instance's https URL.
                Assert.Equal("stand-in", DomainClientSpecControl.GetClientID(new Url("https://" + server.Host)));
            }
        }

        [Fact]
        public void AWindowedCommandExitsWhenItIsDone()
        {
            // Runs the built executable under mono as its own process, with XDG_CONFIG_HOME set to
            // the test's folder, five times in a row. Each run must exit by itself within a
            // minute.
            using (var server = new StandInServer("servicenow"))
                for (int run = 0; run < 5; run++)
                {
                    var start = new ProcessStartInfo("mono", "\"" + Path.Combine(StandInServer.RepositoryRoot, "Cli.Catapult", "bin", "Debug", "net48", "Cli.Catapult.exe") + "\" login servicenow Host=" + server.Host + " ClientId=stand-in ClientSecret=stand-in-secret User=admin Password=password") { UseShellExecute = false };
                    start.EnvironmentVariables["XDG_CONFIG_HOME"] = _folder;
                    using (var process = Process.Start(start))
                    {
                        // WaitForExit counts milliseconds, so 60000 is one minute. A process still
                        // running after that is killed so it does not outlive the test, and the
                        // assertion names the run that hung.
                        bool exited = process.WaitForExit(60000);
                        if (!exited)
                            process.Kill();
                        Assert.True(exited, "run " + run + " did not exit");
                        Assert.Equal(0, process.ExitCode);
                    }
                }
        }

        [Fact]
        public async Task OptionsListTheKnowledgeBasesAndCategoriesAndReturnTheChosenSettings()
        {
            using (var server = new StandInServer("servicenow"))
            {
                LoginOrFail(server);
                var client = await ClientAsync(server);
                // Reads the sys ids of the IT knowledge base and the General category to compare
                // against the command's output.
                var it = (await client.GetKnowledgeBasesAsync()).Single(kb => kb.Title == "IT");
                var general = (await client.GetKnowledgeCategoriesAsync()).Single(c => c.Label == "General");

                // Options takes the knowledge base and category by name.
                var options = Run("options", "servicenow", "Host=" + server.Host, "DefaultKnowledgeBase=IT", "ServiceNowDefaultCategory=General", "WorkflowState=published");

                Assert.True(options.ExitCode == 0, options.Out + options.Error);
                // Each listed knowledge base or category line is its sys id, two spaces and its
                // title.
                Assert.Contains(it.SysId + "  IT", options.Out);
                Assert.Contains("  Knowledge", options.Out);
                Assert.Contains(general.SysId + "  General", options.Out);
                Assert.Contains("Versioning: available", options.Out);
                // The printed settings carry the chosen names resolved to sys ids and a
                // ServiceNowUrl built from the host, and they pass WorkflowState through
                // unchanged.
                Assert.Contains("DefaultKnowledgeBase=" + it.SysId, options.Out);
                Assert.Contains("ServiceNowDefaultCategory=" + general.SysId, options.Out);
                Assert.Contains("ServiceNowUrl=https://" + server.Host, options.Out);
                Assert.Contains("WorkflowState=published", options.Out);
            }
        }

        [Fact]
        public void OptionsReportAKnowledgeBaseOrCategoryTheListsLack()
        {
            using (var server = new StandInServer("servicenow"))
            {
                LoginOrFail(server);
                // Each unknown name is tried on its own.
                foreach (var (setting, value) in new[] { ("DefaultKnowledgeBase", "Gardening"), ("ServiceNowDefaultCategory", "Orchards") })
                {
                    var options = Run("options", "servicenow", "Host=" + server.Host, setting + "=" + value);
                    Assert.Equal(1, options.ExitCode);
                    // An unknown name fails with exit 1, and no Settings block is printed.
                    Assert.Contains("The dialog lists no '" + value + "'.", options.Error);
                    Assert.DoesNotContain("Settings:", options.Out);
                }
            }
        }

        [Fact]
        public Task PublishWithVersioningCreatesUpdatesAndDeletesArticles()
        {
            // Versioning is asked for with UseVersioning=True. The next test runs the same steps
            // with the server started with --versioning unregistered.
            return PublishTwiceAsync(new string[0], "UseVersioning=True", "KeywordsForTags=True", "DefaultTags=Orchard");
        }

        [Fact]
        public Task PublishWithoutVersioningCreatesUpdatesAndDeletesArticles()
        {
            // Without the scripted API the transporter runs its legacy steps.
            return PublishTwiceAsync(new[] { "--versioning", "unregistered" }, "KeywordsForTags=True", "DefaultTags=Orchard");
        }

        /// <summary>
        /// Publishes the sample output (three topics, a TOC, keywords, one shared by two topics, and
        /// an image), then again after one topic changed and one was removed; the summary counts
        /// the topics.
        /// </summary>
        private async Task PublishTwiceAsync(string[] serverArguments, params string[] settings)
        {
            using (var server = new StandInServer("servicenow", serverArguments))
            {
                LoginOrFail(server);
                var client = await ClientAsync(server);
                // The IT knowledge base's sys id is the target of every publish.
                string kb = (await client.GetKnowledgeBasesAsync()).Single(k => k.Title == "IT").SysId;
                string sample = CopySample("ServiceNow");
                string output = Path.Combine(sample, "Output", "CleanXHTML");
                // The same arguments serve all three publishes, with extra settings appended for
                // each run.
                string[] publish = new[] { "publish", "servicenow", output, "Host=" + server.Host, "Project=" + Path.Combine(sample, "Sample.flprj"), "DefaultKnowledgeBase=" + kb }.Concat(settings).ToArray();

                var first = Run(publish);
                Assert.True(first.ExitCode == 0, first.Out + first.Error);
                // On the first publish all three topics upload.
                Assert.Contains(": 3 uploaded, 0 unchanged, 0 removed, 0 failed", first.Out);
                var articles = await client.GetKnowledgeArticlesAsync();
                // The publish log can appear among the articles, so its title is filtered out
                // before the titles are compared.
                Assert.Equal(new[] { "Installing", "Settings", "Welcome" }, articles.Select(a => a.ShortDescription).Where(t => t != "Sample-ServiceNow-PublishLog.xml").OrderBy(t => t));
                var categories = await client.GetKnowledgeCategoriesAsync();
                // TOC books become categories: Getting Started hangs directly under the knowledge
                // base, and the Installing article is filed under it.
                var gettingStarted = categories.Single(c => c.Label == "Getting Started");
                Assert.Equal(kb, gettingStarted.ParentId.Value);
                var installing = articles.Single(a => a.ShortDescription == "Installing");
                Assert.Equal(gettingStarted.SysId, installing.KnowledgeBaseCategory.Value);
                Assert.Equal(categories.Single(c => c.Label == "Reference").SysId, articles.Single(a => a.ShortDescription == "Settings").KnowledgeBaseCategory.Value);
                // The topic's image becomes a sys_attachment link, and its link to Settings
                // becomes a kb_view link by article number that keeps the #proxy anchor.
                Assert.Contains("/sys_attachment.do?sys_id=", installing.Text);
                Assert.Contains("/kb_view.do?sysparm_article=" + articles.Single(a => a.ShortDescription == "Settings").Number + "#proxy", installing.Text);
                var attachments = await client.GetAttachmentsAsync();
                // The image is attached to the Installing article, and the log file is attached as
                // well.
                Assert.Contains(attachments, a => a.FileName.EndsWith("logo.png") && a.TableSysId == installing.SysId);
                Assert.Contains(attachments, a => a.FileName == "Sample-ServiceNow-PublishLog.xml");
                // With KeywordsForTags on, keywords also become tags.
                Assert.Subset(new HashSet<string>((await client.GetTagsAsync()).Select(t => t.Name)), new HashSet<string> { "install", "setup", "settings", "welcome", "overview" });
                // "setup" (Install and Settings) and the default tag are created once.
                Assert.Single((await client.GetKnowledgeKeywordsAsync()).Where(k => k.Keyword == "setup"));
                Assert.Single((await client.GetTagsAsync()).Where(t => t.Name == "setup"));
                Assert.Single((await client.GetTagsAsync()).Where(t => t.Name == "Orchard"));
                // Nine tag entries link tags to articles after the first publish.
                Assert.Equal(9, (await client.GetTagEntriesAsync()).Count);
                // Installing's keyword link lists its two keywords, separated by a comma.
                Assert.Contains((await client.GetKnowledgeKeywordLinksAsync()), link => link.Knowledge.Value == installing.SysId && link.Keywords.Split(',').Length == 2);

                // Between publishes, Install.htm is edited and Welcome.htm removed.
                File.WriteAllText(Path.Combine(output, "Install.htm"), File.ReadAllText(Path.Combine(output, "Install.htm")).Replace("Run the installer", "Run the new installer"));
                File.Delete(Path.Combine(output, "Welcome.htm"));
                // RemoveStaleFiles lets the second publish delete the article whose topic is gone.
                var second = Run(publish.Concat(new[] { "RemoveStaleFiles=True" }).ToArray());
                Assert.True(second.ExitCode == 0, second.Out + second.Error);
                // One topic changed, one stayed the same and one was removed.
                Assert.Contains(": 1 uploaded, 1 unchanged, 1 removed, 0 failed", second.Out);

                articles = await client.GetKnowledgeArticlesAsync();
                Assert.DoesNotContain(articles, a => a.ShortDescription == "Welcome");
                // The log of the first publish was downloaded: the article is the same record.
                var updated = articles.Single(a => a.ShortDescription == "Installing");
                // The same Number shows the article was updated in place rather than created anew.
                Assert.Equal(installing.Number, updated.Number);
                Assert.Contains("Run the new installer", updated.Text);

                // Stale keywords and tags are pruned: "setup", now written "Setup" and " setup",
                // stays.
                foreach (var (topic, term) in new[] { ("Install.htm", ";Setup"), ("Reference/Settings.htm", "; setup") })
                    File.WriteAllText(Path.Combine(sample, "Content", topic), File.ReadAllText(Path.Combine(sample, "Content", topic)).Replace(";setup", term));
                // The third publish prunes keywords and tags after the spelling of the term
                // changed in both topics.
                var third = Run(publish.Concat(new[] { "PruneKeywords=True", "PruneTags=True" }).ToArray());
                Assert.True(third.ExitCode == 0, third.Out + third.Error);
                // The keyword and tag survive pruning, so the new spellings still count as
                // "setup".
                Assert.Contains(await client.GetKnowledgeKeywordsAsync(), k => k.Keyword == "setup");
                Assert.Contains(await client.GetTagsAsync(), t => t.Name == "setup");
            }
        }

        [Fact]
        public async Task TheClientRefreshesAnExpiredTokenAndPagesThroughAllRecords()
        {
            // Passes --kb KB1 through KB103 as pairs, three bases past one page of 100.
            var knowledgeBases = Enumerable.Range(1, 103).SelectMany(i => new[] { "--kb", "KB" + i }).ToArray();
            using (var server = new StandInServer("servicenow", knowledgeBases))
            {
                LoginOrFail(server);
                var client = await ClientAsync(server);
                // A bad token forces the client to refresh before its first call can succeed.
                client.Token = "expired";

                var all = await client.GetAllKeywordsAsync<KnowledgeKeywordResponse>();
                // The call went through, and the client now holds a different token.
                Assert.NotEqual("expired", client.Token);

                // QueryAllAsync reads pages of 100 and stops at X-Total-Count.
                var bases = await client.GetKnowledgeBasesAsync();
                // All 103 bases come back exactly once: the second page adds three, and the total
                // count ends the reads.
                Assert.Equal(103, bases.Count);
                Assert.Equal(103, bases.Select(b => b.SysId).Distinct().Count());
                // A single base can also be fetched by its sys id.
                Assert.Equal("KB77", (await client.GetKnowledgeBaseAsync(bases.Single(b => b.Title == "KB77").SysId)).Title);
            }
        }

        /// <summary>
        /// Exposes CreateExceptionAsync by building a response with a JSON body, so the mapping can
        /// be checked without a server.
        /// </summary>
        private class ErrorMapper : ServiceNowAsyncWebRequestMethod
        {
            public Task<HttpWebException> MapAsync(HttpStatusCode status, string body)
            {
                return CreateExceptionAsync(new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
            }
        }

        [Fact]
        public async Task ErrorRepliesBecomeTheClientsExceptions()
        {
            var mapper = new ErrorMapper();
            // On 401, both the nested error object and the flat error and error_description body
            // mean an expired token.
            Assert.IsType<ServiceNowTokenExpiredException>(await mapper.MapAsync(HttpStatusCode.Unauthorized, "{\"error\":{\"message\":\"User Not Authenticated\",\"detail\":\"Required to provide Auth information\"}}"));
            Assert.IsType<ServiceNowTokenExpiredException>(await mapper.MapAsync(HttpStatusCode.Unauthorized, "{\"error\":\"server_error\",\"error_description\":\"access_denied\"}"));
            // A 400 carrying an invalid file type message maps to its own exception.
            Assert.IsType<ServiceNowInvalidFileTypeException>(await mapper.MapAsync(HttpStatusCode.BadRequest, "{\"error\":{\"message\":\"Invalid file type: exe\"}}"));
            // Replies with 403 are told apart by their detail text.
            Assert.IsType<ServiceNowUnscopedApiException>(await mapper.MapAsync(HttpStatusCode.Forbidden, "{\"error\":{\"message\":\"Denied\",\"detail\":\"Access to unscoped api is not allowed\"}}"));
            var acl = await mapper.MapAsync(HttpStatusCode.Forbidden, "{\"error\":{\"message\":\"Denied\",\"detail\":\"Failed API level ACL Validation\"}}");
            // An ACL failure counts as a possibly expired token, and its message starts with that
            // exception's default message.
            Assert.True(ServiceNowClient.IsPossiblyExpiredToken(acl));
            Assert.StartsWith(ServiceNowAclValidationException.DefaultMessage, acl.Message);
            var other = await mapper.MapAsync(HttpStatusCode.NotFound, "{\"error\":{\"message\":\"No Record found\",\"detail\":\"Record doesn't exist\"}}");
            // Any other reply stays a plain HttpWebException whose message joins the message and
            // detail with " : ".
            Assert.Equal(typeof(HttpWebException), other.GetType());
            Assert.Equal("No Record found : Record doesn't exist", other.Message);
        }

        [Fact]
        public void ATrialPublishesOnlyTenTopicsAndNoExcludedOrOtherFiles()
        {
            // Only Accepts is exercised, so a Publisher rooted at the test folder with an empty
            // target file is enough and no server is needed.
            var transporter = new ServiceNowFileTransporter { Publisher = new Publisher { SourceFolder = new Url(_folder + "/"), Target = new CatapultTargetFile() } };
            // ApplySettings is given every setting listed here, with Default.htm and Search.htm
            // excluded.
            transporter.ApplySettings(new Dictionary<string, string>
            {
                ["TocDefinesCats"] = "True", ["DefaultKnowledgeBase"] = "kb", ["ServiceNowDefaultCategory"] = "", ["Exclusions"] = "Default.htm,Search.htm",
                ["DefaultKeywords"] = "", ["KeywordsForKeywords"] = "True", ["ConceptsForKeywords"] = "False", ["KeywordsForTags"] = "False",
                ["ConceptsForTags"] = "False", ["DefaultTags"] = "", ["WorkflowState"] = "draft", ["PruneKeywords"] = "False", ["PruneTags"] = "False",
                ["DestinationName"] = "ServiceNow", ["ProjectName"] = "Sample", ["UseVersioning"] = "False"
            });

            // The checks below assume the license controller is in trial.
            Assert.True(ServiceNowLicenseController.Shared.InTrial);
            // Excluded topics and non-topic files such as images are refused.
            Assert.False(transporter.Accepts(new Url(_folder + "/Default.htm")));
            Assert.False(transporter.Accepts(new Url(_folder + "/Images/logo.png")));
            // Of twelve distinct topics, only ten are accepted during the trial.
            Assert.Equal(10, Enumerable.Range(1, 12).Count(i => transporter.Accepts(new Url(_folder + "/Topic" + i + ".htm"))));
        }

        [Fact]
        public void ServiceNowLanguageCodesFollowTheInstancesOwnCodes()
        {
            // For example, zh-TW and zh-HK both give zt, pt-BR gives pb and nn-NO gives nb.
            var expected = new Dictionary<string, string> { ["pt-BR"] = "pb", ["pt-PT"] = "pt", ["fr-CA"] = "fq", ["zh-TW"] = "zt", ["zh-HK"] = "zt", ["zh-CN"] = "zh", ["nn-NO"] = "nb", ["de-DE"] = "de" };
            foreach (var pair in expected)
                Assert.Equal(pair.Value, TELTATRO.XmlKit.CultureInfoCache.Shared.GetCultureInfo(pair.Key).GetServiceNowLanguageCode());
        }

        [Fact]
        public void TheCategoryTreeKeysEachLevelByItsFirstFortyCharacters()
        {
            var doc = new XmlDocument();
            // A two-level TOC whose child title is 45 characters long.
            doc.LoadXml("<CatapultToc><TocEntry Title='Getting Started' Link='a.htm'><TocEntry Title='" + new string('x', 45) + "' Link='sub/b.htm' /></TocEntry></CatapultToc>");
            // Titles come straight from the Title attribute, and the folder argument is ignored.
            Func<XmlNode, IUrl, string> title = (node, folder) => node.Attributes["Title"].Value;
            // The models are wired by hand: the parent, the child list and the top-level list.
            var top = new LinkTreeModel { TitleSource = doc.SelectSingleNode("/CatapultToc/TocEntry"), TitleFunc = title };
            var child = new LinkTreeModel { TitleSource = doc.SelectSingleNode("//TocEntry/TocEntry"), Parent = top, TitleFunc = title };
            top.Children.Add(child);
            top.TopList = new List<ICategoryNode> { top };

            // Each level's title is cut to 40 characters and the levels are joined with "/", so
            // the 45 x's become 40.
            Assert.Equal("Getting Started/" + new string('x', 40), child.KeyPath40);
            // The entry with a child is a category, and the leaf is an article.
            Assert.True(top.IsCategory && child.IsArticle);
            // Count includes the node itself and its child.
            Assert.Equal(2, top.Count);
            // The child's TranslationPath is two zeros, one for each level.
            Assert.Equal(new[] { 0, 0 }, child.TranslationPath);
            // The indexer finds the child by its relative link.
            Assert.Same(child, top[new Url("sub/b.htm")].Single());
        }
    }
}
