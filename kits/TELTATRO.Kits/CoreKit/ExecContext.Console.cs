namespace TELTATRO.CoreKit
{
    public partial class ExecContext
    {
        /// <summary>
        /// A context for a part of a job: its output and errors are written where the parent's
        /// are.
        /// </summary>
        public ExecContext(ExecContext parent) : this(parent.Output, parent.Errors)
        {
            IConsole = parent.IConsole;
        }

        /// <summary>
        /// The console the context's output is shown in (a control in the desktop program); null
        /// in a program without windows.
        /// </summary>
        public object IConsole { get; set; }
    }
}
