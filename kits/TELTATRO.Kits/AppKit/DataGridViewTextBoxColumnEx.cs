using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The dialogs' text column of a DataGridViewEx.
    /// </summary>
    public class DataGridViewTextBoxColumnEx : DataGridViewTextBoxColumn
    {
    }
}
