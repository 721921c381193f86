namespace TELTATRO.CoreKit
{
    public partial class ExecContext
    {
        /// <summary>
        /// Whether the job was told to stop.
        /// </summary>
        public bool CheckAborted()
        {
            return IsAborted;
        }
    }
}
