using System;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        /// <summary>
        /// Records the value as the control's property in an undoable operation, unless the
        /// property has it already; tells whether it did.
        /// </summary>
        public bool RunOperation(Control c, object val)
        {
            var path = GetSyncName(c);
            if (Equals(PropertiesDialog.PropertyBag[path], val))
                return false;
            RunOperation(path, val, c);
            return true;
        }

        /// <summary>
        /// Brings the root dialog (the wizard a page is in) up to date, on its own thread.
        /// </summary>
        protected void OnMainUpdateUI(Control c)
        {
            if (RootDialog.InvokeRequired)
                RootDialog.BeginInvoke((Action)RootDialog.UpdateUI);
            else
                RootDialog.UpdateUI();
        }
    }
}
