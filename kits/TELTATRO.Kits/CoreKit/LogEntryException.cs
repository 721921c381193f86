using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// An exception that carries its log entry (subsystem, file and product error id), so that
    /// whoever catches it can log or show it as it is.
    /// </summary>
    public class LogEntryException : Exception
    {
        public LogEntry LogEntry { get; }

        public LogEntryException(LogEntry entry) : base(entry?.Message)
        {
            LogEntry = entry;
        }

        public int ErrorID => LogEntry?.ErrorID ?? 0;

        public override string ToString()
        {
            return LogEntry?.ToString() ?? base.ToString();
        }
    }
}
