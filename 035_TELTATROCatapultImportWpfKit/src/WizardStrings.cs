/*
 * Static read-only properties that supply the wizard's interface text. Most pass a numeric id and
 * an English string to S.Get on every read and store nothing; the style-name entries return fixed
 * literals instead. The styles settings page calls S.Get directly with ids 57 to 61, which fall in
 * a gap of this list.
 */
using System;

namespace TELTATRO.CatapultImportWpfKit
{
    public static class WizardStrings
    {
        /// <summary>
        /// Each getter calls S.Get anew on every read, so a caller always receives whatever S.Get
        /// yields at that moment.
        /// </summary>
        public static string Required { get { return S.Get(15, "Required"); } }
        public static string Optional { get { return S.Get(16, "Optional"); } }
        public static string Finish { get { return S.Get(17, "Finish"); } }
        public static string Cancel { get { return S.Get(18, "Cancel"); } }
        public static string AreYouSure { get { return S.Get(19, "Are you sure you want to cancel?"); } }
        public static string MyProjects { get { return S.Get(20, "My Projects"); } }
        public static string ImportOptions { get { return S.Get(21, "Import Options"); } }
        public static string ProjectName { get { return S.Get(22, "Project name:"); } }
        public static string ProjectFolder { get { return S.Get(23, "Project folder:"); } }
        public static string OutputType { get { return S.Get(24, "Output type:"); } }
        /// <summary>
        /// Online, Print, Other and Legacy match the member names of OutputCategoryType.
        /// </summary>
        public static string Online { get { return S.Get(25, "Online"); } }
        public static string HTML5 { get { return S.Get(26, "HTML5"); } }
        public static string Print { get { return S.Get(27, "Print"); } }
        public static string PDF { get { return S.Get(28, "PDF"); } }
        public static string Word { get { return S.Get(29, "Word"); } }
        /// <summary>
        /// PowerPoint's id 95 interrupts a run that otherwise rises by one, from 15 at Required to
        /// 42 at ImportToFolder.
        /// </summary>
        public static string PowerPoint { get { return S.Get(95, "PowerPoint"); } }        
        public static string Other { get { return S.Get(30, "Other"); } }
        public static string CleanXHTML { get { return S.Get(31, "Clean XHTML"); } }
        public static string DITA { get { return S.Get(32, "DITA"); } }
        public static string EclipseHelp { get { return S.Get(33, "Eclipse Help"); } }
        public static string EPUB { get { return S.Get(34, "EPUB"); } }
        public static string Legacy { get { return S.Get(35, "Legacy"); } }
        public static string DotNetHelp { get { return S.Get(36, "DotNet Help"); } }
        public static string FrameMaker { get { return S.Get(37, "FrameMaker"); } }
        public static string HTMLHelp { get { return S.Get(38, "HTMLHelp"); } }
        public static string WebHelp { get { return S.Get(39, "WebHelp"); } }
        public static string WebHelpPlus { get { return S.Get(40, "WebHelpPlus"); } }
        public static string ProjectFile { get { return S.Get(41, "Project file:"); } }
        public static string ImportToFolder { get { return S.Get(42, "Import to folder:"); } }
        /// <summary>
        /// The ids jump here from 42 to 62, then rise by one from Status through NoStyleSelected at
        /// 73.
        /// </summary>
        public static string Status { get { return S.Get(62, "Status"); } }
        public static string AssociateStylesheet { get { return S.Get(63, "Associate a stylesheet"); } }
        public static string StyleMapping { get { return S.Get(64, "Style Mapping"); } }
        /// <summary>
        /// Paragraph, Character, Block and Inline label StyleCategory values and go through S.Get,
        /// unlike the literal style names further down.
        /// </summary>
        public static string Paragraph { get { return S.Get(65, "Paragraph"); } }
        public static string Character { get { return S.Get(66, "Character"); } }
        public static string Block { get { return S.Get(67, "Block"); } }
        public static string Inline { get { return S.Get(68, "Inline"); } }
        public static string MapTo { get { return S.Get(69, "Map to"); } }
        public static string StartNewTopic { get { return S.Get(70, "Start new topic on"); } }
        public static string Preview { get { return S.Get(71, "Preview"); } }
        public static string FlarePreview { get { return S.Get(72, "Flare Preview"); } }
        public static string NoStyleSelected { get { return S.Get(73, "(no style selected)"); } }
        /// <summary>
        /// From here on, style names are returned as fixed literals without S.Get, so they never
        /// vary with S.Get's result.
        /// </summary>
        public static string Blockquote { get { return "Blockquote"; } }
        public static string Heading1 { get { return "Heading 1"; } }
        public static string Heading2 { get { return "Heading 2"; } }
        public static string Heading3 { get { return "Heading 3"; } }
        public static string Heading4 { get { return "Heading 4"; } }
        public static string Heading5 { get { return "Heading 5"; } }
        public static string Heading6 { get { return "Heading 6"; } }
        /// <summary>
        /// ParagraphText is the literal "Paragraph" and is separate from the Paragraph property
        /// above, which goes through S.Get id 65.
        /// </summary>
        public static string ParagraphText { get { return "Paragraph"; } }
        public static string CodeBlock { get { return "Code block"; } }
        public static string EquationBlock { get { return "Equation block"; } }
        public static string Bold { get { return "Bold"; } }
        public static string Emphasis { get { return "Emphasis"; } }
        public static string Hyperlink { get { return "Hyperlink"; } }
        public static string Italic { get { return "Italic"; } }
        public static string Code { get { return "Code"; } }
        public static string Equation { get { return "Equation"; } }
        public static string Span { get { return "Span"; } }
        public static string Strong { get { return "Strong"; } }
        /// <summary>
        /// List and DefinitionListHeader use S.Get ids 93 and 94 while the item names around them
        /// stay literal. As a result, DefinitionListHeader and DefinitionList can return different
        /// text.
        /// </summary>
        public static string List { get { return S.Get(93, "List"); } }
        public static string ListItem { get { return "List item"; } }
        public static string OrderedList { get { return "Ordered list"; } }
        public static string UnorderedList { get { return "Unordered list"; } }
        public static string DefinitionListHeader { get { return S.Get(94, "Definition List"); } }
        public static string DefinitionList { get { return "Definition list"; } }
        public static string DefinitionTerm { get { return "Definition term"; } }
        public static string Definition { get { return "Definition"; } }
        /// <summary>
        /// From ScanningAlert onwards, ids rise by one per property, from 74 to 90 at
        /// AutoReimportBeforeGenerateOutput.
        /// </summary>
        public static string ScanningAlert { get { return S.Get(74, "File scan in progress..."); } }
        public static string Styles { get { return S.Get(75, "Styles"); } }
        public static string CreateNewStylesheet { get { return S.Get(76, "Create new stylesheet"); } }
        public static string Topics { get { return S.Get(77, "Topics"); } }
        public static string ApproxFilenameLength { get { return S.Get(78, "Approximate filename length:"); } }
        public static string Characters { get { return S.Get(79, "characters"); } }
        public static string Resources { get { return S.Get(80, "Resources"); } }
        public static string ImportResources { get { return S.Get(81, "Import resources"); } }
        public static string ToProjectResources { get { return S.Get(82, "To project resources folder"); } }
        public static string ToFolder { get { return S.Get(83, "To folder:"); } }
        public static string Tables { get { return S.Get(84, "Tables"); } }
        /// <summary>
        /// The two literal parts are joined into one default string before it is passed to S.Get
        /// with id 85.
        /// </summary>
        public static string TablesQuickHelp { get { return S.Get(85, "Control the look of tables that are part of the import."
            + "For more information, click the Help icon."); } }
        public static string LeaveTableStylesAsIs { get { return S.Get(86, "Leave table styles as is"); } }
        public static string ApplySelectedTableStylesheet { get { return S.Get(87, "Apply a selected table stylesheet to all imported tables"); } }
        public static string Equations { get { return S.Get(88, "Equations"); } }
        public static string ConvertEquationsToMathML { get { return S.Get(89, "Convert equations to MathML"); } }
        public static string AutoReimportBeforeGenerateOutput { get { return S.Get(90, "Auto-reimport before generate output"); } }

        /// <summary>
        /// SampleText uses id 43, the id right after ImportToFolder's 42.
        /// </summary>
        public static string SampleText
        {
            get { return S.Get(43, "Contoso Labs"); }
        }
    }
}
