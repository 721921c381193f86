/*
 * Defines the element names used as style-mapping keys: HTML tags for paragraphs, sections,
 * character runs, lists and definition lists, plus two TorbeTra-prefixed names. Each is a static
 * read-only property that returns a fixed literal. StylesImporter builds its supported tag lists
 * from these properties.
 */
using System;

namespace TELTATRO.CatapultImportWpfKit
{
    public class StyleTags
    {
        #region ParagraphAndSectionTags

        /// <summary>
        /// The regions group tags by role. StylesImporter.SupportedParagraphTags draws on both the
        /// paragraph and the section groups.
        /// </summary>
        public static string Blockquote => "blockquote";

        public static string Heading1 => "h1";

        public static string Heading2 => "h2";

        public static string Heading3 => "h3";

        public static string Heading4 => "h4";

        public static string Heading5 => "h5";

        public static string Heading6 => "h6";

        public static string Paragraph => "p";

        /// <summary>
        /// The prefix uses a colon, not a dot, so the name survives intact when
        /// GetImportStyleListItem splits a style name on '.'.
        /// </summary>
        public static string TorbeTraCodeSnippet => "TorbeTra:codeSnippet";

        public static string CodeBlock => "pre";

        #endregion

        #region SectionTags

        public static string Div => "div";

        #endregion

        #region CharacterTags

        public static string Hyperlink => "a";
        public static string Bold => "b";
        public static string Code => "code";
        public static string Embossed => "em";
        public static string Italic => "i";
        public static string Equation => "TorbeTra:equation";
        public static string Span => "span";
        public static string Strong => "strong";

        #endregion

        #region ListTags

        public static string ListItem => "li";
        public static string OrderedList => "ol";
        public static string UnorderedList => "ul";

        #endregion

        #region DefinitionListTags

        public static string DefinitionList => "dl";
        public static string DefinitionTerm => "dt";
        public static string Definition => "dd";

        #endregion
    }
}
