using System.Windows.Forms;
using System.Windows.Forms.Integration;
using TELTATRO.AppKit;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// A Windows Forms dialog (a wizard page) that shows a WPF element.
    /// </summary>
    public class ElementHostDialog : Dialog
    {
        public ElementHostDialog(System.Windows.UIElement element)
        {
            Element = element;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = element });
        }

        public System.Windows.UIElement Element { get; }
    }
}
