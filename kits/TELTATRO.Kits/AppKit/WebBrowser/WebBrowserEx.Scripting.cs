/*
 * Adapts the Windows Forms document-completed event and script calls to IWebBrowser; the interface
 * event is implemented explicitly and raised from OnDocumentCompleted.
 */
using System.Linq;
using TELTATRO.AppKit.WebBrowser.Events;

namespace TELTATRO.AppKit.WebBrowser
{
    public partial class WebBrowserEx
    {
        private WebBrowserDocumentCompletedEventHandler _documentCompleted;

        event WebBrowserDocumentCompletedEventHandler IWebBrowser.DocumentCompleted
        {
            add { _documentCompleted += value; }
            remove { _documentCompleted -= value; }
        }

        /// <summary>
        /// The base call comes first, so Windows Forms DocumentCompleted handlers run before
        /// IWebBrowser handlers.
        /// </summary>
        protected override void OnDocumentCompleted(System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            base.OnDocumentCompleted(e);
            _documentCompleted?.Invoke(this, new WebBrowserDocumentCompletedEventArgs());
        }

        /// <summary>
        /// Runs the script through the page's eval (a script given with arguments is a function's
        /// name, called with them).
        /// </summary>
        public void ExecuteScriptAsync(string script, params object[] args)
        {
            // Without a loaded document the call does nothing.
            if (Document == null)
                return;
            // ExecuteScriptAsync("f", 1) calls f(1); with no arguments eval runs the text.
            // InvokeScript runs synchronously and its result is dropped.
            if (args.Any())
                Document.InvokeScript(script, args);
            else
                Document.InvokeScript("eval", new object[] { script });
        }
    }
}
