/*
 * Holds one text analysis as a bindable view model: raw totals, per-sentence lists and word counts
 * filled elsewhere, plus report strings, 0–1 gauge fractions and colors derived from them. The
 * ReadingEase, ReadingLevel and Has* setters raise change notifications themselves. The totals,
 * lists and significance flags do not, so UpdateReports must run after they are filled for the
 * report strings and IsSignificant to refresh. Clear resets every value and then calls
 * UpdateReports.
 */
using System;
using System.Collections.Generic;
using TELTATRO.CoreKit;
using System.Drawing;
using TELTATRO.TextAnalysisKit.Controllers;
using TextAnalysisKit;

namespace TELTATRO.TextAnalysisKit.Support
{
    public class TextAnalysis : ViewModelBase
    {
        #region Members
        /// <summary>
        /// Created on first read through LexemeCounts; its key count is the unique-word figure
        /// shown by UniqueWordsAnalysis.
        /// </summary>
        private Dictionary<string, int> _lexemeCounts;
        private double _readingEase;
        private double _readingLevel;
        private List<double> _readingScorePerSentence;
        private List<int> _sentenceLengths;
        private List<int> _sentencePunctuation;
        private bool hasReadingAnalysis;
        private bool _hasPunctuationAnalysis;
        private bool _hasLengthAnalysis;
        private bool _hasLexemeAnalysis;
        private bool _hasComparison;
        #endregion
        #region Getter Setters
        /// <summary>
        /// May stay null; Clear uses a null-conditional call on it.
        /// </summary>
        public UrlList AnalyzeFiles { get; set; }
        public string PunctuationAnalysis
        {
            // Math.Max(TotalSentences, 1) avoids dividing by zero: 25 marks over 10 sentences
            // gives 2.5, and 25 marks with 0 sentences gives 25. An asterisk marks a significant
            // comparison.
            get       { return LocalizedStrings.Get(2, "Average number of punctuation marks per sentence: ") + Math.Round(((double)(TotalPunctuation) / (double)Math.Max(TotalSentences, 1)), 1) + (PunctuationCompareStatisticallySignificant ? "*" : String.Empty);  }
        }
        public string LengthAnalysis
        {
            // Same guard as PunctuationAnalysis: 137 words over 10 sentences rounds to 13.7.
            get { return LocalizedStrings.Get(3, "Average sentence length in words: ") + Math.Round(((double)(TotalWords) / (double)Math.Max(TotalSentences, 1)), 1) + (LengthCompareStatisticallySignificant ? "*" : String.Empty); }
        }
        public string UniqueWordsAnalysis
        {
            get { return LocalizedStrings.Get(4, "Total # of unique words: ") + LexemeCounts.Count; }
        }
        public string ReadingEaseAnalysis
        {
            // ReadingEase is appended unrounded; ReadingLevelAnalysis shares the same reading
            // significance flag for its asterisk.
            get { return LocalizedStrings.Get(5, "Reading ease score: ") + ReadingEase + (ReadingCompareStatisticallySignificant ? "*" : String.Empty); }
        }
        public string ReadingLevelAnalysis
        {
            get { return LocalizedStrings.Get(6, "Grade level score: ") + ReadingLevel + (ReadingCompareStatisticallySignificant ? "*" : String.Empty); }
        }
        public double ReadingEase
        {
            get { return _readingEase; }
            // The percent, empty-percent and color properties are computed from this field, so
            // each gets its own notification here.
            set { _readingEase = value; OnPropertyChanged("ReadingEase"); OnPropertyChanged("ReadingEasePercent"); OnPropertyChanged("ReadingEaseEmptyPercent"); OnPropertyChanged("ReadingEaseColor"); }
        }
        public double ReadingEasePercent
        {
            // Clamps to 0–120 before scaling: 90 gives 0.75, -10 gives 0, and 130 gives 1.
            get { return Math.Max(0, Math.Min((_readingEase), 120)) / 120.00; }
        }
        public double ReadingEaseEmptyPercent
        {
            // The unfilled remainder of the gauge, so the two fractions always sum to 1.
            get { return 1 - ReadingEasePercent; }
        }
        public double ReadingLevel
        {
            get { return _readingLevel; }
            set { _readingLevel = value;   OnPropertyChanged("ReadingLevel"); OnPropertyChanged("ReadingLevelPercent"); OnPropertyChanged("ReadingLevelEmptyPercent"); OnPropertyChanged("ReadingLevelColor"); }
        }
        public double ReadingLevelEmptyPercent
        {
            get { return 1 - ReadingLevelPercent; }
        }
        public double ReadingLevelPercent
        {
            // Clamps to 0–18 before scaling: grade 9 gives 0.5, and 20 gives 1.
            get { return Math.Max(0, Math.Min(18, _readingLevel)) / 18.0; }
        }
        public Dictionary<string, int> LexemeCounts
        {
            get
            {
                if (_lexemeCounts == null)
                    _lexemeCounts = new Dictionary<string, int>();

                return _lexemeCounts;
            }
        }
        public int TotalWords { get; set; }
        public int TotalSentences { get; set; }
        public int TotalSyllables { get; set; }
        public int TotalPunctuation { get; set; }
        public List<double> ReadingScorePerSentence
        {
            get
            {
                if (_readingScorePerSentence == null)
                    _readingScorePerSentence = new List<double>();

                return _readingScorePerSentence;
            }
        }
        /// <summary>
        /// These flags raise no notification; callers rely on UpdateReports to refresh the strings
        /// and IsSignificant that read them.
        /// </summary>
        public bool ReadingCompareStatisticallySignificant { get; set; }
        public bool LengthCompareStatisticallySignificant { get; set; }
        public bool PunctuationCompareStatisticallySignificant { get; set; }
        public List<int> SentenceLengths
        {
            get
            {
                if (_sentenceLengths == null)
                    _sentenceLengths = new List<int>();

                return _sentenceLengths;
            }
        }
        public List<int> SentencePunctuation
        {
            get
            {
                if (_sentencePunctuation == null)
                    _sentencePunctuation = new List<int>();

                return _sentencePunctuation;
            }
        }
        public bool HasReadingAnalysis { get { return hasReadingAnalysis; } set { hasReadingAnalysis = value; OnPropertyChanged("HasReadingAnalysis"); } }
        public bool HasPunctuationAnalysis { get { return _hasPunctuationAnalysis; }set { _hasPunctuationAnalysis = value; OnPropertyChanged("HasPunctuationAnalysis"); } }
        public bool HasLengthAnalysis { get { return _hasLengthAnalysis; } set { _hasLengthAnalysis = value; OnPropertyChanged("HasLengthAnalysis"); } }
        public bool HasLexemeAnalysis { get { return _hasLexemeAnalysis; } set { _hasLexemeAnalysis = value; OnPropertyChanged("HasLexemeAnalysis"); } }
        public bool HasComparison { get { return _hasComparison; }  set { _hasComparison = value; OnPropertyChanged("HasComparison"); } }
        /// <summary>
        /// False whenever HasComparison is false, even if a stale flag is still set; otherwise any
        /// one of the three flags is enough.
        /// </summary>
        public bool IsSignificant { get { return HasComparison && (LengthCompareStatisticallySignificant || PunctuationCompareStatisticallySignificant ||ReadingCompareStatisticallySignificant); } }
        public Color EmptyColor { get { return Color.DarkGray; } }
        public Color ReadingEaseColor
        {
            get
            {
                // Bands: below 50 is red, 50 up to but not including 80 is yellow, and 80 or more
                // is green.
                if (ReadingEase < 50)
                    return Color.Red;
                else if (ReadingEase >= 50 && ReadingEase < 80)
                    return Color.Yellow;
                else
                    return Color.Green;
            }
        }
        public Color ReadingLevelColor
        {
            get
            {
                // Bands: above 12 is red, 9 through 12 is yellow, and below 9 is green, so 12
                // gives yellow and 12.5 gives red.
                if (ReadingLevel > 12)
                    return System.Drawing.Color.Red;
                else if (ReadingLevel >= 9 && ReadingLevel <= 12)
                    return Color.Yellow;
                else
                    return Color.Green;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Notifies every computed report property, then copies the controller's Run* options into
        /// the Has* flags. When ParentModel is not a TextAnalysisController, the flags keep their
        /// previous values.
        /// </summary>
        public void UpdateReports()
        {
            OnPropertyChanged("PunctuationAnalysis");
            OnPropertyChanged("LengthAnalysis");
            OnPropertyChanged("UniqueWordsAnalysis");
            OnPropertyChanged("ReadingEaseAnalysis");
            OnPropertyChanged("ReadingLevelAnalysis");
            OnPropertyChanged("IsSignificant");

            if (ParentModel is TextAnalysisController)
            {
                this.HasLexemeAnalysis = (ParentModel as TextAnalysisController).RunLexemeAnalysis;
                this.HasPunctuationAnalysis = (ParentModel as TextAnalysisController).RunPunctuationAnalysis;
                this.HasLengthAnalysis = (ParentModel as TextAnalysisController).RunSentenceLengthAnalysis;
                this.HasReadingAnalysis = (ParentModel as TextAnalysisController).RunReadingAnalysis;
            }
        }
        /// <summary>
        /// Resets ReadingEase and ReadingLevel through their setters so the gauges and colors
        /// notify too. The lists and dictionary are emptied in place rather than replaced, so code
        /// holding references to them sees them empty.
        /// </summary>
        public void Clear()
        {
            TotalPunctuation = 0;
            TotalSentences = 0;
            TotalSyllables = 0;
            TotalWords = 0;
            ReadingEase = 0;
            ReadingLevel = 0;
            ReadingCompareStatisticallySignificant = false;
            LengthCompareStatisticallySignificant = false;
            PunctuationCompareStatisticallySignificant = false;
            HasComparison = false;
            ReadingScorePerSentence.Clear();
            SentenceLengths.Clear();
            LexemeCounts.Clear();
            SentencePunctuation.Clear();
            AnalyzeFiles?.Clear();
            // Runs last so the report strings reflect the zeroed totals.
            UpdateReports();
        }
        #endregion
    }
}
