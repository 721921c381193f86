namespace TELTATRO.CoreKit
{
    public partial class ExecContext
    {
        /// <summary>
        /// Whether the job's progress is shown on the application's taskbar button; a console
        /// shows none.
        /// </summary>
        public bool EnableTaskbarProgress { get; set; }

        /// <summary>
        /// Logs a message of the kind named: "error", "warning", else an output line.
        /// </summary>
        public void Log(string kind, string message)
        {
            Log(kind, new LogEntry { Message = message });
        }

        public void Log(string kind, LogEntry entry)
        {
            switch (kind)
            {
                case "error":
                    LogException(entry);
                    break;
                case "warning":
                    LogWarning(entry);
                    break;
                default:
                    LogOutput(entry.Message);
                    break;
            }
        }
    }
}
