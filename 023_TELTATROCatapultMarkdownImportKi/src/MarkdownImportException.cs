using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMarkdownImportKit
{
    #region MarkdownImportException

    /// <summary>
    /// Class to throw an exception with the LogEntry argument.
    /// </summary>
	public class MarkdownImportException : LogEntryException
    {
		#region constructors...

        //------------------------------------------------------------------------
        // MarkdownImportException
        //------------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="e">
        /// Log entry to send to exception() and to use in the message box in the catch().
        /// </param>
		public MarkdownImportException(LogEntry e) : base(e) {}

        //------------------------------------------------------------------------
        // MarkdownImportException
        //------------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="msg">
        /// Exception message to be logged.
        /// </param>
        /// <param name="errorID">
        /// Exception error ID to be logged.
        /// </param>
		public MarkdownImportException(string msg, int errorID = -1) :
            base(new(Strings.Get(1, "Markdown Import"), msg, errorID)) {}

        //------------------------------------------------------------------------
        // MarkdownImportException
        //------------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="subsystem">
        /// The subsystem that raised the exception. This is stored in the public
        /// log entry so that any catch() has access to the subsystem value.
        /// </param>
        /// <param name="msg">
        /// Exception message to be logged.
        /// </param>
        /// <param name="errorID">
        /// Exception error ID to be logged.
        /// </param>
		public MarkdownImportException(string subsystem, string msg,
            int errorID = -1) :
            base(new(subsystem, msg, errorID)) {}

		#endregion
    }

    #endregion
}
