using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class DialogPanel
    {
        protected void ClearList(Control control)
        {
            Dialog.ClearList(control);
        }

        protected string GetControlString(Control control)
        {
            return Dialog.GetControlString(control);
        }

        protected void SetControl(Control control, object value)
        {
            Dialog.SetControl(control, value);
        }
    }
}
