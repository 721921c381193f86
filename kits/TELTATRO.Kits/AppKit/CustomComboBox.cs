using System.ComponentModel;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// An editable list whose first items can stand for the default value and for "(none)"
    /// (Dialog.AddDefaultList and AddNoneList add them); typed text is kept as it is.
    /// </summary>
    public class CustomComboBox : ComboBox, ISupportInitialize
    {
        /// <summary>
        /// Whether typed text that matches no item is kept as the value.
        /// </summary>
        public bool EnableAsIsItem { get; set; }

        /// <summary>
        /// Whether the list offers an item for the default value.
        /// </summary>
        public bool EnableDefaultItem { get; set; }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }
}
