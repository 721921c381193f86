/*
 * Couples a wizard with the dialog that hosts it. The constructor links the two through
 * ParentWizard and hands the Finish and Cancel clicks to the wizard. When the dialog initialises,
 * it shows the page that GetFirstPage names. The Finish button's enabled state follows CanFinish,
 * refreshed on each CanFinishChanged and each page selection, and CleanUp runs after the dialog
 * has closed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The pages and steps of a wizard that a WizardDialog shows.
    /// </summary>
    public interface IWizard
    {
        WizardDialog ParentWizard { get; set; }
        IList<Dialog> Pages { get; }
        bool CanFinish { get; }
        event EventHandler CanFinishChanged;
        string GetFirstPage();
        Task RunFinishAsync(Control control);
        void RunCancel();
        void UpdateUI(Control control);
        void CleanUp();
    }

    /// <summary>
    /// A dialog that shows a wizard's pages, one at a time, with Finish and Cancel buttons.
    /// </summary>
    public class WizardDialog : Dialog
    {
        private readonly Panel _page = new Panel { Dock = DockStyle.Fill };
        private readonly Button _finish = new Button { Text = "Finish", Dock = DockStyle.Right };
        private readonly Button _cancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };

        public WizardDialog(IWizard wizard)
        {
            Wizard = wizard;
            // This is set in the constructor, before any page is shown, so the wizard has its host
            // from the start.
            wizard.ParentWizard = this;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(_finish);
            buttons.Controls.Add(_cancel);
            Controls.Add(_page);
            Controls.Add(buttons);
            // Escape acts as a click on Cancel, so it too runs RunCancel and closes the dialog
            // with Cancel.
            CancelButton = _cancel;
            // Finish has no DialogResult, so clicking it does not close the dialog by itself.
            _finish.Click += async (s, e) => await Wizard.RunFinishAsync(this);
            _cancel.Click += (s, e) => Wizard.RunCancel();
            wizard.CanFinishChanged += (s, e) => _finish.Enabled = Wizard.CanFinish;
        }

        public IWizard Wizard { get; }

        /// <summary>
        /// Shows the page of that name.
        /// </summary>
        public void SelectPage(string name)
        {
            foreach (var page in Wizard.Pages)
            {
                // Pages match by Name. A name that no page has leaves the shown page in place, and
                // when several pages share a name, the last one ends up shown.
                if (page.Name != name)
                    continue;
                // Pages are Dialog forms, so each is made a borderless child control before it can
                // be placed in the panel.
                page.TopLevel = false;
                page.FormBorderStyle = FormBorderStyle.None;
                page.Dock = DockStyle.Fill;
                _page.Controls.Clear();
                _page.Controls.Add(page);
                page.Show();
            }
            _finish.Enabled = Wizard.CanFinish;
        }

        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
            SelectPage(Wizard.GetFirstPage());
        }

        protected override void OnClosed(EventArgs e)
        {
            Wizard.CleanUp();
            base.OnClosed(e);
        }
    }
}
