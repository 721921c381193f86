namespace TELTATRO.CloudApiKit.Domain
{
    /// <summary>
    /// Same order as AuditSeverity, though without explicit values.
    /// </summary>
    public enum NotificationSeverity
    {
        /// <summary>
        /// This is an information sent as a normal progress
        /// </summary>
        Info,

        /// <summary>
        /// This is warning. Build still proceeds without failing.
        /// </summary>
        Warning,

        /// <summary>
        /// This error happens and it fails the build
        /// </summary>
        Error,

        /// <summary>
        /// The process is exited by an error. Hosting application does not exist.
        /// </summary>
        CriticalError
    }
}
