namespace TELTATRO.AppKit
{
    public partial class ThreadProgressDialog
    {
        /// <summary>
        /// Whether the window shows only once the job takes a while (it runs the job either way).
        /// </summary>
        public bool DelayVisibility { get; set; }
    }
}
