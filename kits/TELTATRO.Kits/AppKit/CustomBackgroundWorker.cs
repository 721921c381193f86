using System.ComponentModel;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A background worker of a job: an error its work ends with is logged to the job's context.
    /// </summary>
    public class CustomBackgroundWorker : BackgroundWorker
    {
        public CustomBackgroundWorker(ExecContext execContext)
        {
            ExecContext = execContext;
        }

        public ExecContext ExecContext { get; }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                ExecContext.Log("error", e.Error.Message);
            base.OnRunWorkerCompleted(e);
        }
    }
}
