/*
 * Shows a single-selection Windows Forms open dialog limited to .css files and reports whether the
 * user confirmed, returning the chosen path through the out parameter.
 */
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultImportWpfKit
{
    public static class FileDialogHelper
    {
        public static bool SelectStyleSheet(out string path)
        {
            using (var FileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                var CascadingStyleSheets = S.Get(1, "Cascading Stylesheets");
                FileDialog.Filter = $"{CascadingStyleSheets} (*.css)|*.css";
                FileDialog.Multiselect = false;

                var approved = FileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                // Any result other than OK, including Cancel, yields a null path together with
                // false.
                path = approved ? FileDialog.FileName : null;
                return approved;
            }
        }
    }
}
