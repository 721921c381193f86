/*
 * Each command opens a document in MsWordAsposeWrapper, works on it and saves it. The translation
 * round trip takes two commands: word runs prints one 'id<TAB>text' line per unit on standard
 * output and can save a skeleton holding the ##n## ids, and word replace reads such lines back and
 * finds the ids in the skeleton with WordIdPattern to write the texts in their place. Convert
 * picks the output format from the output file's extension. Language reports the document language
 * and can set a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CommonInterfacesKit.Translation;
using TELTATRO.CoreKit;
using TELTATRO.MsWordAsposeKit;
using TELTATRO.TextUtilitiesKit;

namespace Cli.Catapult
{
    /// <summary>
    /// Word documents through the Aspose.Words wrapper (006): conversion, the translation round
    /// trip (units out with a skeleton, translations back in) and the document language.
    /// </summary>
    public partial class Program
    {
        /// <summary>
        /// The id a run's text becomes in the skeleton, and the pattern that finds it again.
        /// </summary>
        private const string WordIdFormat = "##{0}##";
        /// <summary>
        /// Captures the decimal number between the ## pairs: '##12##' yields 12, the key the
        /// translations are looked up under.
        /// </summary>
        private const string WordIdPattern = @"##(\d+)##";

        private void AddWordCommands()
        {
            _commands.Add(new Command("word convert", "word convert <in.docx> <out.docx|out.htm|out.rtf|out.xml|out.pdf|out.xps|out.doc>",
                S.Get(1450, "Converts a Word document to the format its output name gives."), ConvertWordAsync));
            _commands.Add(new Command("word runs", "word runs <in.docx> [<skeleton.docx>]",
                S.Get(1451, "Lists a Word document's translation units (formatted runs as tags), one 'id<TAB>text' line each; writes the skeleton with the ids in place of the text."), ListWordRunsAsync));
            _commands.Add(new Command("word replace", "word replace <skeleton.docx> <translations> <out.docx>",
                S.Get(1452, "Writes translations ('id<TAB>text' lines, as 'word runs' lists them) into a skeleton and saves the document."), ReplaceWordRunsAsync));
            _commands.Add(new Command("word language", "word language <in.docx> [<language>]",
                S.Get(1453, "Shows a Word document's language; with a language (de, ar-SA, ...), sets it on every run and saves the document."), WordLanguageAsync));
        }

        /// <summary>
        /// Looked up by extension ignoring case, so OUT.PDF works too. .htm and .html both give
        /// filtered HTML, and an extension not listed here is a usage error.
        /// </summary>
        private static readonly Dictionary<string, MsWordFileFormat> WordFormats = new Dictionary<string, MsWordFileFormat>(StringComparer.OrdinalIgnoreCase)
        {
            { ".docx", MsWordFileFormat.Docx }, { ".doc", MsWordFileFormat.WordFloppy }, { ".xml", MsWordFileFormat.WordML2003 },
            { ".pdf", MsWordFileFormat.Pdf }, { ".xps", MsWordFileFormat.XPS }, { ".rtf", MsWordFileFormat.Rtf },
            { ".htm", MsWordFileFormat.HtmlFiltered }, { ".html", MsWordFileFormat.HtmlFiltered },
        };

        private static Url WordUrl(string file) => new Url(Path.GetFullPath(file));

        /// <summary>
        /// A save format the wrapper does not support ends the command with its message and 1;
        /// other failures from opening or saving are not caught.
        /// </summary>
        private Task<int> ConvertWordAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length != 2 || !WordFormats.TryGetValue(Path.GetExtension(args[1]), out MsWordFileFormat format))
                throw new CommandException(S.Get(1454, "Usage: catapult word convert <in.docx> <out.docx|out.htm|out.rtf|out.xml|out.pdf|out.xps|out.doc>"));
            var wrapper = new MsWordAsposeWrapper();
            wrapper.OpenCurrentDocument(WordUrl(args[0]), true);
            try
            {
                wrapper.SaveCurrentDocumentAs(WordUrl(args[1]), format);
            }
            catch (NotSupportedException e)
            {
                Console.Error.WriteLine(e.Message);
                return Task.FromResult(1);
            }
            Console.WriteLine(string.Format(S.Get(1455, "Wrote {0}"), Path.GetFullPath(args[1])));
            return Task.FromResult(0);
        }

        /// <summary>
        /// A translation unit as the wrapper hands it over.
        /// </summary>
        private class WordUnit
        {
            public ITokenizedString Text;
            public string Type;
            /// <summary>
            /// The unit's id in the skeleton, and the number word replace matches; below 0 when the
            /// unit has none.
            /// </summary>
            public int Index;
            /// <summary>
            /// Excluded units are still listed, marked after a second tab.
            /// </summary>
            public bool Excluded;
            public bool Hidden;
        }

        private Task<int> ListWordRunsAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length < 1 || args.Length > 2)
                throw new CommandException(S.Get(1456, "Usage: catapult word runs <in.docx> [<skeleton.docx>]"));
            // Without filter settings every tab and soft break becomes a tag and minor formatting is kept.
            var wrapper = new MsWordAsposeWrapper();
            wrapper.OpenCurrentDocument(WordUrl(args[0]), true);
            // Runs with the same formatting are joined before the units are taken, so such runs
            // come out as one unit.
            wrapper.JoinRunsWithSameFormatting();
            // Besides returning the units, this call is what puts the ##n## ids into the open
            // document, which is then saved below as the skeleton.
            IList<object> units = wrapper.GetFormattedRuns(WordIdFormat,
                (ts, type, index, excluded, hidden) => new WordUnit { Text = ts, Type = type, Index = index, Excluded = excluded, Hidden = hidden }, null);
            foreach (WordUnit unit in units.Cast<WordUnit>())
            {
                // Units with no number (hidden text, link texts) are shown with '-' and are not translated back.
                string id = unit.Index < 0 ? "-" : unit.Index.ToString();
                // Line breaks inside a unit become spaces, so each unit stays on one line for word
                // replace, which reads by line. The (excluded) marker follows a second tab and is
                // ignored there, because only the second field is read.
                Console.WriteLine(id + "\t" + unit.Text.TaggedString.Replace("\r", " ").Replace("\n", " ") + (unit.Excluded ? "\t" + S.Get(1457, "(excluded)") : string.Empty));
            }
            if (args.Length == 2)
            {
                wrapper.SaveCurrentDocumentAs(WordUrl(args[1]), MsWordFileFormat.Docx);
                // Written to standard error, so standard output holds only unit lines and can be
                // saved directly as a translations file.
                Console.Error.WriteLine(string.Format(S.Get(1458, "Wrote the skeleton {0}"), Path.GetFullPath(args[1])));
            }
            return Task.FromResult(0);
        }

        private Task<int> ReplaceWordRunsAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length != 3)
                throw new CommandException(S.Get(1459, "Usage: catapult word replace <skeleton.docx> <translations> <out.docx>"));
            var translations = new SortedDictionary<int, string>();
            // Lines whose first field is not an integer (the '-' units, blank lines) are skipped,
            // text after a second tab is dropped, and a repeated id keeps its last text.
            foreach (string line in File.ReadAllLines(args[1], Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length >= 2 && int.TryParse(parts[0], out int id))
                    translations[id] = parts[1];
            }
            if (translations.Count == 0)
                throw new CommandException(string.Format(S.Get(1460, "{0} holds no 'id<TAB>text' lines."), args[1]));

            // The wrapper reads unit n from replacements[n] and its tags from tokens[n + 1].
            var replacements = new List<string>();
            var tokens = new Dictionary<int, List<ITagToken>>();
            // Ids are filled densely from 0 up to the largest one, with gaps given empty text: ids
            // 0 and 2 with texts a and c give replacements a, empty, c and tag lists under keys 1,
            // 2 and 3.
            for (int i = 0; i <= translations.Keys.Max(); i++)
            {
                translations.TryGetValue(i, out string text);
                replacements.Add(text ?? string.Empty);
                tokens[i + 1] = TokenizedString.TagsOf(text);
            }
            var wrapper = new MsWordAsposeWrapper();
            wrapper.OpenCurrentDocument(WordUrl(args[0]), false);
            wrapper.ReplaceRunTexts(replacements, new Regex(WordIdPattern), tokens, 10);
            wrapper.SaveCurrentDocumentAs(WordUrl(args[2]), MsWordFileFormat.Docx);
            // The wrapper writes each soft break as the marker <Lingo:VT />, which its host turns back into a line break.
            var saved = new Aspose.Words.Document(Path.GetFullPath(args[2]));
            if (saved.Range.Replace("<Lingo:VT />", "\v", true, false) > 0)
                saved.Save(Path.GetFullPath(args[2]));
            // The count is of translation lines read, not of units in the skeleton.
            Console.WriteLine(string.Format(S.Get(1461, "Wrote {0} translation(s) to {1}"), translations.Count, Path.GetFullPath(args[2])));
            return Task.FromResult(0);
        }

        private Task<int> WordLanguageAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length < 1 || args.Length > 2)
                throw new CommandException(S.Get(1462, "Usage: catapult word language <in.docx> [<language>]"));
            var wrapper = new MsWordAsposeWrapper();
            wrapper.OpenCurrentDocument(WordUrl(args[0]), args.Length == 1);
            // The language is detected and printed before any change; a null result prints
            // (unknown).
            Console.WriteLine(string.Format(S.Get(1463, "Language: {0}"), wrapper.DetectLanguage() ?? S.Get(1464, "(unknown)")));
            if (args.Length == 2)
            {
                // The new language is set on the input document itself, the file the message below
                // names; no separate output is written.
                wrapper.SetDocumentLanguage(args[1], false);
                wrapper.CloseCurrentDocument(false);
                Console.WriteLine(string.Format(S.Get(1465, "Set the language to {0} in {1}"), args[1], Path.GetFullPath(args[0])));
            }
            return Task.FromResult(0);
        }
    }
}
