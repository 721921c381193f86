/*
 * Defines the dialog's UI labels, each fetched once through StringLookup using ids 7 to 16 with
 * English fallback text. Converters in this kit use ids 1 to 6.
 */
namespace TELTATRO.CatapultCodeSnippetEditorKit {
    /// <summary>
    /// Static readonly fields are resolved once, when the class is first initialized, so later
    /// changes to the lookup are not reflected.
    /// </summary>
    public static class Strings {
        public static readonly string CodeEditor = StringLookup.Get(7, "Code Editor");
        public static readonly string LineNumbers = StringLookup.Get(8, "Line Numbers");
        public static readonly string Continuous = StringLookup.Get(9, "Continuous");
        public static readonly string Caption = StringLookup.Get(10, "Caption:");
        public static readonly string StartingNumber = StringLookup.Get(11, "Starting Number:");
        public static readonly string Position = StringLookup.Get(12, "Position:");
        public static readonly string Repeat = StringLookup.Get(13, "Repeat:");
        public static readonly string RepeatQuickHelp = StringLookup.Get(14, "If you select \"Repeat\", the caption will be displayed where page breaks are encountered in print-based output (except Word).");
        public static readonly string Language = StringLookup.Get(15, "Language:");
        public static readonly string ToggleProperties = StringLookup.Get(16, "Toggle Properties");
    }
}
