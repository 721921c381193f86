using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The dialogs' page viewer: shows the page at Url. This build shows the page's text (its
    /// markup taken away), since no browser engine runs here; DocumentText is the page as loaded.
    /// </summary>
    public class CustomWebBrowser : UserControl
    {
        private readonly TextBox _view = new TextBox { Multiline = true, ReadOnly = true, BorderStyle = BorderStyle.None, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        private string _url = "about:blank";

        public CustomWebBrowser()
        {
            Controls.Add(_view);
        }

        public Color BorderColor { get; set; }

        public string Url
        {
            get { return _url; }
            set { Navigate(value); }
        }

        public string DocumentText { get; private set; } = string.Empty;

        public void Navigate(string url)
        {
            _url = url ?? "about:blank";
            Reload();
        }

        /// <summary>
        /// Reads the page again (a file's page as it is now).
        /// </summary>
        public void Reload()
        {
            string path = _url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(_url).LocalPath : _url;
            DocumentText = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            string body = Regex.Match(DocumentText, @"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
            _view.Text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(body, @"<br\s*/?>|</(p|h[1-6]|div|li|tr)>", Environment.NewLine, RegexOptions.IgnoreCase), "<[^>]+>", string.Empty)).Trim();
        }

        /// <summary>
        /// The text the page shows.
        /// </summary>
        public string DocumentVisibleText => _view.Text;
    }
}
