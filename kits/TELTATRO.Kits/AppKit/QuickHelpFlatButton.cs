/*
 * A compact "?" or "!" button. Its HelpText appears as a tooltip on hover and, on click, in a
 * prompt through the user assistant of the Dialog that holds the button. HelpSystemCSHID is only
 * stored here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public enum QuickHelpIcon
    {
        Help,
        Warning
    }

    /// <summary>
    /// A small flat button beside a control that shows a help text, and names the help topic
    /// that explains more.
    /// </summary>
    public class QuickHelpFlatButton : Button
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private string _helpText;

        public QuickHelpFlatButton(QuickHelpIcon icon)
        {
            Icon = icon;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            Size = new Size(18, 18);
            Text = icon == QuickHelpIcon.Warning ? "!" : "?";
            TabStop = false;
            Click += (o, e) =>
            {
                // A click does nothing when the text is empty or the button is not on a Dialog.
                // The button's own "?" or "!" becomes the prompt's title.
                if (!string.IsNullOrEmpty(HelpText))
                    (FindForm() as Dialog)?.UA.Prompt(HelpText, Text);
            };
        }

        public QuickHelpIcon Icon { get; }

        public string HelpText
        {
            get { return _helpText; }
            set
            {
                _helpText = value;
                _toolTip.SetToolTip(this, value);
            }
        }

        public string HelpSystemCSHID { get; set; }

        protected override void Dispose(bool disposing)
        {
            // The tooltip belongs to this button, so it is disposed with it.
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
