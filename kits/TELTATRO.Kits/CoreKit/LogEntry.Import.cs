namespace TELTATRO.CoreKit
{
    public partial class LogEntry
    {
        /// <summary>
        /// Leaves every field at its default, so object initializers can fill the entry.
        /// </summary>
        public LogEntry()
        {
        }

        public LogEntry(string message)
        {
            Message = message;
        }

        public LogEntry(string subsystem, string message, int errorID)
        {
            Subsystem = subsystem;
            Message = message;
            ErrorID = errorID;
        }
    }
}
