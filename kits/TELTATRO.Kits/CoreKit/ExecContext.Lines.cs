namespace TELTATRO.CoreKit
{
    public partial class ExecContext
    {
        /// <summary>
        /// A line of the job's output.
        /// </summary>
        public void LogLine(string message)
        {
            LogOutput(message);
        }
    }
}
