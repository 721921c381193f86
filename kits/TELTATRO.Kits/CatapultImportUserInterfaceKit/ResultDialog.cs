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
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = StringManager.Get(typeof(ResultDialog), 2, "Cancel"), DialogResult = DialogResult.Cancel };
            var accept = new Button { Text = StringManager.Get(typeof(ResultDialog), 3, "Accept"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(accept);
            Controls.Add(_files);
            Controls.Add(buttons);
            AcceptButton = accept;
            CancelButton = cancel;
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
