namespace TELTATRO.AppKit.WebBrowser.Models
{
    /// <summary>
    /// The outcome of a script the browser ran: its result, or the engine's message when it failed.
    /// </summary>
    public class WebBrowserJavascriptResponse
    {
        public bool Success { get; set; }

        public object Result { get; set; }

        public string Message { get; set; }
    }
}
