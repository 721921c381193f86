namespace TELTATRO.CoreKit
{
    public partial class LogEntry
    {
        /// <summary>
        /// The line of File the entry points at, and the entry's full text beside its short
        /// Message.
        /// </summary>
        public int LineIndex { get; set; }

        public string LongMessage { get; set; }
    }
}
