/*
 * Defines the Analyze command; its menu title comes from LocalizedStrings id 1 with "Analyze" as
 * the default text.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.TextAnalysisKit.Support;
using TELTATRO.XmlKit;
using TELTATRO.CssKit;
using TELTATRO.HtmlKit;

namespace TextAnalysisKit
{
    public class RunAnalysisCommand : Command
    {
        #region MenuItem Content

        public override string MenuTitle
        {
            get { return LocalizedStrings.Get(1, "Analyze"); }
        }
        #endregion
    }
}
