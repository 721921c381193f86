/*
 * Holds the wizard's fixed texts. Each property passes a literal to S.Get on every read, so
 * nothing is cached. The texts cover the wizard title, the file type label, help texts for the
 * styles, topics, resources, tables, equations and re-import options, and the list conversion
 * labels. The properties ending in CSHID each return a fixed key for one options page.
 */
using System;
using System.Linq;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
    public static class MarkdownWizardStrings
    {
        public static string ImportMarkdownDocuments
        {
            get { return S.Get("Import Markdown Documents..."); }
        }

        public static string MarkdownImport
        {
            get { return S.Get("Markdown Import"); }
        }

        public static string MarkdownFiles
        {
            get { return S.Get("Markdown Files"); }
        }

        /// <summary>
        /// Keys follow the pattern Import_Markdown_Options_ plus the page name; Topics, Resources
        /// and Reimport use the same form.
        /// </summary>
        public static string StylesCSHID
        {
            get { return S.Get("Import_Markdown_Options_Styles"); }
        }

        public static string StylesHelpText
        {
            get { return S.Get("Specify whether a new stylesheet should be created as a result of the import. For more information click the Help icon."); }
        }

        public static string TopicsCSHID
        {
            get { return S.Get("Import_Markdown_Options_Topics"); }
        }

        public static string TopicsHelpText
        {
            // The literal includes curly quotation marks; changing them changes the exact argument
            // passed to S.Get.
            get { return S.Get("Specify whether lists will be “simple” or include paragraph tags in each item. Also, set the length of the file names for new topics. For more information click the Help icon."); }
        }

        public static string ConvertSimpleLists
        {
            get { return S.Get("Convert all simple lists to paragraph lists"); }
        }

        public static string ConvertDefinitionLists
        {
            get { return S.Get("Convert all definition lists to paragraph definition lists"); }
        }

        public static string ResourcesCSHID
        {
            get { return S.Get("Import_Markdown_Options_Resources"); }
        }

        public static string ResourcesHelpText
        {
            // Changing any wording here changes the argument passed to S.Get, so each literal
            // should be edited as a whole.
            get { return S.Get("Specify whether you want linked local files (e.g., images) to be brought into Flare as part of the import, and where those files should be stored. For more information click the Help icon."); }
        }

        public static string TablesHelpText
        {
            get { return S.Get("Specify whether tables will be imported as they are (with no styling), or choose an existing table stylesheet in the project that will automatically be applied to the imported tables."); }
        }

        #region Quick help

        public static string EquationsQuickHelp
        {
            get { return S.Get("When importing Markdown files that contain equations, you can convert them from text to MathML (the web standard and Flare format). If you disable this option, equations from Markdown are converted to text."); }
        }

        /// <summary>
        /// Differs from ReimportHelpText only by the comma before the last sentence, so the two are
        /// separate S.Get arguments.
        /// </summary>
        public static string AutoReimportQuickHelp
        {
            get { return S.Get("Specify whether the source Markdown documents should remain linked to the Flare topics after the import, and whether to automatically re-import them. For more information, click the Help icon."); }
        }

        public static string ReimportCSHID
        {
            get { return S.Get("Import_Markdown_Options_Reimport"); }
        }

        public static string ReimportHelpText
        {
            get { return S.Get("Specify whether the source Markdown documents should remain linked to the Flare topics after the import, and whether to automatically re-import them. For more information click the Help icon."); }
        }

        #endregion //Quick help
    }
}
