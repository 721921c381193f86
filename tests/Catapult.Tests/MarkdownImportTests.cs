/*
 * Drives the Markdown importer end to end, either through the "import markdown" command or by
 * building a MarkdownImporter directly in Import. Each test writes its Markdown sources under its
 * own temporary folder and imports them into a project under out/Guide. It then reads back the
 * generated topics, TOC, stylesheet, project properties and .flimpmd import file to check them.
 * Several tests run the command more than once against one project, to check what a second import
 * or a reimport from the saved import file keeps and replaces. The constructor creates the folder
 * and Dispose deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Cli.Catapult;
using TELTATRO.AppKit;
using TELTATRO.CatapultMarkdownImportKit;
using TELTATRO.CatapultMarkdownImportUserInterfaceKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, so this class never runs alongside
    /// ServiceNowTests, which also runs the program in-process.
    /// </summary>
    [Collection("Console")]
    public class MarkdownImportTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder named by a
        /// fresh GUID and never sees another test's output.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "md-" + Guid.NewGuid().ToString("N"));

        public MarkdownImportTests()
        {
            // Creates src/images up front because Source writes straight into src, and the guide's
            // image link points at images/pic.gif relative to it.
            Directory.CreateDirectory(Path.Combine(_dir, "src", "images"));
            // The image the Markdown references must exist so the import can copy it into
            // Content/Resources/Images, which the first test checks.
            File.WriteAllBytes(Path.Combine(_dir, "src", "images", "pic.gif"), new byte[] { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61 });
        }

        public void Dispose()
        {
            // An IOException while deleting is ignored so that cleanup of the folder does not fail
            // the test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Writes the Markdown into the src folder and returns its full path, which is what the
        /// import command takes as a source argument.
        /// </summary>
        private string Source(string name, string markdown)
        {
            string path = Path.Combine(_dir, "src", name);
            File.WriteAllText(path, markdown);
            return path;
        }

        /// <summary>
        /// With --new the import creates the project here, and Output resolves generated files
        /// against the same Guide folder.
        /// </summary>
        private string Project => Path.Combine(_dir, "out", "Guide", "Guide.flprj");

        private string Output(string relative) => Path.Combine(_dir, "out", "Guide", relative);

        /// <summary>
        /// Runs the program in-process and returns its exit code: 0 on success, and 1 where a test
        /// expects a refusal.
        /// </summary>
        private static int Run(ConsoleOutput console, params string[] args)
        {
            return new Program().Run(args);
        }

        /// <summary>
        /// Under the default NewTopicStyles of h1, the two level-one headings split this source
        /// into the topics "Getting Started" and "Usage". It also carries a link to setup.md's
        /// install anchor, an image, a pipe table and a cs fenced code block.
        /// </summary>
        private const string Guide = "# Getting Started\n\nSee [setup](setup.md#install).\n\n![pic](images/pic.gif)\n\n| A | B |\n|---|---|\n| 1 | 2 |\n\n# Usage\n\n```cs\nvar x = 1;\n```\n";
        /// <summary>
        /// Becomes the topic "Setup"; its named anchor is the target of the guide's link, and its
        /// link back to guide.md must resolve to the first topic the guide produced.
        /// </summary>
        private const string Setup = "# Setup\n\n<a name=\"install\"></a>\nInstall it. Back to [the guide](guide.md).\n";

        [Fact]
        public void ImportsMarkdownFilesIntoANewProject()
        {
            string guide = Source("guide.md", Guide), setup = Source("setup.md", Setup);
            // Both sources go into one new project, and --new lets the command create Guide.flprj.
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", guide, setup, "--project", Project, "--new"));

            // Links are rewritten from Markdown file names to topic file names: setup.md#install
            // turns into Setup.htm#install because the topic takes its name from its heading, and
            // the image path moves to the project's resource folder.
            string started = File.ReadAllText(Output("Content/Getting Started.htm"));
            Assert.Contains("href=\"Setup.htm#install\"", started);
            Assert.Contains("src=\"Resources/Images/pic.gif\"", started);
            Assert.Contains("<table>", started);
            // The stylesheet, and below it the TOC and import file, are named after the first
            // source, guide.md, not after a topic.
            Assert.Contains("href=\"Resources/Stylesheets/guide.css\"", started);
            // A plain link to guide.md resolves to the first topic cut from it, Getting
            // Started.htm.
            Assert.Contains("href=\"Getting Started.htm\"", File.ReadAllText(Output("Content/Setup.htm")));
            // The cs fence label becomes the language name CSharp in the code snippet's style.
            Assert.Contains("style=\"mc-code-lang:CSharp;\"", File.ReadAllText(Output("Content/Usage.htm")));
            Assert.True(File.Exists(Output("Content/Resources/Images/pic.gif")));
            var toc = new XmlDocument();
            toc.Load(Output("Project/TOCs/guide.fltoc"));
            // TOC entries follow the order of the sources, then of the topics within each source:
            // the guide's two topics come first, then Setup.
            Assert.Equal(new[] { "Getting Started", "Usage", "Setup" }, toc.DocumentElement.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("Title")));
            // TOC links are project-rooted paths starting at /Content.
            Assert.Equal("/Content/Usage.htm", ((XmlElement)toc.DocumentElement.ChildNodes[1]).GetAttribute("Link"));
            var project = new CatapultProject();
            project.Load(new Url(Project));
            // The new project's MasterStylesheet property points at the generated guide.css.
            Assert.Equal("/Content/Resources/Stylesheets/guide.css", project.GetProjectProperty("MasterStylesheet"));
            var importFile = new CatapultImportMarkdownFile();
            importFile.Load(new Url(Output("Project/Imports/guide.flimpmd")));
            // The saved import file records the six files this import generated, alongside the
            // style maps it used.
            Assert.Equal(6, importFile.GeneratedFiles.Count);
            Assert.Equal("TorbeTra:codeSnippet", importFile.BlockStyles["pre"]);
        }

        [Fact]
        public void ImportIntoAnExistingProjectKeepsItsFilesAndReimportReplacesItsOwn()
        {
            string guide = Source("guide.md", Guide);
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", guide, "--project", Project, "--new"));
            // A file the user owns, under the name the next import would give its topic.
            File.WriteAllText(Output("Content/Intro.htm"), "<html><body>mine</body></html>");

            string intro = Source("intro.md", "# Intro\n\nFirst.\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", intro, "--project", Project, "NewTopicStyles=h1,h2"));
            Assert.Equal("<html><body>mine</body></html>", File.ReadAllText(Output("Content/Intro.htm")));
            Assert.Contains("First.", File.ReadAllText(Output("Content/Intro_1.htm")));

            // The source changes, and the saved .flimpmd is then passed instead of the Markdown,
            // which runs a reimport.
            File.WriteAllText(intro, "# Intro\n\nSecond.\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", Output("Project/Imports/intro.flimpmd"), "--project", Project));
            // The reimport rewrites its own Intro_1.htm with the new text and still leaves the
            // user's Intro.htm alone.
            Assert.Contains("Second.", File.ReadAllText(Output("Content/Intro_1.htm")));
            Assert.Equal("<html><body>mine</body></html>", File.ReadAllText(Output("Content/Intro.htm")));
        }

        [Fact]
        public void AReimportInACopiedProjectLeavesTheOriginalsFiles()
        {
            // A source name with a non-ASCII letter and a space checks that such names survive as
            // topic, TOC and stylesheet file names.
            string tea = Source("grüner tee.md", "# Grüner Tee\n\nSteep it.\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", tea, "--project", Project, "--new"));
            // Copies every file under out into copy with the same relative paths, so copy/Guide is
            // a second project holding the same generated files and import file.
            foreach (string file in Directory.GetFiles(Path.Combine(_dir, "out"), "*", SearchOption.AllDirectories))
            {
                // Strips the out folder and the separator after it, so for example
                // .../out/Guide/Guide.flprj becomes Guide/Guide.flprj under copy.
                string copy = Path.Combine(_dir, "copy", file.Substring(Path.Combine(_dir, "out").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }

            string copied = Path.Combine(_dir, "copy", "Guide");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", Path.Combine(copied, "Project/Imports/grüner tee.flimpmd"), "--project", Path.Combine(copied, "Guide.flprj")));
            // The files of the original project are still in place after the copy is reimported.
            Assert.True(File.Exists(Output("Content/Grüner Tee.htm")));
            // The topic takes its heading's name, "Grüner Tee", while the TOC and stylesheet keep
            // the source's own lowercase name.
            Assert.True(File.Exists(Output("Project/TOCs/grüner tee.fltoc")));
            Assert.True(File.Exists(Output("Content/Resources/Stylesheets/grüner tee.css")));
            // The reimport treats the copied Grüner Tee.htm as one of its own files rather than a
            // foreign one, so it does not fall back to a numbered name.
            Assert.False(File.Exists(Path.Combine(copied, "Content/Grüner Tee_1.htm")));
        }

        [Fact]
        public void NewOverAnExistingProjectIsRefusedBeforeAnythingIsWritten()
        {
            string guide = Source("guide.md", Guide);
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", guide, "--project", Project, "--new"));
            // Changes a generated topic and snapshots the project file, so the refused run can be
            // shown to have written nothing.
            File.WriteAllText(Output("Content/Usage.htm"), "mine");
            string project = File.ReadAllText(Project);

            using (var console = new ConsoleOutput())
            {
                // With --new over an existing project, the command exits 1 and names the project's
                // path on the error output.
                Assert.Equal(1, Run(console, "import", "markdown", guide, "--project", Project, "--new"));
                Assert.Contains("A project is already at " + Project, console.Error);
            }
            // Neither the changed topic nor the project file was touched, so the refusal comes
            // before any file is written.
            Assert.Equal("mine", File.ReadAllText(Output("Content/Usage.htm")));
            Assert.Equal(project, File.ReadAllText(Project));
        }

        [Fact]
        public void ARelativeTableStyleSheetIsKeptAbsolute()
        {
            // A table stylesheet kept outside the sources; the imported table is expected to carry
            // the TableStyle-Striped class it defines.
            string sheet = Path.Combine(_dir, "css", "Striped.css");
            Directory.CreateDirectory(Path.GetDirectoryName(sheet));
            File.WriteAllText(sheet, "/*<meta Version=\"1\" />*/\ntable.TableStyle-Striped { border-collapse: collapse; }\n.TableStyle-Striped-Body-Body1 { color: #333333; }\n");
            // The sheet path is made relative to the current directory, the base that a relative
            // command-line path is read against.
            string relative = new Url(sheet).ToRelative(new Url(Environment.CurrentDirectory + "/")).OriginalString;
            string tea = Source("tea.md", "# Tea\n\n| A | B |\n|---|---|\n| 1 | 2 |\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", tea, "--project", Project, "--new", "TableStyleSheet=" + relative));

            Assert.Contains("class=\"TableStyle-Striped\"", File.ReadAllText(Output("Content/Tea.htm")));
            var importFile = new CatapultImportMarkdownFile();
            importFile.Load(new Url(Output("Project/Imports/tea.flimpmd")));
            // The import file holds the absolute path, not the relative form given on the command
            // line.
            Assert.Equal(sheet, importFile.TableStyleSheet.ToFileSystemPath());
        }

        [Fact]
        public void TopicsOfANewProjectAreNamedAfterTheirSources()
        {
            // gallery.md has no heading at all, while the tea source has one.
            string gallery = Source("gallery.md", "![pic](images/pic.gif)\n\nCups.\n"), tea = Source("grüner tee.md", "# Grüner Tee\n\nSteep it.\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", gallery, tea, "--project", Project, "--new", "UseFirstHeadingAsTopicTitle=false"));

            // With no heading to name it, the topic's file is named after its source.
            Assert.True(File.Exists(Output("Content/gallery.htm")));
            var toc = new XmlDocument();
            toc.Load(Output("Project/TOCs/gallery.fltoc"));
            // Both TOC titles are the source names as written, lowercase included, even for the
            // source that has a heading.
            Assert.Equal(new[] { "gallery", "grüner tee" }, toc.DocumentElement.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("Title")));
            // The tea topic's file still takes its heading's name, Grüner Tee.htm; only its title
            // comes from the source name.
            Assert.Equal("/Content/Grüner Tee.htm", ((XmlElement)toc.DocumentElement.ChildNodes[1]).GetAttribute("Link"));
        }

        [Fact]
        public void ALinkToAHeadingOfAnotherFileKeepsThatTopic()
        {
            // The link targets the anchor of a level-two heading in b.md.
            string a = Source("a.md", "# A Topic\n\n[see](b.md#keeping-it-dry)\n");
            string b = Source("b.md", "# B Topic\n\n## Keeping it DRY\n\nText.\n");
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Run(console, "import", "markdown", a, b, "--project", Project, "--new"));
            // Under the default NewTopicStyles of h1, the h2 does not start a topic. The link
            // therefore goes to the topic that holds the heading, B Topic.htm, and the anchor is
            // kept unchanged.
            Assert.Contains("href=\"B Topic.htm#keeping-it-dry\"", File.ReadAllText(Output("Content/A Topic.htm")));
        }

        [Fact]
        public void ARefusedFileNameIsReportedWithItsErrorId()
        {
            // The import refuses a source whose name contains %.
            string bad = Source("bad%name.md", "# Bad\n");
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(1, Run(console, "import", "markdown", bad, "--project", Project, "--new"));
                // The refusal gives exit code 1 and reports the error's id on the error output.
                Assert.Contains("Error 150058", console.Error);
            }
            // DisableFileSystemEvents is back at 0 after the failed run, so the refusal does not
            // leave the primary editor's file-system events switched off.
            Assert.Equal(0, Application.Shared.PrimaryEditor.DisableFileSystemEvents);
        }

        [Fact]
        public void UnchangedSourcesAreNotScannedAgainAndARescanKeepsTheSources()
        {
            string guide = Source("guide.md", "# One\n");
            // ScanSourceFiles fills MdFiles, which maps each source to a separate copy the
            // importer reads.
            var importFile = new CatapultImportMarkdownFile();
            importFile.Files.Add(new Url(guide));
            var wrapper = new MarkdownImporterControllerWrapper(new PropertyBag(), new ExecContext(), importFile);
            Assert.True(wrapper.ScanSourceFiles());
            string copy = wrapper.MdFiles.Values.Single().ToFileSystemPath();
            // Marks the copy so that a later scan which copies again would show.
            File.WriteAllText(copy, "marked");

            // An unchanged source is not copied again, so the marked copy survives a second scan.
            Assert.True(wrapper.ScanSourceFiles());
            Assert.Equal("marked", File.ReadAllText(copy));

            File.WriteAllText(guide, "# Two\n");
            // After the source changes, the next scan refreshes the copy with the new text.
            Assert.True(wrapper.ScanSourceFiles());
            Assert.Equal("# Two\n", File.ReadAllText(wrapper.MdFiles.Values.Single().ToFileSystemPath()));
            // The source itself is still in place after the rescan.
            Assert.True(File.Exists(guide));
        }

        [Fact]
        public void DefaultStyleMapsOfEveryCategoryMeet()
        {
            var importFile = new CatapultImportMarkdownFile();
            // SetDefaultStyleMaps fills the block, inline, list and definition list maps and the
            // new topic styles; one entry of each is checked.
            Program.SetDefaultStyleMaps(importFile);
            Assert.Equal("TorbeTra:codeSnippet", importFile.BlockStyles["pre"]);
            Assert.Equal("a", importFile.InlineStyles["a"]);
            Assert.Equal("li", importFile.ListStyles["li"]);
            Assert.Equal("dt", importFile.DefinitionListStyles["dt"]);
            // By default only h1 starts a new topic.
            Assert.Equal(new[] { "h1" }, importFile.NewTopicStyles);
        }

        /// <summary>
        /// Runs 023's importer on one Markdown text into a new project and gives the topics it
        /// wrote, by file name.
        /// </summary>
        private Dictionary<string, string> Import(string markdown, Action<CatapultImportMarkdownFile> configure = null)
        {
            // Builds by hand what the command sets up: the import file with its default style
            // maps, a copy of the source entered in MdFiles, and a project held only in memory.
            string source = Source("topic.md", markdown), copy = Path.Combine(_dir, "copy.md");
            File.Copy(source, copy, true);
            var importFile = new CatapultImportMarkdownFile();
            importFile.Files.Add(new Url(source));
            Program.SetDefaultStyleMaps(importFile);
            // configure runs after the defaults are filled, so a test can change or remove default
            // entries.
            configure?.Invoke(importFile);
            // The import file is saved beside the sources under its own extension before the
            // importer runs.
            importFile.Save(new Url(Path.Combine(_dir, "topic." + CatapultImportMarkdownFile.Extension)));
            // The project only gives a SourceUrl under p, and the same object serves as both
            // Project and TemporaryProject.
            var project = new CatapultProject { SourceUrl = new Url(Path.Combine(_dir, "p", "p.flprj")) };
            var importer = new MarkdownImporter(importFile)
            {
                Project = project,
                TemporaryProject = project,
                MdFiles = new Dictionary<IUrl, IUrl> { { new Url(source), new Url(copy) } },
                NewProjectImport = true
            };
            // Blocks on the task through Result, and the import must report true.
            Assert.True(importer.ImportAsync().Result);
            // Topics come back keyed by file name, with the text read from each file TopicUrls
            // lists.
            return importer.TopicUrls.ToDictionary(url => url.GetFileNameAndExtension(), url => File.ReadAllText(url.ToFileSystemPath()));
        }

        [Fact]
        public void TopicsSplitAtTheNewTopicStylesAndGetUniqueNames()
        {
            // Text before the first heading becomes its own topic, named after that text. Both h1
            // and h2 start topics, and the second "Intro" becomes Intro_1.htm.
            var topics = Import("Lead text\n\n# Intro\n\nA\n\n## Part\n\nB\n\n# Intro\n\nC\n", f => f.NewTopicStyles = new ValueStringList { "h1", "h2" });
            Assert.Equal(new[] { "Lead text.htm", "Intro.htm", "Part.htm", "Intro_1.htm" }, topics.Keys);
            // The suffixed topic holds the text of the second Intro section.
            Assert.Contains(">C<", topics["Intro_1.htm"]);
        }

        [Fact]
        public void StylesMapAndUnmappedInlineTagsAreUnwrapped()
        {
            var topics = Import("Some *soft* and **hard** text.\n", f =>
            {
                // Mapping p to p.note puts class="note" on paragraphs.
                f.BlockStyles["p"] = "p.note";
                // Removing em from the inline map unwraps it, leaving "soft" as plain text, while
                // the mapped strong stays.
                f.InlineStyles.Remove("em");
            });
            string topic = topics.Values.Single();
            Assert.Contains("<p class=\"note\">Some soft and <strong>hard</strong> text.</p>", topic);
        }

        [Fact]
        public void SimpleListsGiveEachItemAParagraphAndAnEmptyItemAnEmptyOne()
        {
            // ConvertSimpleLists wraps each item's content in a p. The empty middle item still
            // gets an empty p, so three p elements line up with the three li.
            string topic = Import("- one\n-\n- three\n", f => f.ConvertSimpleLists = true).Values.Single();
            var items = new XmlDocument();
            // Loading the topic as XML also requires it to be well formed.
            items.LoadXml(topic);
            Assert.Equal(new[] { "one", "", "three" }, items.GetElementsByTagName("li").Cast<XmlElement>().Select(li => ((XmlElement)li.SelectSingleNode("p")).InnerText.Trim()));
        }

        [Fact]
        public void CodeBlocksMapTheirLanguageAndSamePageBookmarksStayOnThePage()
        {
            // A same-page link to a named anchor, then one fenced block labelled js and one
            // labelled cobol.
            var topics = Import("# T\n\n<a name=\"here\"></a>\nSee [here](#here).\n\n```js\nf();\n```\n\n```cobol\nX.\n```\n");
            string topic = topics.Values.Single();
            // The js label maps to JavaScript.
            Assert.Contains("style=\"mc-code-lang:JavaScript;\"", topic);
            // Splitting on the marker and subtracting one counts its occurrences: both blocks
            // become code snippets.
            Assert.Equal(2, topic.Split(new[] { "<TorbeTra:codeSnippetBody" }, StringSplitOptions.None).Length - 1);
            // Exactly one mc-code-lang appears, so the cobol block, whose label has no mapping,
            // gets no language style.
            Assert.Single(topic.Split(new[] { "mc-code-lang" }, StringSplitOptions.None).Skip(1));
            // A bookmark on the same page stays a bare #here with no file name added.
            Assert.Contains("href=\"#here\"", topic);
        }
    }
}
