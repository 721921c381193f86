using System;
using System.Text.RegularExpressions;
using TELTATRO.CoreKit;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// The url(...) links of a piece of CSS (a style attribute), read against a base folder and
    /// rewritten relative to another file.
    /// </summary>
    public class CssLinkManager : IDisposable
    {
        private static readonly Regex Link = new Regex(@"url\(\s*(['""]?)([^'"")]+)\1\s*\)");
        private readonly IUrl _baseUrl;

        private CssLinkManager(IUrl baseUrl, string text)
        {
            _baseUrl = baseUrl;
            TokenCollection = new System.Text.StringBuilder(text);
        }

        public static CssLinkManager Create(IUrl baseUrl, string text)
        {
            return new CssLinkManager(baseUrl, text);
        }

        /// <summary>
        /// The CSS text (as rewritten).
        /// </summary>
        public System.Text.StringBuilder TokenCollection { get; private set; }

        public void Parse()
        {
        }

        /// <summary>
        /// Rewrites each link to an existing file relative to the file's folder; the number of
        /// links rewritten.
        /// </summary>
        public int ToRelativeFileLinks(IUrl file)
        {
            int count = 0;
            string text = Link.Replace(TokenCollection.ToString(), match =>
            {
                var target = new Url(_baseUrl, match.Groups[2].Value);
                if (!target.DoesFileExist())
                    return match.Value;
                count++;
                return "url(" + match.Groups[1].Value + target.ToRelativeFile(file) + match.Groups[1].Value + ")";
            });
            TokenCollection = new System.Text.StringBuilder(text);
            return count;
        }

        public void Dispose()
        {
        }
    }
}
