using System;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public partial class ThreadProgressDialog
    {
        /// <summary>
        /// The context the job logs to.
        /// </summary>
        public ExecContext ExecContext { get; set; }

        /// <summary>
        /// Set by the job when it did not succeed.
        /// </summary>
        public bool Failed { get; set; }

        /// <summary>
        /// Shows how far the job is (value of total).
        /// </summary>
        public void SetProgress(int value, int total)
        {
            Action show = () =>
            {
                _progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
                _progress.Maximum = Math.Max(total, 1);
                _progress.Value = Math.Max(0, Math.Min(value, _progress.Maximum));
            };
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(show);
            else
                show();
        }
    }
}
