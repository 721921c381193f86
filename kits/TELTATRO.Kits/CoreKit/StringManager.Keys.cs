namespace TELTATRO.CoreKit
{
    public abstract partial class StringManager
    {
        /// <summary>
        /// A lookup keyed by the (English) text itself; with no translated tables it is the text.
        /// </summary>
        public static string Get(string s)
        {
            return s;
        }

        /// <summary>
        /// A lookup keyed by a string-table path ("/Strings/MarkdownWizard/Wizard_Title"); with no
        /// translated tables it is the given text.
        /// </summary>
        public static string Get(string path, string s)
        {
            return s;
        }
    }
}
