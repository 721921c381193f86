using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A dialog of named property pages (its child controls), one shown at a time.
    /// </summary>
    public class PropertiesDialog : Dialog
    {
        /// <summary>
        /// Shows the page of that name and hides the others.
        /// </summary>
        public void SelectPage(string name)
        {
            foreach (Control page in Controls)
                page.Visible = page.Name == name;
        }
    }
}
