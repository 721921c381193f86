/*
 * Drives the program's login, options and publish commands for the syndicate destination against a
 * server process that StandInServer starts per test, then checks the results through a
 * SyndicateClient or raw HTTP reads of that server. Tests that read back from the server run Login
 * first, because it stores the session token in the password safe that ClientAsync and
 * OutlineAsync both load from Publisher's registry folder. Publish runs the command on the sample
 * output under the test's Samples folder, and DocumentsAsync walks a folder path from the root
 * down to list what the publishes left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Cli.Catapult;
using Newtonsoft.Json.Linq;
using TELTATRO.CoreKit;
using TELTATRO.MitaFen;
using TELTATRO.PublishingKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The Syndicate destination (038) through the program's commands against the Syndicate
    /// stand-in, and the rules of its publish: the outline built from the TOC and the choice of a
    /// new document or a new version. The registry and password safe live in a temporary folder
    /// per test.
    /// </summary>
    [Collection("Console")]
    public class SyndicateTests : DestinationTests
    {
        /// <summary>
        /// Runs the login command as admin; the default password is the one the server accepts,
        /// while the wrong-password test passes another. Run returns the exit code with the
        /// captured output and error text.
        /// </summary>
        private static (int ExitCode, string Out, string Error) Login(StandInServer server, string password = "password")
        {
            return Run("login", "syndicate", "Host=" + server.Host, "User=admin", "Password=" + password);
        }

        /// <summary>
        /// A client of the stand-in signed in with the session token the login kept.
        /// </summary>
        private static async Task<SyndicateClient> ClientAsync(StandInServer server)
        {
            // Loads the safe the login command wrote; LookupCredential, keyed by the host, yields
            // a header name and its value, and the assert fails the test when no login stored one.
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            Assert.True(safe.LookupCredential(server.Host, null, out var context, out var token));
            var client = new SyndicateClient { Root = new Url("https://" + server.Host) };
            // Authenticate takes the stored context and token, so the client reuses the session
            // token the login command kept rather than a password.
            await client.Authenticate(false, context, token);
            return client;
        }

        /// <summary>
        /// Publishes the sample output (Guide.fltar, WebHelp2) with the settings; the exit code is
        /// checked.
        /// </summary>
        private string Publish(StandInServer server, params string[] settings)
        {
            // The sample sits beside the test binaries; Output/Guide is the published output given
            // to the command and Guide.fltar the target file.
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", "Syndicate");
            // The fixed arguments come first, and each setting, such as Folder=Manuals/Guides, is
            // appended after them.
            var publish = Run(new[] { "publish", "syndicate", Path.Combine(sample, "Output", "Guide"), "Host=" + server.Host, "Target=" + Path.Combine(sample, "Guide.fltar") }.Concat(settings).ToArray());
            // The assert message carries both outputs, so a failed publish shows the program's own
            // reason.
            Assert.True(publish.ExitCode == 0, publish.Out + publish.Error);
            return publish.Out;
        }

        /// <summary>
        /// Resolves a slash-separated path one name at a time from the root folder. For
        /// "Manuals/Guides" it finds Manuals under root, then Guides under Manuals; an empty path
        /// yields no names under RemoveEmptyEntries and stays at the root.
        /// </summary>
        private static async Task<List<Document>> DocumentsAsync(SyndicateClient client, string folderPath)
        {
            var folder = await client.GetFolderDetailsAsync("root");
            foreach (string name in folderPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                folder = (await client.GetSubfoldersAsync(folder.Id.ToString(), name, 999)).Single(f => f.Name == name);
            // The "id", "asc" arguments fix the order of the returned documents, which the last
            // test relies on when it expects Guide before Quick Start.
            return await client.GetFolderDocumentsAsync(folder.Id.ToString(), "", 999, "id", "asc");
        }

        /// <summary>
        /// The outline the stand-in received with a version's upload.
        /// </summary>
        private static async Task<JObject> OutlineAsync(StandInServer server, int versionId)
        {
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, Publisher.CredentialsRegistry);
            safe.Load();
            // Unlike ClientAsync, the lookup result is not asserted, so a login earlier in the
            // test is expected.
            safe.LookupCredential(server.Host, null, out var context, out var token);
            using (var http = new HttpClient())
            {
                // The stored context goes in as the header name with the token as its value,
                // authenticating the raw request like the client.
                http.DefaultRequestHeaders.Add(context, token);
                var version = JObject.Parse(await http.GetStringAsync("https://" + server.Host + "/api/v3/documentVersions/" + versionId));
                // The version's metadata field holds the outline as a JSON string, so it is parsed
                // a second time into an object.
                return JObject.Parse((string)version["metadata"]);
            }
        }

        [Fact]
        public async Task LoginKeepsTheSessionTokenAndReportsAWrongPassword()
        {
            using (var server = new StandInServer("syndicate"))
            {
                // The wrong password is tried first; the exit code must be 1 and the error must
                // carry the 401 status.
                var wrong = Login(server, "wrong");
                Assert.Equal(1, wrong.ExitCode);
                Assert.Contains("did not sign in (401", wrong.Error);

                var login = Login(server);
                Assert.True(login.ExitCode == 0, login.Out + login.Error);
                Assert.Contains("as syndicate-session", login.Out);
                // The client built from the safe must list the Guides folder, proving the
                // successful login stored a working token.
                var client = await ClientAsync(server);
                Assert.Contains((await client.GetFoldersAsync()), f => f.Name == "Guides");
            }
        }

        [Fact]
        public void OptionsBrowseTheServiceFoldersAndPrintTheChosenOne()
        {
            using (var server = new StandInServer("syndicate"))
            {
                Assert.Equal(0, Login(server).ExitCode);

                var options = Run("options", "syndicate", "Host=" + server.Host, "Folder=Manuals/Guides", "DocumentName=User Guide");

                Assert.True(options.ExitCode == 0, options.Out + options.Error);
                // Carriage returns are removed so the indented tree matches with either line
                // ending; each level adds two spaces, with Guides and Reference under Manuals, and
                // Training beside it.
                Assert.Contains("  Documents\n    Manuals\n      Guides\n      Reference\n    Training\n", options.Out.Replace("\r", ""));
                Assert.Contains("Chosen: Documents/Manuals/Guides", options.Out);
                Assert.Contains("Folder=Manuals/Guides", options.Out);
                Assert.Contains("DocumentName=User Guide", options.Out);
                Assert.Contains("ClickUrl=https://" + server.Host, options.Out);
            }
        }

        [Fact]
        public void TheLoginReportsALandingPageWithoutItsDomainField()
        {
            using (var server = new StandInServer("syndicate"))
            {
                // ResourcesFolder is static, so it is pointed at the test's folder only for this
                // login and restored in finally; otherwise later tests would load pages from the
                // wrong place.
                string resources = Url.ResourcesFolder;
                Url.ResourcesFolder = _folder;
                try
                {
                    var login = Login(server);
                    Assert.Equal(1, login.ExitCode);
                    Assert.Contains("Alnenia/Pages/LandingPage.html offers no domain field", login.Error);
                }
                finally
                {
                    Url.ResourcesFolder = resources;
                }
            }
        }

        [Fact]
        public void OptionsKeepTheFolderTheDialogChoseAndReportOneItDoesNotList()
        {
            using (var server = new StandInServer("syndicate"))
            {
                Assert.Equal(0, Login(server).ExitCode);

                // The folder is matched without regard to case and printed back with the service's
                // own capitals.
                var options = Run("options", "syndicate", "Host=" + server.Host, "Folder=manuals/guides");
                Assert.True(options.ExitCode == 0, options.Out + options.Error);
                Assert.Contains("Folder=Manuals/Guides", options.Out);

                // A folder the service does not list fails with exit code 1, and the error names
                // the full path under Documents.
                var missing = Run("options", "syndicate", "Host=" + server.Host, "Folder=Manuals/Nope");
                Assert.Equal(1, missing.ExitCode);
                Assert.Contains("The service lists no folder Documents/Manuals/Nope.", missing.Error);
            }
        }

        [Fact]
        public void OptionsReportADocumentNameThePaneRefuses()
        {
            using (var server = new StandInServer("syndicate"))
            {
                Assert.Equal(0, Login(server).ExitCode);

                // A slash in the document name is refused by the pane's validation, so both the
                // pane's message and a summary line must appear in the error.
                var options = Run("options", "syndicate", "Host=" + server.Host, "DocumentName=Trees/Shrubs");

                Assert.Equal(1, options.ExitCode);
                Assert.Contains("Document name may not contain these characters: \\ /", options.Error);
                Assert.Contains("The options were refused.", options.Error);
            }
        }

        [Fact]
        public async Task PublishUploadsANewDocumentThenANewVersion()
        {
            using (var server = new StandInServer("syndicate"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                var client = await ClientAsync(server);

                // Without DocumentName or DocumentDescription settings, the first publish must
                // still give the new document the name Guide and the description The user guide.
                Assert.Contains("Guide.zip uploaded", Publish(server, "Folder=Manuals/Guides"));
                var document = (await DocumentsAsync(client, "Manuals/Guides")).Single();
                Assert.Equal("Guide", document.Name);
                Assert.Equal("The user guide", document.Description);
                int first = document.LatestVersion.Id;

                // Publishing again to the same folder and name adds a version, not a document:
                // Single still holds, the latest version id changes, and the new description lands
                // on that version.
                Publish(server, "Folder=Manuals/Guides", "DocumentDescription=Second edition");
                document = (await DocumentsAsync(client, "Manuals/Guides")).Single();
                Assert.NotEqual(first, document.LatestVersion.Id);
                Assert.Equal("Second edition", document.LatestVersion.Description);
                Assert.Equal("Guide.zip", document.LatestVersion.FileName);
            }
        }

        [Fact]
        public async Task TheOutlineFollowsTheTocAndListsTheOtherTopicsAndFiles()
        {
            using (var server = new StandInServer("syndicate"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                var client = await ClientAsync(server);
                // No Folder setting is given, so the document lands at the root, which is why
                // DocumentsAsync gets an empty path.
                Publish(server, "DocumentName=Handbook");

                var outline = await OutlineAsync(server, (await DocumentsAsync(client, "")).Single().LatestVersion.Id);

                Assert.Equal("Handbook", (string)outline["document_properties"]["title"]);
                Assert.Equal("Default.htm", (string)outline["document_properties"]["indexFile"]);
                var groups = (JArray)outline["content_objects"][0]["children"];
                // The single content object holds three groups in this order: the TOC, topics not
                // in the TOC, and other files.
                Assert.Equal(new[] { "TOC", "Topics", "Other" }, groups.Select(g => (string)g["name"]));
                // Entry flattens an outline object to name|type|resourceType|filePath so each
                // check is one string.
                string Entry(JToken o) => $"{o["name"]}|{o["type"]}|{o["resourceType"]}|{o["filePath"]}";
                var toc = groups[0]["children"];
                Assert.Equal("Welcome|Leaf|Topic|Content/Welcome.htm", Entry(toc[0]));
                // A TOC book becomes a Node of resource type Lesson pointing at Default.htm; its
                // children are Leaf entries, and the PDF is marked Other instead of Topic.
                Assert.Equal("Getting Started|Node|Lesson|Default.htm", Entry(toc[1]));
                Assert.Equal(new[] { "Getting Started|Leaf|Topic|Content/Install.htm", "Settings|Leaf|Topic|Content/Reference/Settings.htm", "Checklist|Leaf|Other|Content/Resources/Checklist.pdf" },
                    toc[1]["children"].Select(Entry));
                // Topics outside the TOC are named by their file name.
                Assert.Equal(new[] { "Notes.htm|Leaf|Topic|Content/Notes.htm" }, groups[1]["children"].Select(Entry));
                Assert.Equal(new[] { "Terms.txt|Leaf|Other|Content/Resources/Terms.txt" }, groups[2]["children"].Select(Entry));
            }
        }

        [Fact]
        public async Task ADocumentOfAnotherNameOrInAnotherFolderIsNewAndTheNameIgnoresCase()
        {
            using (var server = new StandInServer("syndicate"))
            {
                Assert.Equal(0, Login(server).ExitCode);
                var client = await ClientAsync(server);
                Publish(server, "Folder=Training", "DocumentName=Guide");
                int first = (await DocumentsAsync(client, "Training")).Single().LatestVersion.Id;
                // This publish differs only in the name's case, so it must add a version: Single
                // holds and the latest version id changes.
                Publish(server, "Folder=Training", "DocumentName=GUIDE");
                Assert.NotEqual(first, (await DocumentsAsync(client, "Training")).Single().LatestVersion.Id);
                Publish(server, "Folder=Training", "DocumentName=Quick Start");
                // The same name in another folder makes a separate document, so Manuals gets its
                // own Guide.
                Publish(server, "Folder=Manuals", "DocumentName=Guide");

                Assert.Equal(new[] { "Guide", "Quick Start" }, (await DocumentsAsync(client, "Training")).Select(d => d.Name));
                Assert.Equal("Guide", (await DocumentsAsync(client, "Manuals")).Single().Name);
            }
        }
    }
}
