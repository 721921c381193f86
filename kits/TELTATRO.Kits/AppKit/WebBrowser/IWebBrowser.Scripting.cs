using TELTATRO.AppKit.WebBrowser.Events;

namespace TELTATRO.AppKit.WebBrowser
{
    public partial interface IWebBrowser
    {
        /// <summary>
        /// The object the page's script reaches as its host (window.external).
        /// </summary>
        object ObjectForScripting { get; set; }

        /// <summary>
        /// Raised when the page has loaded.
        /// </summary>
        event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        /// <summary>
        /// Runs the script in the page, without waiting for its result.
        /// </summary>
        void ExecuteScriptAsync(string script, params object[] args);
    }
}
