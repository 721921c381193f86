namespace TELTATRO.CoreKit
{
    public partial class LogEntry
    {
        /// <summary>
        /// Where in a parsed text (an expression) the entry points: first character and length.
        /// </summary>
        public int CharIndex { get; set; }

        public int CharLength { get; set; }
    }
}
