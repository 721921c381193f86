/*
 * Drives the editor's condition, variable, format and test-TOC dialogs and the text analysis
 * through the program's command line, then checks printed output and exit codes; some tests call
 * the dialog, viewer and analysis classes directly. The inherited Run returns the exit code
 * together with the captured standard output and error. Each test gets its own Registry.Folder
 * name under the temp path, set in the constructor; Dispose deletes that folder and then restores
 * the previous one, so files a test writes there don't outlive it. The Console collection runs
 * these tests one after another with the other tests of that collection, which also use the
 * console and the registry folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cli.Catapult;
using TELTATRO.AppKit;
using TELTATRO.CatapultELearningKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.TextAnalysisKit.Controllers;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlFormatUserInterfaceKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The editor's dialogs (001, 028, 010) and the text analysis (011), driven through the
    /// program's commands (they fill and press the dialogs' own controls), and their rules.
    /// </summary>
    [Collection("Console")]
    public class EditorDialogsTests : CommandTests, IDisposable
    {
        /// <summary>
        /// Sample guide under the test assembly's folder; the paths below point at its condition
        /// tag set, its variable set and one of its topics.
        /// </summary>
        private static readonly string Guide = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", "Dialogs", "Guide");
        private static readonly string TagSet = Path.Combine(Guide, "Project", "ConditionTagSets", "Primary.flcts");
        private static readonly string Variables = Path.Combine(Guide, "Project", "VariableSets", "Primary.flvar");
        private static readonly string Topic = Path.Combine(Guide, "Content", "Installing.htm");
        /// <summary>
        /// Read when the instance is built, before the constructor replaces it, so Dispose can put
        /// the previous folder back.
        /// </summary>
        private readonly string _registryFolder = Registry.Folder;

        public EditorDialogsTests()
        {
            // A fresh name per test (a GUID without dashes) keeps tests from seeing each other's
            // files; the folder itself is created only by tests that write into it.
            Registry.Folder = Path.Combine(Path.GetTempPath(), "dialogs-" + Guid.NewGuid().ToString("N"));
        }

        public void Dispose()
        {
            // Deleted only if a test created it; the recursive delete takes the written topics and
            // stylesheets with it.
            if (Directory.Exists(Registry.Folder))
                Directory.Delete(Registry.Folder, true);
            Registry.Folder = _registryFolder;
        }

        [Fact]
        public void ConditionsDialogReturnsTheExpressionOfTheChosenActions()
        {
            // Primary.Print is neither included nor excluded, yet it must be listed, because the
            // dialog shows every tag of the set. The returned expression quotes each chosen tag
            // name.
            var run = Run("dialog", "conditions", TagSet, "--include", "Primary.Online", "--exclude", "Primary.Beta");
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("Primary.Print", run.Out);
            Assert.Contains("Expression: include[\"Primary.Online\"], exclude[\"Primary.Beta\"]", run.Out);
        }

        [Fact]
        public void ConditionsDialogRefusesAnInvalidAdvancedExpression()
        {
            // An advanced expression comes back as typed, unquoted, unlike the basic one above.
            // The second call's unbalanced parenthesis makes the dialog refuse it, with exit code
            // 1 and a message on standard error.
            Assert.Contains("Expression: include[Primary.Online and not Primary.Beta]", Run("dialog", "conditions", TagSet, "--advanced", "include[Primary.Online and not Primary.Beta]").Out);
            var refused = Run("dialog", "conditions", TagSet, "--advanced", "include[Primary.Online and (Primary.Beta]");
            Assert.Equal(1, refused.ExitCode);
            Assert.Contains("The dialog refuses the expression", refused.Error);
        }

        [Fact]
        public void PreviewShowsTheTopicUnderTheExpression()
        {
            // Online content stays and Beta content goes under this expression; the Lock line
            // reports that control's state once the expression is applied.
            var run = Run("dialog", "preview", Topic, "--expression", "include[Primary.Online], exclude[Primary.Beta]");
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("Click Next on each page of the installer.", run.Out);
            Assert.DoesNotContain("Turn to the next page", run.Out);
            Assert.DoesNotContain("beta", run.Out);
            Assert.Contains("Lock: enabled, checked", run.Out);

            using (var viewer = new TELTATRO.XmlConditionsUserInterfaceKit.TopicPreviewWebBrowserEditor())
            {
                // The viewer must stay on the topic: navigating to a concept link or to a movie
                // file is cancelled, while a plain topic file may load, as the final array checks
                // in that order.
                var conceptLink = new WebBrowserNavigatingEventArgs(new Uri("mcconceptlink:Pruning"), null);
                var movie = new WebBrowserNavigatingEventArgs(new Uri("file:///tmp/Intro.mcmovie"), null);
                var topic = new WebBrowserNavigatingEventArgs(new Uri("file:///tmp/Installing.htm"), null);
                viewer.OnNavigating(conceptLink);
                viewer.OnNavigating(movie);
                viewer.OnNavigating(topic);
                Assert.Equal(new[] { true, true, false }, new[] { conceptLink.Cancel, movie.Cancel, topic.Cancel });
            }
        }

        [Fact]
        public void VariablesDialogReturnsOverridesAndRestoreDefaultsClearsThem()
        {
            // Giving UpdatedOn a date format also writes that variable's Type property as
            // DateTime, beside the plain value override of CompanyName.
            var run = Run("dialog", "variables", Variables, "--set", "Primary.CompanyName=Orchard Ltd", "--set", "Primary.UpdatedOn=yyyy-MM-dd");
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("variable/Primary/CompanyName = Orchard Ltd", run.Out);
            Assert.Contains("variable/Primary/UpdatedOn/Type = DateTime", run.Out);
            Assert.Contains("Primary.UpdatedOn = yyyy-MM-dd", run.Out);

            // --reset on the set clears the override just given, which prints as (default), and
            // the variable's current value falls back to its definition in the variable set file.
            var reset = Run("dialog", "variables", Variables, "--set", "Primary.CompanyName=Orchard Ltd", "--reset", "Primary");
            Assert.Contains("variable/Primary/CompanyName = (default)", reset.Out);
            Assert.Contains("Primary.CompanyName = Orchard Systems", reset.Out);
        }

        [Fact]
        public void SelectVariableDialogPrintsTheSelectedLongName()
        {
            Assert.Contains("Selected: Primary.ProductName", Run("dialog", "select-variable", Variables, "--select", "Primary.ProductName").Out);
        }

        [Fact]
        public void FormatDialogsReturnTheEditedFormats()
        {
            // In the preview, {paratext} and {pagetext} are replaced by sample text, while the
            // returned format keeps the placeholders along with the appended text.
            var xref = Run("dialog", "xref-format", "See {paratext}", "--append", " {pagetext}");
            Assert.Contains("Preview: See Paragraph Text on page 1", xref.Out);
            Assert.Contains("Format: See {paratext} {pagetext}", xref.Out);

            // {R} shows the first number as the Roman I. The escape \00a0 becomes a real no-break
            // space in the preview but stays escaped in the stored property. All three edits come
            // back as block-style properties.
            var autoNumber = Run("dialog", "autonumber-format", "Step {R}.\\00a0", "--position", "inside-head", "--class", "StepNumber", "--stylesheet", Path.Combine(Guide, "Content", "Styles.css"));
            Assert.Contains("Preview: Step I.\u00a0", autoNumber.Out);
            Assert.Contains("block-style/mc-auto-number-format = Step {R}.\\00a0", autoNumber.Out);
            Assert.Contains("block-style/mc-auto-number-class = StepNumber", autoNumber.Out);
            Assert.Contains("block-style/mc-auto-number-position = inside-head", autoNumber.Out);
        }

        [Fact]
        public void AutoNumberDialogListsClassNamesWithNonAsciiLetters()
        {
            // Created here because the constructor only picks the folder's name.
            Directory.CreateDirectory(Registry.Folder);
            string stylesheet = Path.Combine(Registry.Folder, "Café styles.css");
            // Both the file name and the class name hold non-ASCII letters. The class must be
            // found whole as Numéro, while Num, which the stylesheet doesn't list, exits with 1.
            File.WriteAllText(stylesheet, "span.Numéro { font-weight: bold; }");
            var run = Run("dialog", "autonumber-format", "Step {n}.", "--class", "Numéro", "--stylesheet", stylesheet);
            Assert.Equal(0, run.ExitCode);
            Assert.Contains("block-style/mc-auto-number-class = Numéro", run.Out);
            Assert.Equal(1, Run("dialog", "autonumber-format", "Step {n}.", "--class", "Num", "--stylesheet", stylesheet).ExitCode);
        }

        [Fact]
        public void NamesTheDialogsDoNotListAreReported()
        {
            // Names outside a dialog's list, whether a tag not in the set or an unknown position,
            // are rejected with exit code 1 and the same message.
            var tag = Run("dialog", "conditions", TagSet, "--include", "Primary.Nope");
            Assert.Equal(1, tag.ExitCode);
            Assert.Contains("The dialog lists no 'Primary.Nope'.", tag.Error);
            var position = Run("dialog", "autonumber-format", "Step {n}.", "--position", "nowhere");
            Assert.Equal(1, position.ExitCode);
            Assert.Contains("The dialog lists no 'nowhere'.", position.Error);
        }

        [Fact]
        public void SelectTestTocAndAnalyzePrintTheirResults()
        {
            // The chosen TOC file name is resolved to its project path under /Project/TOCs.
            Assert.Contains("Selected TOC: /Project/TOCs/Quiz.fltoc", Run("dialog", "select-test-toc", Path.Combine(Guide, "Guide.flprj"), "--toc", "Quiz.fltoc").Out);
            var analysis = Run("analyze", Topic);
            Assert.Equal(0, analysis.ExitCode);
            // The counts come from the sample topic; only the label of the reading ease line is
            // checked, not its value.
            Assert.Contains("Words: 39, sentences: 6", analysis.Out);
            Assert.Contains("Reading ease score: ", analysis.Out);
        }

        [Fact]
        public void AnalyzeKeepsWordsApartAtBlanksLineBreaksAndCells()
        {
            // The topics go into the test's own folder, removed afterwards.
            Directory.CreateDirectory(Registry.Folder);
            // Inline elements separated by blanks, so Press, Save and now stay three words. With 3
            // words, 1 sentence and 3 syllables, the reading ease is 206.835 - 1.015*3 - 84.6*1 =
            // 119.19, shown as 119.2, and the grade level is 0.39*3 + 11.8*1 - 15.59 = -2.62,
            // shown as -2.6.
            string inline = Path.Combine(Registry.Folder, "Inline Blanks.htm");
            File.WriteAllText(inline, "<html><body><p>Press <b>Save</b> <i>now</i>.</p></body></html>");
            var analysis = Run("analyze", inline);
            Assert.Contains("Words: 3, sentences: 1, syllables: 3", analysis.Out);
            Assert.Contains("Reading ease score: 119.2", analysis.Out);
            Assert.Contains("Grade level score: -2.6", analysis.Out);
            string blocks = Path.Combine(Registry.Folder, "Blöcke.htm");
            // No blanks stand at the line break or between cells. Cats sleep dogs run gives 4
            // words, the caption 1, the two header cells 2 and the definition list 2, which makes
            // 9; a word joined across any of these boundaries would lower the count.
            File.WriteAllText(blocks, "<html><body><p>Cats sleep<br/>dogs run.</p><table><caption>Sizes</caption><tr><th>Name</th><th>Size</th></tr></table><dl><dt>Big</dt><dd>Large</dd></dl></body></html>");
            Assert.Contains("Words: 9,", Run("analyze", blocks).Out);
        }

        [Fact]
        public void ExpressionTreesAreLaidOutInReadingOrderAndBasicExpressionsRoundTrip()
        {
            // The root is a binary node; the parentheses group Beta or Print under the not.
            var root = Node.Parse("Primary.Online and not (Primary.Beta or Primary.Print)");
            using (var bitmap = new Bitmap(800, 100))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var label = new Label { Width = 800 })
            {
                // Layout gives each node its Bounds within the label's width, using this graphics;
                // Draw then paints the laid-out tree onto the throwaway bitmap.
                var context = new ExpressionDisplayContext(label, graphics);
                TELTATRO.XmlConditionsUserInterfaceKit.NodeExtensions.Layout(root, context);
                TELTATRO.XmlConditionsUserInterfaceKit.NodeExtensions.Draw(root, context);
            }
            var tags = new List<TagReferenceNode>();
            // Visits the left operand before the right one, so the tags come out in source order.
            void Collect(Node node)
            {
                if (node is TagReferenceNode tag) tags.Add(tag);
                if (node is BinaryOperatorNode binary) { Collect(binary.Operand1); Collect(binary.Operand2); }
                if (node is UnaryOperatorNode unary) Collect(unary.Operand);
            }
            Collect(root);
            Assert.Equal(new[] { "Primary.Online", "Primary.Beta", "Primary.Print" }, tags.Select(t => t.Token.Text));
            // The boxes must run left to right without touching: the first tag, then the root's
            // box, then the second and third tags.
            Assert.True(tags[0].Bounds.Right < ((BinaryOperatorNode)root).Bounds.X && ((BinaryOperatorNode)root).Bounds.Right < tags[1].Bounds.X && tags[1].Bounds.Right < tags[2].Bounds.X);

            using (var table = new ConditionTagTable())
            {
                // Unquoted tag names are accepted on input, and GetExpression writes each one
                // quoted, keeping the sections in order, the web section included.
                table.SetExpression("include[Primary.Online or Primary.Print], exclude[Primary.Beta], web[Primary.Online]", false);
                Assert.Equal("include[\"Primary.Online\" or \"Primary.Print\"], exclude[\"Primary.Beta\"], web[\"Primary.Online\"]", table.GetExpression());
            }
        }

        [Fact]
        public void PendingOverridesBeatTheOverrideSetWhichBeatsTheProject()
        {
            // Three layers: the project's variable sets, an override set that defines CompanyName,
            // and the dialog's pending property bag.
            var project = new CatapultProject();
            project.Load(new Url(Path.Combine(Guide, "Guide.flprj")));
            var overrides = new VariableSet { SetName = "Primary" };
            overrides.Define("Primary.CompanyName", "Orchard GmbH", null, VariableType.NoDefinitionType, null);
            using (var dialog = new VariableOverrideDialog { VariableSource = new VariableOverrideSource(project, overrides), NewPropertyBag = new PropertyBag() })
            {
                dialog.NewPropertyBag[new PropertyPath("variable", "Primary", "ProductName")] = "Planner";
                dialog.NewPropertyBag[new PropertyPath("variable", "Primary", "UpdatedOn")] = null;
                // CompanyName comes from the override set and ProductName from the pending bag.
                // The null pending entry for UpdatedOn hides nothing, so the definition loaded
                // with the project shows.
                var current = dialog.CurrentVariables;
                Assert.Equal("Orchard GmbH", current.Lookup("Primary.CompanyName").Definition);
                Assert.Equal("Planner", current.Lookup("Primary.ProductName").Definition);
                Assert.Equal("MMMM d, yyyy", current.Lookup("Primary.UpdatedOn").Definition);
            }
        }

        [Fact]
        public void FormatsAreStoredEscaped()
        {
            // A typed format holding quotes, a no-break space and a backslash. Escaping puts a
            // backslash before each quote and each backslash and writes the no-break space as
            // \00a0; unescaping gives the typed text back.
            string typed = "\"{n}\"\u00a0\\ x";
            string stored = StringHelpers.TorbeTraFormatEscape(typed);
            Assert.Equal("\\\"{n}\\\"\\00a0\\\\ x", stored);
            Assert.Equal(typed, StringHelpers.TorbeTraFormatUnescape(stored));
            // The dialog takes the stored, escaped form and returns it unchanged.
            using (var dialog = new EditFormatDialog { XmlFormat = stored })
                Assert.Equal(stored, dialog.XmlFormat);
        }

        [Fact]
        public void QuestionPaneEditsTheQuestionAsUndoableOperations()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<html xmlns:TorbeTra=\"" + XmlDocumentWrapper.TorbeTraURI + "\"><body><TorbeTra:multipleChoice TorbeTra:questionID=\"q1\"><TorbeTra:question><p>Which?</p></TorbeTra:question>"
                + "<TorbeTra:answer><p>A</p></TorbeTra:answer><TorbeTra:answer><p>B</p></TorbeTra:answer></TorbeTra:multipleChoice></body></html>");
            // A multiple-choice question with two answers; the selection is put inside the second
            // answer's paragraph.
            var view = new BoxView(doc);
            var answers = doc.GetElementsByTagName("answer", XmlDocumentWrapper.TorbeTraURI);
            view.SetSelection(view.GetBox(answers[1].FirstChild));
            // The pane finds the question around the selection and reads its text and its answers.
            var pane = new QuestionPropertiesPaneViewModel { BoxView = view };
            Assert.True(pane.IsQuestionSelected && pane.IsMultipleChoiceItem);
            Assert.Equal("Which?", pane.SelectedQuestion.QuestionText);
            Assert.Equal(new[] { "A", "B" }, pane.SelectedQuestion.Answers.Select(a => a.AnswerText));

            // Marking a second answer correct unmarks the first, so only one answer is correct at
            // a time.
            pane.SelectedQuestion.Answers[0].IsCorrectAnswer = true;
            pane.SelectedQuestion.Answers[1].IsCorrectAnswer = true;
            Assert.Equal(new[] { false, true }, pane.SelectedQuestion.Answers.Select(a => a.IsCorrectAnswer));
            // answers is the document's live node list, so its Count follows both the added
            // element and the undo that removes it.
            Assert.True(pane.OnCommand(new CommandContext(LMSCommands.AddAnswer)));
            Assert.Equal(3, answers.Count);
            Assert.True(((OperationManager)view.OperationManager).Undo());
            Assert.Equal(2, answers.Count);
        }

        [Fact]
        public void ReadabilityFiguresFollowTheFleschFormulas()
        {
            var controller = new TextAnalysisController();
            // Two sentences, 6 and 3 words long: 9 words, 10 syllables because happy has two, and
            // 2 sentence marks.
            controller.AddText("The cat sat on the mat. It was happy!");
            var analysis = controller.Analysis;
            Assert.Equal(new[] { 9, 2, 10, 2 }, new[] { analysis.TotalWords, analysis.TotalSentences, analysis.TotalSyllables, analysis.TotalPunctuation });
            // With 9 words, 2 sentences and 10 syllables, the reading ease is 206.835 - 1.015*4.5
            // - 84.6*10/9 = 108.2675 and the grade level is 0.39*4.5 + 11.8*10/9 - 15.59, about
            // -0.724; both are compared to six decimal places.
            Assert.Equal(206.835 - 1.015 * 4.5 - 84.6 * 10 / 9, TextAnalysisController.ReadingEase(9, 2, 10), 6);
            Assert.Equal(0.39 * 4.5 + 11.8 * 10 / 9 - 15.59, TextAnalysisController.GradeLevel(9, 2, 10), 6);
            Assert.Equal(new[] { 6, 3 }, analysis.SentenceLengths);
            // The and the count under one lowercase key.
            Assert.Equal(2, analysis.LexemeCounts["the"]);
        }
    }
}
