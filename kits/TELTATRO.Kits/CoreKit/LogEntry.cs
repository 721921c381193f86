namespace TELTATRO.CoreKit
{
    /// <summary>
    /// One warning or error of a run: what it is about (target, file), where it comes from
    /// (subsystem) and its product error number.
    /// </summary>
    public partial class LogEntry
    {
        public string Target { get; set; }
        public string Message { get; set; }
        public int ErrorID { get; set; }
        public string Subsystem { get; set; }
        public string File { get; set; }

        public override string ToString()
        {
            string where = string.IsNullOrEmpty(File) ? string.Empty : " (" + File + ")";
            return ErrorID != 0 ? string.Format("{0}: {1}{2}", ErrorID, Message, where) : Message + where;
        }
    }
}
