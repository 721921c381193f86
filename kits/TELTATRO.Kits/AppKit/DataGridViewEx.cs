using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The dialogs' grid: a DataGridView that paints without flicker.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        public DataGridViewEx()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Setting a row's cell (row.Cells["Value"] = cell) replaces the cell; Mono's cell
        /// collection inserts it instead, so the cell it should have replaced is taken out.
        /// </summary>
        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount && i < Rows.Count; i++)
            {
                Rows[i].Cells.CollectionChanged += (o, args) =>
                {
                    var cells = (DataGridViewCellCollection)o;
                    if (args.Action == System.ComponentModel.CollectionChangeAction.Add && cells.Count > Columns.Count)
                        cells.RemoveAt(cells.IndexOf((DataGridViewCell)args.Element) + 1);
                };
            }
        }

        // What the product's grid offers beyond DataGridView (settings kept, clipboard, find,
        // XML sync, row numbers), as the dialogs' designers set it; this build keeps the
        // settings and offers none of those features.
        public bool AutoCommitCheckBoxes { get; set; }
        public bool AutoPatchHeaderCellsWithNonBreakingSpaces { get; set; }
        public bool AutoSaveSettings { get; set; }
        public bool AutoSelectOnRightClick { get; set; }
        public System.Drawing.Color BorderColor { get; set; }
        public bool DisplayRowIndeces { get; set; }
        public bool HandleClipboardCommands { get; set; }
        public int InLoadValue { get; set; }
        public int KeySearchColumnIndex { get; set; }
        public string Language { get; set; }
        public string ListValueColumn { get; set; }
        public bool RemoveRowsOnDelete { get; set; }
        public bool RemoveSelectedRowsOnDelete { get; set; }
        public System.Drawing.StringFormat RowIndexFormat { get; set; }
        public int RowIndexFormatRightMargin { get; set; }
        public bool SaveColumnOrder { get; set; }
        public bool SaveUniqueColumnOrder { get; set; }
        public bool ShowColumnHeaderContextMenu { get; set; }
        public bool SupportsFind { get; set; }
        public bool SupportsReplace { get; set; }
        public bool SyncXml { get; set; }
        public string SyncXmlChild { get; set; }
        public bool SyncXmlFromChildValues { get; set; }
        public string SyncXmlRoot { get; set; }
        public bool UpdateSelectedCheckBoxesInBulk { get; set; }
        public bool WithinInit { get; set; }
    }

    /// <summary>
    /// Scales pixel sizes laid out at 96 dpi to the screen's dpi.
    /// </summary>
    public static class DpiScaleHelper
    {
        private static float? _scaleX, _scaleY;

        public static float ScaleX => _scaleX ??= Scale(g => g.DpiX);

        public static float ScaleY => _scaleY ??= Scale(g => g.DpiY);

        public static int GetScaledIntX(int x)
        {
            return (int)System.Math.Round(x * ScaleX);
        }

        public static int GetScaledIntY(int y)
        {
            return (int)System.Math.Round(y * ScaleY);
        }

        private static float Scale(System.Func<System.Drawing.Graphics, float> dpi)
        {
            try
            {
                using (var graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
                    return dpi(graphics) / 96f;
            }
            catch (System.Exception)
            {
                return 1f;
            }
        }
    }
}
