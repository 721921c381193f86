using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportUserInterfaceKit
{
    /// <summary>
    /// Asks before an import replaces files of its earlier run that were changed since: the
    /// checked files are replaced, the unchecked ones kept (FilesToKeep).
    /// </summary>
    public class ConfirmDeleteDialog : Dialog
    {
        private readonly CheckedListBox _files = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public ConfirmDeleteDialog(string importType)
        {
            ImportType = importType;
            Text = string.Format(StringManager.Get(typeof(ConfirmDeleteDialog), 1, "{0} Import: files changed since the last import"), importType);
            ClientSize = new System.Drawing.Size(480, 320);
            LayOutWithButtons(_files,
                StringManager.Get(typeof(ConfirmDeleteDialog), 3, "Replace"),
                StringManager.Get(typeof(ConfirmDeleteDialog), 2, "Cancel"));
        }

        public string ImportType { get; }

        public UrlTimeStampList OutUrls { get; set; }

        /// <summary>
        /// The changed files the user chose to keep.
        /// </summary>
        public UrlList FilesToKeep
        {
            get
            {
                var keep = new UrlList();
                for (int i = 0; i < _files.Items.Count; i++)
                {
                    if (!_files.GetItemChecked(i))
                        keep.Add(((UrlTimeStamp)_files.Items[i]).Url);
                }
                return keep;
            }
        }

        protected override void OnDialogInit(System.EventArgs e)
        {
            base.OnDialogInit(e);
            _files.Items.Clear();
            foreach (var file in OutUrls ?? new UrlTimeStampList())
                _files.Items.Add(file, true);
            _files.Format += (s, args) => args.Value = ((UrlTimeStamp)args.ListItem).Url.ToFileSystemPath();
        }
    }
}
