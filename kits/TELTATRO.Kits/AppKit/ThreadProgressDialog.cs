using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Shows progress while its BackgroundJob runs on another thread, and closes with OK when the
    /// job is done (Abort when it threw; the exception is kept in Error).
    /// </summary>
    public partial class ThreadProgressDialog : Dialog
    {
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee };

        public ThreadProgressDialog()
        {
            Text = CoreKit.StringManager.Get(typeof(ThreadProgressDialog), 1, "Please wait...");
            ClientSize = new System.Drawing.Size(320, 40);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            Controls.Add(_progress);
        }

        public event EventHandler BackgroundJob;

        public Exception Error { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Task.Run(() =>
            {
                try
                {
                    BackgroundJob?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception error)
                {
                    Error = error;
                }
            }).ContinueWith(t => BeginInvoke(new Action(() =>
            {
                DialogResult = Error == null ? DialogResult.OK : DialogResult.Abort;
                Close();
            })));
        }
    }
}
