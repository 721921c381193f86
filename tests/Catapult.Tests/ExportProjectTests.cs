/*
 * Runs the command-line export end to end against a small project that each test builds on disk,
 * then checks which files, text and archive entries come out. The constructor writes the project
 * into a fresh temporary folder, and Dispose deletes that folder. Most tests go through Export,
 * which drives Program.Run with the export verb, the project file and the shared output folder,
 * followed by test-specific options. The tests then reopen the written project with Open or read
 * the files directly. Two tests call ExportProjectController and ConditionApplyer directly to
 * check reference gathering and condition-expression parsing without writing a full export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Cli.Catapult;
using TELTATRO.CatapultProjectExporterKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlConditionsKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// xUnit does not run tests in the same named collection in parallel with each other, so tests
    /// that create ConsoleOutput and read its Out text do not mix their console text with other
    /// such tests.
    /// </summary>
    [Collection("Console")]
    public class ExportProjectTests : IDisposable
    {
        /// <summary>
        /// Every topic root declares this prefix, so the prefixed condition attributes and the
        /// variable and snippet elements are well-formed XML.
        /// </summary>
        private const string Ns = "xmlns:TorbeTra=\"http://www.torbetra.example/Schemas/TorbeTra.xsd\"";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder and its own
        /// untouched copy of the project.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A small project: topics with condition tags (on the file and inside it), a snippet, a
        /// variable, an image, a TOC, a target that excludes Print, a file tag on Welcome.
        /// </summary>
        public ExportProjectTests()
        {
            // The MasterToc value written here is read back from exported copies, where it must
            // appear unchanged.
            Write("Orchard/Orchard.flprj", "<CatapultProject MasterToc=\"/Project/TOCs/Master.fltoc\" DefaultTarget=\"/Project/Targets/HTML5.fltar\" />");
            // Each piece of this topic feeds one assertion: the Print-conditioned paragraph must
            // vanish under exclude[Default.Print], both variable forms must become "Orchard" when
            // flattened, the bold/italic paragraph checks that whitespace is preserved, and the
            // image reference is what makes logo.png part of the topic's references.
            Write("Orchard/Content/Welcome.htm", $"<html {Ns}><head><title>Welcome</title></head><body><h1>Welcome</h1>" +
                "<p TorbeTra:conditions=\"Default.Print\">Print only</p><p>Product: <TorbeTra:variable name=\"General.ProductName\" /></p>" +
                "<TorbeTra:snippetBlock src=\"Resources/Snippets/Note.flsnp\" /><p>[%=General.ProductName%] grows</p><p><b>Pick</b><i>ing</i> <b>now</b></p><img src=\"Resources/Images/logo.png\" /></body></html>");
            // Only Welcome carries Status.Approved, so include[Status.Approved] keeps Welcome and
            // drops Online.
            Write("Orchard/Content/Welcome.htm.props", "<CatapultFileProperties FileTags=\"Status.Approved\" />");
            // The condition sits on the html root, so it applies to the whole file; Online
            // survives exclude[Default.Print].
            Write("Orchard/Content/Online.htm", $"<html {Ns} TorbeTra:conditions=\"Default.Online\"><body><h1>Online</h1></body></html>");
            // Tagged Print as a whole file and left out of the TOC, so condition and target
            // exports must both drop it.
            Write("Orchard/Content/PrintOnly.htm", $"<html {Ns} TorbeTra:conditions=\"Default.Print\"><body><h1>Print</h1></body></html>");
            // After flattening under exclude[Default.Print], only the span is removed, which
            // leaves exactly "<p>Note</p>" inside Welcome.
            Write("Orchard/Content/Resources/Snippets/Note.flsnp", $"<html {Ns}><body><p>Note<span TorbeTra:conditions=\"Default.Print\"> for print</span></p></body></html>");
            Directory.CreateDirectory(Path.Combine(_dir, "Orchard/Content/Resources/Images"));
            // The assertions only check this file's presence and name, never its bytes.
            File.WriteAllBytes(Path.Combine(_dir, "Orchard/Content/Resources/Images/logo.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            // Tags are referenced as set name plus tag name, giving "Default.Online" and
            // "Default.Print".
            Write("Orchard/Project/ConditionTagSets/Default.flcts", "<CatapultConditionTagSet><ConditionTag Name=\"Online\" BackgroundColor=\"#C0FFC0\" /><ConditionTag Name=\"Print\" /></CatapultConditionTagSet>");
            Write("Orchard/Project/VariableSets/General.flvar", "<CatapultVariableSet><Variable Name=\"ProductName\">Orchard</Variable></CatapultVariableSet>");
            Write("Orchard/Project/TOCs/Master.fltoc", "<CatapultTree Version=\"1\"><TocEntry Title=\"Welcome\" Link=\"/Content/Welcome.htm\" /><TocEntry Title=\"Online\" Link=\"/Content/Online.htm\" /></CatapultTree>");
            // The target's own expression excludes Print, so a target export removes the same
            // content as the explicit condition expression.
            Write("Orchard/Project/Targets/HTML5.fltar", "<CatapultTarget Type=\"WebHelp2\" MasterToc=\"/Project/TOCs/Master.fltoc\" ConditionTagExpression=\"exclude[Default.Print]\" />");
        }

        public void Dispose()
        {
            // An IOException during cleanup is ignored, so a locked leftover file cannot turn a
            // passed test into a failure.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Creates missing parent folders and overwrites existing files, which lets a test replace
        /// the constructor's TOC, target or topic before exporting.
        /// </summary>
        private void Write(string relative, string text)
        {
            string path = Path.Combine(_dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private string ProjectFile => Path.Combine(_dir, "Orchard/Orchard.flprj");
        private string Out(string relative) => Path.Combine(_dir, "out", relative);

        /// <summary>
        /// Builds the argument list as verb, project file and output folder, followed by the
        /// options; the tests expect the returned exit code to be 0 on success and 1 on failure.
        /// </summary>
        private int Export(ConsoleOutput console, params string[] options)
        {
            return new Program().Run(new[] { "export", ProjectFile, Out("") }.Concat(options).ToArray());
        }

        /// <summary>
        /// The caller owns the returned project and disposes it with a using block.
        /// </summary>
        private static CatapultProject Open(string file)
        {
            var project = new CatapultProject();
            project.Load(new Url(file));
            return project;
        }

        [Fact]
        public void ExportsAllFilesIntoAFolder()
        {
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Export(console, "--type", "all", "--name", "Copy"));
            // With --name, both the output folder and the project file inside it take the given
            // name.
            using (var project = Open(Out("Copy/Copy.flprj")))
                Assert.Equal("/Project/TOCs/Master.fltoc", project.GetProjectProperty("MasterToc"));
            Assert.True(File.Exists(Out("Copy/Content/PrintOnly.htm")));
            Assert.True(File.Exists(Out("Copy/Project/VariableSets/General.flvar")));

            // A package that cannot be written (a folder has its name) fails the export.
            Directory.CreateDirectory(Out("Orchard.flprjzip"));
            using (var console = new ConsoleOutput())
                Assert.Equal(1, Export(console, "--type", "all", "--output", "package"));
        }

        [Fact]
        public void ConditionExpressionDropsWhatItExcludesAndFlattensSnippetsAndVariables()
        {
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Export(console, "--type", "condition", "--expression", "exclude[Default.Print]", "--flatten-snippets", "--flatten-variables"));
            string welcome = File.ReadAllText(Out("Orchard/Content/Welcome.htm"));
            Assert.DoesNotContain("Print only", welcome);
            Assert.Contains("<p>Note</p>", welcome);
            Assert.DoesNotContain("snippetBlock", welcome);
            Assert.Contains("Product: Orchard", welcome);
            Assert.Contains("Orchard grows", welcome);
            // Saved as it was read: no new blanks inside paragraphs.
            Assert.Contains("<p><b>Pick</b><i>ing</i> <b>now</b></p>", welcome);
            Assert.True(File.Exists(Out("Orchard/Content/Online.htm")));
            Assert.True(File.Exists(Out("Orchard/Content/Resources/Images/logo.png")));
            // The remaining checks show what flattening removes: the excluded file, the snippet
            // file once inlined into Welcome, and the variable set once its values are written
            // into the text.
            Assert.False(File.Exists(Out("Orchard/Content/PrintOnly.htm")));
            Assert.False(File.Exists(Out("Orchard/Content/Resources/Snippets/Note.flsnp")));
            Assert.False(File.Exists(Out("Orchard/Project/VariableSets/General.flvar")));
            using (var project = Open(Out("Orchard/Orchard.flprj")))
                Assert.NotNull(project.TryLoadToc(project.GetMasterTocUrl()));
        }

        [Fact]
        public void FlattenedSystemVariablesResolveInATargetsTocAndWithoutATarget()
        {
            // The TOC titles are system variables, so flattening must resolve them in the TOC as
            // well as in topics.
            Write("Orchard/Project/TOCs/Master.fltoc", "<CatapultTree Version=\"1\"><TocEntry Title=\"[%=System.LinkedTitle%]\" Link=\"/Content/Welcome.htm\" /><TocEntry Title=\"[%=System.Title%]\" Link=\"/Content/Online.htm\" /></CatapultTree>");
            Write("Orchard/Project/Targets/HTML5.fltar", "<CatapultTarget Type=\"WebHelp2\" MasterToc=\"/Project/TOCs/Master.fltoc\" DefaultUrl=\"https://orchard.example/\" Jump1Text=\"Shop\" />");
            Write("Orchard/Content/Online.htm", $"<html {Ns}><body><p>[%=System.HomeUrl%] [%=System.Jump1Text%] [%=System.Jump2Text%]|</p></body></html>");
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(0, Export(console, "--type", "target", "--target", "HTML5.fltar", "--flatten-variables"));
                // --name Plain sends the second export to a different folder, so it does not
                // overwrite the first export's TOC, which is checked below.
                Assert.Equal(0, Export(console, "--type", "condition", "--expression", "exclude[Default.Print]", "--flatten-variables", "--name", "Plain"));
            }
            // In the target export, System.LinkedTitle in the TOC takes the title of the topic the
            // entry links to.
            Assert.Contains("Title=\"Welcome\"", File.ReadAllText(Out("Orchard/Project/TOCs/Master.fltoc")));
            Assert.Contains("<p>https://orchard.example/ Shop |</p>", File.ReadAllText(Out("Plain/Content/Online.htm")));
            // A TOC is no topic: without a target, System.Title gets the placeholder too.
            Assert.Contains("Title=\"&lt;The variable System.Title is not defined in this context&gt;\"", File.ReadAllText(Out("Plain/Project/TOCs/Master.fltoc")));
        }

        [Fact]
        public void FileTagExpressionKeepsTheTaggedFilesAndTheirReferences()
        {
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Export(console, "--type", "filetag", "--expression", "include[Status.Approved]"));
            // Without --flatten-snippets, the snippet element stays in place, and the snippet file
            // is exported because Welcome refers to it.
            Assert.Contains("snippetBlock", File.ReadAllText(Out("Orchard/Content/Welcome.htm")));
            Assert.True(File.Exists(Out("Orchard/Content/Resources/Snippets/Note.flsnp")));
            Assert.False(File.Exists(Out("Orchard/Content/Online.htm")));
            // No target was exported, so the template's default build files are added.
            Assert.True(File.Exists(Out("Orchard/Project/Targets/MyTarget.fltar")));
            Assert.True(File.Exists(Out("Orchard/Content/Resources/Stylesheets/Styles.css")));
        }

        [Fact]
        public void TargetExportKeepsItsTocTopicsAndReferences()
        {
            var options = new ExportProjectOptions { DestinationType = ExportProjectType.ResultFromTarget, TargetPath = "HTML5.fltar" };
            Dictionary<Url, Url> references;
            using (var project = Open(ProjectFile))
            using (var controller = new ExportProjectController(project, options, null, new Url(Out("plan/")), new ExecContext(TextWriter.Null, TextWriter.Null)))
                references = controller.FindAllTargetReferences(options);
            var names = references.Keys.Select(url => url.GetFileNameAndExtension()).ToList();
            Assert.Contains("Welcome.htm", names);
            Assert.Contains("Online.htm", names);
            Assert.Contains("Note.flsnp", names);
            Assert.Contains("Master.fltoc", names);
            Assert.DoesNotContain("PrintOnly.htm", names);

            // Without options (as the missing-file export builds it) a target's files are copied
            // with their property files.
            using (var project = Open(ProjectFile))
            using (var controller = new ExportProjectController(project, null, null, new Url(Out("copy/")), new ExecContext(TextWriter.Null, TextWriter.Null)))
                controller.CopyTarget(project.TryLoadTarget(project.GetPrimaryTargetUrl()), new Url(Out("copy/")), "");
            Assert.True(File.Exists(Out("copy/Content/Welcome.htm.props")));

            using (var console = new ConsoleOutput())
                Assert.Equal(0, Export(console, "--type", "target", "--target", "HTML5.fltar"));
            Assert.DoesNotContain("Print only", File.ReadAllText(Out("Orchard/Content/Welcome.htm")));
            Assert.True(File.Exists(Out("Orchard/Project/Targets/HTML5.fltar")));
            Assert.False(File.Exists(Out("Orchard/Content/PrintOnly.htm")));
        }

        [Fact]
        public void ManualSelectionBecomesAPackageAndATemplate()
        {
            using (var console = new ConsoleOutput())
            {
                // Package output is written next to the export folders as a zip named after the
                // project, which holds only the selected file plus the project file.
                Assert.Equal(0, Export(console, "--type", "manual", "--files", "Content/Online.htm", "--output", "package"));
                // For a template, --name sets the output folder and the Comment property, while
                // the project file keeps its original name, as the Open path below shows.
                Assert.Equal(0, Export(console, "--type", "manual", "--files", "Content/Online.htm", "--output", "template", "--name", "Starter"));
            }
            using (var zip = ZipFile.OpenRead(Out("Orchard.flprjzip")))
            {
                // Backslashes are replaced by slashes so that the entry names compare the same
                // whichever separator the archive writer used.
                var entries = zip.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                Assert.Contains("Orchard.flprj", entries);
                Assert.Contains("Content/Online.htm", entries);
                Assert.DoesNotContain("Content/Welcome.htm", entries);
            }
            // The template's project file is saved with its description.
            using (var template = Open(Out("Starter/Orchard.flprj")))
            {
                Assert.Equal("/Project/TOCs/Master.fltoc", template.GetProjectProperty("MasterToc"));
                Assert.Equal("Starter", template.GetProjectProperty("Comment"));
            }
            Assert.True(File.Exists(Out("Starter/Content/Online.htm")));
        }

        [Fact]
        public void AnExpressionThatMatchesNothingIsReported()
        {
            using (var console = new ConsoleOutput())
            {
                // A filter that selects no file fails with exit code 1 and echoes the expression
                // in its message.
                Assert.Equal(1, Export(console, "--type", "condition", "--expression", "include[Default.Missing]"));
                Assert.Contains("No files using the selected conditional expression (include[Default.Missing])", console.Out);
            }
        }

        [Fact]
        public void ArLayoutWritesProjectXmlAndManifestWithTheImages()
        {
            using (var console = new ConsoleOutput())
                Assert.Equal(0, Export(console, "--type", "manual", "--files", "Content/Resources/Images/logo.png", "Content/Online.htm", "--output", "ar"));
            using (var zip = ZipFile.OpenRead(Out("Orchard.arp")))
            {
                var entries = zip.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                string manifest = new StreamReader(zip.GetEntry("MANIFEST").Open()).ReadToEnd();
                Assert.StartsWith("format:metaio AR project file\nversion:11.0\n", manifest);
                string projectXml = new StreamReader(zip.GetEntry("project.xml").Open()).ReadToEnd();
                // Exactly one entry lies under references/, and project.xml must name that same
                // path in a reference_file element.
                string image = entries.Single(e => e.StartsWith("references/"));
                Assert.Contains("<reference_file>" + image + "</reference_file>", projectXml);
                Assert.EndsWith(".png", image);
                Assert.DoesNotContain(entries, e => e.EndsWith(".htm"));
            }
        }

        [Fact]
        public void ConditionExpressionsReadAndOrNotAndGroups()
        {
            // Turns a comma list such as "B.y,C.z" into the tag list for one piece of content.
            var tags = new Func<string, List<string>>(list => list.Split(',').ToList());
            var applier = new ConditionApplyer("include[A.x or (B.y and not C.z)], exclude[D.w]");
            // Exclude returns true when content with these tags is removed: A.x satisfies the
            // include, B.y alone satisfies "B.y and not C.z", adding C.z breaks it, D.w triggers
            // the exclude even next to A.x, and E.v matches no include.
            Assert.False(applier.Exclude(tags("A.x"), false));
            Assert.False(applier.Exclude(tags("B.y"), false));
            Assert.True(applier.Exclude(tags("B.y,C.z"), false));
            Assert.True(applier.Exclude(tags("A.x,D.w"), false));
            Assert.True(applier.Exclude(tags("E.v"), false));
            // Content with no tags is kept even though an include is present.
            Assert.False(applier.Exclude(new List<string>(), false));
            Assert.True(applier.IncludeExpression.IsAdvanced);
            // The list holds every tag named in the include in order of appearance, including the
            // negated C.z.
            Assert.Equal(new[] { "A.x", "B.y", "C.z" }, applier.IncludeExpressionList);

            Assert.False(ConditionApplyer.ValidateExpression("include[A.x and (B.y]", null, out Exception error));
            // Index 16 is zero-based and points at the unmatched "(" in "include[A.x and (B.y]".
            Assert.Equal(16, ((LogEntryException)error).LogEntry.CharIndex);
            // With a list of known tags, an expression that names a tag missing from that list is
            // invalid.
            Assert.False(ConditionApplyer.ValidateExpression("include[A.x]", new StringList { "B.y" }, out error));
            // Quoted tag names and comma-separated tags are both accepted when every name is in
            // the known list.
            Assert.True(ConditionApplyer.ValidateExpression("include[\"A.x\", A.y]", new StringList { "A.x", "A.y" }, out error));
        }
    }
}
