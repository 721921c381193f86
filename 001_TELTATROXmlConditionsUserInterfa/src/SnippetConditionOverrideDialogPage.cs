/*
 * Adapts the conditional expression page for snippet conditions. It turns off the responsive UI,
 * uses snippet titles for both the tab and the dialog, and on dialog init sets the table's "sync"
 * control property to "prop_conditionTagExpression".
 */
namespace TELTATRO.XmlConditionsUserInterfaceKit
{
    using System;
    using TELTATRO.AppKit;

    /// <summary/>
    public class SnippetConditionOverrideDialogPage : ConditionalExpressionDialogPage
    {
        private string TabTitle
        {
            get { return S.Get("tab.title.snippetconditions", "Snippet Conditions"); }
        }

        /// <summary/>
        public SnippetConditionOverrideDialogPage()
        {
            this.ShowResponsiveUI = false;
        }


        /// <summary/>
        public override void AssureLocalizedStrings()
        {
            base.AssureLocalizedStrings();

            this.Text = this.TabTitle;
        }


        /// <summary/>
        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);

            this.Text = S.Get("dialog.text.snippetconditions", "Snippet Conditions");

            this.SetControlProperty( this.mTable, "sync", "prop_conditionTagExpression" );
        }
    }
}
