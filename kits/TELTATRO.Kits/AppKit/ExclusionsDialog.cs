/*
 * Shows the pattern list in a multiline text box and writes it back on close. The caller fills
 * Exclusions before the dialog runs, and OnDialogInit copies it into the box. A close with OK
 * replaces the list with the box's lines; any other result leaves Exclusions as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Edits a list of file-name patterns ("Default.htm", "*_CSH.htm") that a publish leaves out,
    /// one a line; OK keeps the non-empty lines in Exclusions.
    /// </summary>
    public class ExclusionsDialog : Dialog
    {
        private readonly TextBox _patterns = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, AcceptsReturn = true };

        public ExclusionsDialog()
        {
            Text = StringManager.Get(typeof(ExclusionsDialog), 1, "Exclusions");
            ClientSize = new System.Drawing.Size(400, 300);
            LayOutWithButtons(_patterns, SharedStrings.DialogOK, SharedStrings.DialogCancel);
        }

        public List<string> Exclusions { get; } = new List<string>();

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
            // Blank entries are dropped on the way in, so a list of "a", " ", "b" shows two lines.
            _patterns.Lines = Exclusions.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // The list is cleared first, so it is replaced rather than added to. A line "
                // *.bak " is stored as "*.bak", and a line of spaces is dropped.
                Exclusions.Clear();
                Exclusions.AddRange(_patterns.Lines.Select(l => l.Trim()).Where(l => l.Length > 0));
            }
            base.OnFormClosed(e);
        }
    }
}
