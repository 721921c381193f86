using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A part of a dialog's content with its own initialisation and validation; the dialog it is
    /// placed in calls OnDialogInit on load and OnValidateInput when its input is accepted.
    /// </summary>
    public partial class DialogPanel : UserControl
    {
        private Dialog _dialog;

        /// <summary>
        /// The dialog the panel is placed in.
        /// </summary>
        public Dialog Dialog => _dialog ?? FindForm() as Dialog;

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        internal void InitPanel(Dialog dialog, EventArgs e)
        {
            _dialog = dialog;
            OnDialogInit(e);
            HookControls();
        }

        internal void ValidatePanel(CancelEventArgs e)
        {
            OnValidateInput(e);
        }

        protected virtual void OnDialogInit(EventArgs e)
        {
        }

        protected virtual void OnValidateInput(CancelEventArgs e)
        {
        }

        /// <summary>
        /// False, after telling the user and focusing the control, when the control holds no text.
        /// </summary>
        protected bool ValidateNonEmpty(Control control, string name)
        {
            if (!string.IsNullOrWhiteSpace(control.Text))
                return true;
            Dialog?.UA.ReportException(string.Format(SharedStrings.MustNotBeEmpty, name));
            control.Focus();
            return false;
        }

        protected void SetDefaultValue(Control control, object value)
        {
            Dialog.SetDefaultValue(control, value);
        }

        protected QuickHelpFlatButton CreateQuickHelpButton(Control control, AnchorStyles side, string helpText = null)
        {
            return Dialog.CreateQuickHelpButton(control, side, helpText);
        }

        protected void RunOperation(Control control)
        {
            Dialog.RunOperation(control);
        }
    }
}
