using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        /// <summary>
        /// The value of the "(none)" item AddNoneList adds.
        /// </summary>
        public const string NoneValue = "(none)";

        /// <summary>
        /// Adds the item that stands for the default: an empty value shown as the text.
        /// </summary>
        public void AddDefaultList(Control control, string text)
        {
            AddList(control, string.Empty, text);
        }

        /// <summary>
        /// Adds the item that stands for no value: "(none)".
        /// </summary>
        public void AddNoneList(Control control)
        {
            AddList(control, NoneValue, NoneValue);
        }
    }
}
