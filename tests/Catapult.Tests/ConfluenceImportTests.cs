/*
 * Runs the import command against a StandInServer that serves Confluence spaces, then checks the
 * files written under the Guide project folder. Topics go to Content and images to
 * Content/Resources/Images, and Project holds a TOC and an import file named after the space. Most
 * tests use the server's built-in DOC space; two seed their own spaces from a JSON file passed
 * with --seed, and some switch the server to its server flavour. Each test keeps the registry,
 * where credentials are saved, inside its own temporary folder, which Dispose deletes after
 * restoring the previous registry folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using Cli.Catapult;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The Confluence import (027 run by 039's controller) through the program's command against
    /// the Confluence stand-in (its built-in space DOC: Welcome with the children Planting Trees
    /// and Pruning, and Harvest; Welcome shows orchard.png), and the rules it rests on. The
    /// registry (the password safe) lives in a temporary folder per test.
    /// </summary>
    [Collection("Console")]
    public class ConfluenceImportTests : CommandTests, IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cf-" + Guid.NewGuid().ToString("N"));
        private readonly string _registryFolder = Registry.Folder;

        public ConfluenceImportTests()
        {
            Directory.CreateDirectory(_dir);
            // The registry sits inside _dir, so the password saved by an import is removed with
            // the rest of the test's files.
            Registry.Folder = Path.Combine(_dir, "Registry");
        }

        public void Dispose()
        {
            Registry.Folder = _registryFolder;
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private string Project => Path.Combine(_dir, "Guide", "Guide.flprj");

        private string Output(string relative) => Path.Combine(_dir, "Guide", relative);

        /// <summary>
        /// Only element children are taken, so whitespace or comment nodes in a loaded TOC do not
        /// shift the indexes used below.
        /// </summary>
        private static XmlElement[] Entries(XmlNode parent) => parent.ChildNodes.OfType<XmlElement>().ToArray();

        [Fact]
        public void ImportsASpaceIntoANewProjectAndReimportsIt()
        {
            using (var server = new StandInServer("confluence"))
            {
                // --new creates the project at Project, and the host, space key and credentials
                // come from the command line.
                var run = Run("import", "confluence", server.Host, "DOC", "--user", "admin", "--password", "password", "--project", Project, "--new");
                Assert.True(run.ExitCode == 0, run.Out + run.Error);

                string welcome = File.ReadAllText(Output("Content/Welcome.htm"));
                Assert.Contains("<h1>Welcome</h1>", welcome);
                // A link to a child page becomes a relative link to the topic named by its title,
                // spaces included, in the same Content folder.
                Assert.Contains("href=\"Planting Trees.htm\"", welcome);
                // The image is downloaded into Resources/Images and referenced relative to the
                // topic, and the data-image-src attribute is left out of the output.
                Assert.Contains("src=\"Resources/Images/orchard.png\"", welcome);
                Assert.DoesNotContain("data-image-src", welcome);
                Assert.Equal(73, File.ReadAllBytes(Output("Content/Resources/Images/orchard.png")).Length);
                Assert.Contains("href=\"Welcome.htm\"", File.ReadAllText(Output("Content/Planting Trees.htm")));

                var toc = new XmlDocument();
                toc.Load(Output("Project/TOCs/Orchard Guide.fltoc"));
                var roots = Entries(toc.DocumentElement);
                // The TOC mirrors the page tree: top pages are root entries, children are nested
                // under their parent, and links run from the project root as /Content/<title>.htm.
                Assert.Equal(new[] { "Welcome", "Harvest" }, roots.Select(e => e.GetAttribute("Title")));
                Assert.Equal("/Content/Welcome.htm", roots[0].GetAttribute("Link"));
                Assert.Equal(new[] { "Planting Trees", "Pruning" }, Entries(roots[0]).Select(e => e.GetAttribute("Title")));

                // The saved import file runs again with the password kept for it.
                File.WriteAllText(Output("Content/Harvest.htm"), "changed");
                // The saved .flimpcf supplies the host, space and password. Harvest.htm is
                // overwritten in place, so its page text replaces the marker, instead of being
                // written under a new name.
                run = Run("import", "confluence", Output("Project/Imports/Orchard Guide.flimpcf"), "--project", Project);
                Assert.True(run.ExitCode == 0, run.Out + run.Error);
                Assert.Contains("Pick when ripe", File.ReadAllText(Output("Content/Harvest.htm")));
            }
        }

        [Fact]
        public void ListsTheSpacesAndThePageTreeAsTheWizardShowsThem()
        {
            using (var server = new StandInServer("confluence"))
            {
                // --list prints each space as key, tab, name, then the chosen space's page tree as
                // id, tab, title, with children indented two spaces.
                var run = Run("import", "confluence", server.Host, "DOC", "--user", "admin", "--password", "password", "--list");
                Assert.True(run.ExitCode == 0, run.Out + run.Error);
                Assert.Contains("DOC\tOrchard Guide", run.Out);
                Assert.Contains("OPS\tOperations", run.Out);
                // Carriage returns are stripped so the expected text matches whatever line ending
                // the console writer uses.
                Assert.Contains("101\tWelcome\n  102\tPlanting Trees\n  103\tPruning\n104\tHarvest", run.Out.Replace("\r", ""));
            }
        }

        [Fact]
        public void ListingPrintsTheSpacesBeforeItNeedsAValidSpace()
        {
            using (var server = new StandInServer("confluence"))
            {
                // NOPE is not a space on the server, yet the space list reaches Out before the run
                // fails with exit code 1.
                var run = Run("import", "confluence", server.Host, "NOPE", "--user", "admin", "--password", "password", "--list");
                Assert.Equal(1, run.ExitCode);
                Assert.Contains("DOC\tOrchard Guide", run.Out);
                Assert.Contains("The server has no space 'NOPE'.", run.Error);
            }
        }

        [Fact]
        public void AWrongPasswordIsReportedAsInvalidCredentials()
        {
            using (var server = new StandInServer("confluence"))
            {
                var run = Run("import", "confluence", server.Host, "DOC", "--user", "admin", "--password", "wrong", "--project", Project, "--new");
                Assert.Equal(1, run.ExitCode);
                Assert.Contains("Invalid credentials.", run.Error);
            }
        }

        [Fact]
        public async Task ConnectTriesCloudThenServerAndServerLinksAreRewritten()
        {
            // TryConnect returns a CloudConfluenceClient for the default flavour and a
            // ServerConfluenceClient, already connected, for --flavour server.
            using (var cloud = new StandInServer("confluence"))
            using (var client = await ConfluenceClient.TryConnect(new Url("https://" + cloud.Host), "admin", "password"))
                Assert.IsType<CloudConfluenceClient>(client);
            using (var server = new StandInServer("confluence", "--flavour", "server"))
            {
                using (var client = await ConfluenceClient.TryConnect(new Url("https://" + server.Host), "admin", "password"))
                {
                    Assert.IsType<ServerConfluenceClient>(client);
                    Assert.True(client.HasConnection);
                }

                // Server renders page links as /display/SPACE/Title, found by a title lookup.
                var run = Run("import", "confluence", server.Host, "DOC", "--user", "admin", "--password", "password", "--project", Project, "--new", "Pages=102");
                // Pages=102 imports Planting Trees, and its link to Welcome is still rewritten to
                // Welcome.htm on the server flavour.
                Assert.True(run.ExitCode == 0, run.Out + run.Error);
                Assert.Contains("href=\"Welcome.htm\"", File.ReadAllText(Output("Content/Planting Trees.htm")));
            }
        }

        [Fact]
        public void ServerLinksToTitlesWithReservedCharactersAreRewrittenByPageId()
        {
            // Server links these titles as /pages/viewpage.action?pageId=<id>, not /display/.
            string link = "<ac:link><ri:page ri:content-title=\\\"{0}\\\" /></ac:link>";
            // The template's \\\" writes a backslash-escaped quote into the file, so the ac:link
            // markup stays valid inside the JSON body string.
            string seed = Path.Combine(_dir, "seed.json");
            // Page 1 links to pages 2 and 3 by title. Page 3's title has a plain & in JSON but is
            // written &amp; inside the body markup.
            File.WriteAllText(seed, "{\"spaces\":[{\"key\":\"KUE\",\"name\":\"Küche\",\"pages\":[" +
                "{\"id\":\"1\",\"title\":\"Übersicht\",\"body\":\"" + string.Format(link, "Was? Warum: jetzt") + string.Format(link, "Brot &amp; Butter") + "\"}," +
                "{\"id\":\"2\",\"title\":\"Was? Warum: jetzt\",\"body\":\"<p>Jetzt.</p>\"},{\"id\":\"3\",\"title\":\"Brot & Butter\",\"body\":\"<p>Brot.</p>\"}]}]}");
            using (var server = new StandInServer("confluence", "--flavour", "server", "--seed", seed))
            {
                var run = Run("import", "confluence", server.Host, "KUE", "--user", "admin", "--password", "password", "--project", Project, "--new");
                Assert.True(run.ExitCode == 0, run.Out + run.Error);
                string overview = File.ReadAllText(Output("Content/Übersicht.htm"));
                // The file name drops ? and : from the title, so "Was? Warum: jetzt" becomes Was
                // Warum jetzt.htm. & stays in the name and shows as &amp; in the href, and the Ü
                // of Übersicht.htm is kept.
                Assert.Contains("href=\"Was Warum jetzt.htm\"", overview);
                Assert.Contains("href=\"Brot &amp; Butter.htm\"", overview);
            }
        }

        [Fact]
        public void AMissingPageIsReportedByItsIdOnServer()
        {
            using (var server = new StandInServer("confluence", "--flavour", "server"))
            {
                // Page 999 does not exist, so the run fails with exit code 1 and names that ID.
                // Both streams are searched together, so either may carry the message.
                var run = Run("import", "confluence", server.Host, "DOC", "--user", "admin", "--password", "password", "--project", Project, "--new", "Pages=999,104");
                Assert.Equal(1, run.ExitCode);
                Assert.Contains("Unable to import page with ID: 999.", run.Out + run.Error);
            }
        }

        [Fact]
        public void ImagesOfTheSameNameGetNamesOfTheirOwn()
        {
            // Two pages each with their own diagram.png, the first showing it twice.
            string image = "<ac:image><ri:attachment ri:filename=\\\"diagram.png\\\" /></ac:image>";
            // Each page attaches its own file called diagram.png with different bytes, and Inlet's
            // body shows it twice.
            string seed = Path.Combine(_dir, "seed.json");
            File.WriteAllText(seed, "{\"spaces\":[{\"key\":\"KB\",\"name\":\"Pumps\",\"pages\":[" +
                "{\"id\":\"1\",\"title\":\"Inlet\",\"body\":\"" + image + image + "\",\"attachments\":{\"diagram.png\":\"AQ==\"}}," +
                "{\"id\":\"2\",\"title\":\"Outlet\",\"body\":\"" + image + "\",\"attachments\":{\"diagram.png\":\"AgI=\"}}]}]}");
            using (var server = new StandInServer("confluence", "--seed", seed))
            {
                var run = Run("import", "confluence", server.Host, "KB", "--user", "admin", "--password", "password", "--project", Project, "--new");
                Assert.True(run.ExitCode == 0, run.Out + run.Error);
                // Inlet's two references share diagram.png, and Outlet's different attachment
                // takes diagram_1.png, a counter added before the extension. The byte check ties
                // that file to Outlet's attachment.
                Assert.Equal(2, Regex.Matches(File.ReadAllText(Output("Content/Inlet.htm")), "src=\"Resources/Images/diagram.png\"").Count);
                Assert.Contains("src=\"Resources/Images/diagram_1.png\"", File.ReadAllText(Output("Content/Outlet.htm")));
                Assert.Equal(new byte[] { 2, 2 }, File.ReadAllBytes(Output("Content/Resources/Images/diagram_1.png")));

                // A later import into the project leaves the earlier import's images as they are.
                run = Run("import", "confluence", server.Host, "KB", "--user", "admin", "--password", "password", "--project", Project, "Pages=2");
                // Without --new the page goes into the existing project under the next free names,
                // Outlet_1.htm and diagram_2.png, and diagram.png keeps Inlet's bytes.
                Assert.True(run.ExitCode == 0, run.Out + run.Error);
                Assert.Contains("src=\"Resources/Images/diagram_2.png\"", File.ReadAllText(Output("Content/Outlet_1.htm")));
                Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Output("Content/Resources/Images/diagram.png")));
            }
        }

        [Fact]
        public void LinkedPagesComeAlongAndTheTocKeepsTheParentsOfImportedPages()
        {
            using (var server = new StandInServer("confluence"))
            {
                // Pages=104 selects Harvest alone.
                var run = Run("import", "confluence", server.Host, "DOC", "--user", "admin", "--password", "password", "--project", Project, "--new", "Pages=104");
                Assert.True(run.ExitCode == 0, run.Out + run.Error);
                // Harvest links to Pruning, so Pruning is imported too and the link rewritten.
                // Welcome is neither selected nor linked, so it gets no topic.
                Assert.Contains("href=\"Pruning.htm\"", File.ReadAllText(Output("Content/Harvest.htm")));
                Assert.False(File.Exists(Output("Content/Welcome.htm")));

                var toc = new XmlDocument();
                toc.Load(Output("Project/TOCs/Orchard Guide.fltoc"));
                var roots = Entries(toc.DocumentElement);
                // Welcome stays a root entry without a Link so that Pruning keeps its place under
                // it, and Harvest is the second root.
                Assert.Equal(new[] { "Welcome", "Harvest" }, roots.Select(e => e.GetAttribute("Title")));
                Assert.False(roots[0].HasAttribute("Link"));
                Assert.Equal("/Content/Pruning.htm", Entries(roots[0]).Single().GetAttribute("Link"));

                var importFile = new CatapultImportConfluenceFile();
                importFile.Load(new Url(Output("Project/Imports/Orchard Guide.flimpcf")));
                // The import file records only the selected page, as its URL on the host, and not
                // the linked Pruning page.
                Assert.Equal(new[] { "https://" + server.Host + "/wiki/spaces/DOC/pages/104" }, importFile.Files.Select(f => f.ToString()));
            }
        }
    }
}
