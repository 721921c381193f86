namespace TELTATRO.CoreKit
{
    public partial class ExecContext
    {
        /// <summary>
        /// What the job is doing now, as a progress window shows it.
        /// </summary>
        public string Status { get; private set; }

        public void SetStatus(string status)
        {
            Status = status;
        }
    }
}
