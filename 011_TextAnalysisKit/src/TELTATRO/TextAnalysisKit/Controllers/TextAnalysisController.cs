/*
 * Splits each file's text into sentences and words with three regexes, adds the counts into the
 * shared Analysis model, then scores the totals. OnCommand is the entry point: during a UI update
 * it only enables the command when files are listed, otherwise it calls Analyze. Analyze clears
 * Analysis, adds the files back one by one and feeds each file's text through AddText. The Flesch
 * scores are computed once over all files, and per sentence inside AddText.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.TextAnalysisKit.Support;
using TextAnalysisKit;

namespace TELTATRO.TextAnalysisKit.Controllers
{
    /// <summary>
    /// Runs the text analysis (RunAnalysisCommand) on the files to analyze: counts the words,
    /// sentences, syllables and punctuation marks of their text and the uses of each word, and
    /// scores them with the Flesch reading ease and the Flesch-Kincaid grade level. The Run*
    /// flags pick which parts are reported.
    /// </summary>
    public class TextAnalysisController : ViewModelBase, IResponder, IResponderController
    {
        /// <summary>
        /// A word is a run of letters or digits with optional apostrophe parts, so "don't" and
        /// "it’s" stay one word while "well-known" gives two.
        /// </summary>
        private static readonly Regex Word = new Regex(@"[\p{L}\p{N}]+(?:['’][\p{L}]+)*");
        /// <summary>
        /// Breaks at whitespace after '.', '!' or '?' (the lookbehind keeps the mark in the
        /// sentence) or at a blank line.
        /// </summary>
        private static readonly Regex SentenceEnd = new Regex(@"(?<=[.!?])\s+|\n\s*\n");
        /// <summary>
        /// Vowel groups approximate syllables; y counts as a vowel.
        /// </summary>
        private static readonly Regex VowelGroup = new Regex(@"[aeiouy]+", RegexOptions.IgnoreCase);

        public TextAnalysisController()
        {
            Analysis = new TextAnalysis { ParentModel = this, AnalyzeFiles = new UrlList() };
        }

        public TextAnalysis Analysis { get; }

        public bool RunLexemeAnalysis { get; set; } = true;
        public bool RunPunctuationAnalysis { get; set; } = true;
        public bool RunSentenceLengthAnalysis { get; set; } = true;
        public bool RunReadingAnalysis { get; set; } = true;

        public IResponder GetFirstResponder()
        {
            return this;
        }

        public IResponder GetNextResponder()
        {
            return null;
        }

        public void UpdateUI()
        {
        }

        public bool OnCommand(CommandContext cc)
        {
            if (!(cc.Command is RunAnalysisCommand))
                return false;
            if (cc.InUpdate)
                cc.Enabled = Analysis.AnalyzeFiles.Count > 0;
            else
                Analyze();
            return true;
        }

        /// <summary>
        /// Analyzes the text of the files as one text.
        /// </summary>
        public void Analyze()
        {
            // The files are copied before Clear so they survive it and can be added back as each
            // one is read.
            var files = Analysis.AnalyzeFiles.ToList();
            Analysis.Clear();
            foreach (var file in files)
            {
                Analysis.AnalyzeFiles.Add(file);
                AddText(TextOf(file));
            }
            // ReadingEase and GradeLevel divide by words and sentences, so with either total zero
            // the scores are not set here.
            if (Analysis.TotalWords > 0 && Analysis.TotalSentences > 0)
            {
                Analysis.ReadingEase = Math.Round(ReadingEase(Analysis.TotalWords, Analysis.TotalSentences, Analysis.TotalSyllables), 1);
                Analysis.ReadingLevel = Math.Round(GradeLevel(Analysis.TotalWords, Analysis.TotalSentences, Analysis.TotalSyllables), 1);
            }
            Analysis.UpdateReports();
        }

        /// <summary>
        /// Adds a text's sentences to the totals.
        /// </summary>
        public void AddText(string text)
        {
            // "Hi there. Bye!" splits into "Hi there." and "Bye!"; null text counts as empty.
            foreach (string sentence in SentenceEnd.Split(text ?? string.Empty))
            {
                var words = Word.Matches(sentence).Cast<Match>().Select(m => m.Value).ToList();
                // Pieces with no word, such as stray punctuation, count as no sentence and add
                // nothing, not even their punctuation.
                if (words.Count == 0)
                    continue;
                int syllables = words.Sum(CountSyllables);
                // Apostrophes inside words are punctuation too and are counted.
                int punctuation = sentence.Count(char.IsPunctuation);
                Analysis.TotalSentences++;
                Analysis.TotalWords += words.Count;
                Analysis.TotalSyllables += syllables;
                Analysis.TotalPunctuation += punctuation;
                Analysis.SentenceLengths.Add(words.Count);
                Analysis.SentencePunctuation.Add(punctuation);
                // Scored as a one-sentence text, so each sentence's ease uses only its own word
                // and syllable counts.
                Analysis.ReadingScorePerSentence.Add(ReadingEase(words.Count, 1, syllables));
                foreach (string word in words.Select(w => w.ToLowerInvariant()))
                    Analysis.LexemeCounts[word] = Analysis.LexemeCounts.TryGetValue(word, out int count) ? count + 1 : 1;
            }
        }

        public static double ReadingEase(int words, int sentences, int syllables)
        {
            // The double factor comes first, so no integer division occurs; 100 words, 5
            // sentences, 150 syllables give 206.835 - 20.3 - 126.9 = 59.635.
            return 206.835 - 1.015 * words / sentences - 84.6 * syllables / words;
        }

        public static double GradeLevel(int words, int sentences, int syllables)
        {
            // With 100 words, 5 sentences and 150 syllables: 7.8 + 17.7 - 15.59 = 9.91.
            return 0.39 * words / sentences + 11.8 * syllables / words - 15.59;
        }

        /// <summary>
        /// The vowel groups of an English word, less a silent final e; at least one.
        /// </summary>
        public static int CountSyllables(string word)
        {
            string w = word.ToLowerInvariant();
            int count = VowelGroup.Matches(w).Count;
            // "surprise" has 3 vowel groups, less the final e gives 2; "table" keeps 2 because of
            // -le; "the" keeps 1 since the count must exceed 1.
            if (w.Length > 2 && w.EndsWith("e") && !w.EndsWith("le") && count > 1)
                count--;
            // A word with no vowel group, such as "hmm", still counts as one syllable.
            return Math.Max(count, 1);
        }

        /// <summary>
        /// The text of a topic (the body of an XHTML file, paragraphs apart), or of a plain file.
        /// </summary>
        private static string TextOf(IUrl file)
        {
            string content = FileSystem.Shared.ReadStringFromDisk(file);
            // No external resources are resolved while loading, and whitespace is kept so that
            // InnerText keeps the spacing between words.
            var doc = new XmlDocument { XmlResolver = null, PreserveWhitespace = true };
            try
            {
                doc.LoadXml(content);
            }
            catch (XmlException)
            {
                // Content that is not well-formed XML is analyzed as plain text, unchanged.
                return content;
            }
            // Without a body element the whole document element is read.
            var root = doc.GetElementsByTagName("body").Cast<XmlNode>().FirstOrDefault() ?? doc.DocumentElement;
            // A blank line appended inside each block element makes SentenceEnd split there even
            // without final punctuation; starts-with 'h' also takes head, header, hr and html. The
            // ToList keeps the set fixed while nodes are added.
            foreach (XmlElement block in root.SelectNodes("descendant-or-self::*[local-name()='p' or starts-with(local-name(),'h') or local-name()='li' or local-name()='td' or local-name()='th' or local-name()='div' or local-name()='br' or local-name()='dt' or local-name()='dd' or local-name()='caption']").Cast<XmlElement>().ToList())
                block.AppendChild(doc.CreateTextNode("\n\n"));
            // Script and style elements are removed so that their code is not counted as words.
            foreach (XmlNode script in root.SelectNodes("descendant::*[local-name()='script' or local-name()='style']").Cast<XmlNode>().ToList())
                script.ParentNode.RemoveChild(script);
            return root.InnerText;
        }
    }
}
