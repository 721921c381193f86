using System.Linq;
using System.Windows.Forms;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportUserInterfaceKit
{
    /// <summary>
    /// Shows the files an import produced (relative to the project root) before they are copied
    /// into the project: OK goes on, Cancel drops them.
    /// </summary>
    public class ResultDialog : Dialog
    {
        private readonly ListBox _files = new ListBox { Dock = DockStyle.Fill };

        public ResultDialog()
        {
            Text = StringManager.Get(typeof(ResultDialog), 1, "Import Results");
            ClientSize = new System.Drawing.Size(480, 320);
            LayOutWithButtons(_files,
                StringManager.Get(typeof(ResultDialog), 3, "Accept"),
                StringManager.Get(typeof(ResultDialog), 2, "Cancel"));
        }

        public UrlTimeStampList OutUrls { get; set; }

        public IUrl ProjectRoot { get; set; }

        public IImporterController ImporterController { get; set; }

        /// <summary>
        /// Whether the sources were HTML converted to topics (the list then says so).
        /// </summary>
        public bool IsHtmlConversion { get; set; } = true;

        protected override void OnDialogInit(System.EventArgs e)
        {
            base.OnDialogInit(e);
            _files.Items.Clear();
            foreach (var file in OutUrls ?? new UrlTimeStampList())
                _files.Items.Add(ProjectRoot != null ? file.Url.ToRelative(ProjectRoot).ToUrl().OriginalString : file.Url.ToFileSystemPath());
        }
    }
}
