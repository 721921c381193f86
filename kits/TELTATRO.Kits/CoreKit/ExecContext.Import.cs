using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The standard log, the status text and the last failure, as the importers use them.
    /// </summary>
    public partial class ExecContext
    {
        /// <summary>
        /// The status text shown with the progress (null for none).
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The second-level progress counter.
        /// </summary>
        public int Progress2Value
        {
            get { return Progress2; }
            set { Progress2 = value; }
        }

        /// <summary>
        /// The failure that a Try... call of the job stored instead of throwing.
        /// </summary>
        public Exception LastException { get; set; }

        public void LogStandard(string message)
        {
            LogOutput(message);
        }

        public void LogStandard(string format, params object[] args)
        {
            LogOutput(string.Format(format, args));
        }

        public void LogException(string message)
        {
            LogException(new LogEntry { Message = message });
        }
    }
}
