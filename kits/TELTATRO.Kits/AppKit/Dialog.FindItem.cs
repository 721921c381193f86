using System;
using System.Linq;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        /// <summary>
        /// The list item of the control (a combo or list box) whose value is the given one; null
        /// when there is none.
        /// </summary>
        public DialogItem FindItem(Control control, string value)
        {
            return Items(control)?.Cast<object>().OfType<DialogItem>().FirstOrDefault(item => Convert.ToString(item.Value) == value);
        }
    }
}
