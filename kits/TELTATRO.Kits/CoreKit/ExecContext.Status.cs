namespace TELTATRO.CoreKit
{
    public partial class ExecContext
    {
        /// <summary>
        /// Sets what the job is doing now (Message), as a progress window shows it.
        /// </summary>
        public void SetStatus(string status)
        {
            Message = status;
        }
    }
}
