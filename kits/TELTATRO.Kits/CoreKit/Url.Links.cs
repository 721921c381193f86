using System;

namespace TELTATRO.CoreKit
{
    public partial interface IUrl
    {
        /// <summary>
        /// The address as a System.Uri (a file:// one for a file path).
        /// </summary>
        Uri ToSystemUri();
    }

    public partial class Url
    {
        public Uri ToSystemUri() => PublicUri;

        /// <summary>
        /// Whether the address is an e-mail link (mailto:).
        /// </summary>
        public bool IsMailTo => IsAbsolute && Scheme == Uri.UriSchemeMailto;

        /// <summary>
        /// The address as text with its escapes ("%20") undone.
        /// </summary>
        public string ToUnescapedString() => Uri.UnescapeDataString(ToString());

        /// <summary>
        /// The address without its bookmark ("#...").
        /// </summary>
        public Url ToNoBookmark()
        {
            string text = ToString();
            int hash = text.IndexOf('#');
            return hash < 0 ? this : new Url(text.Substring(0, hash));
        }
    }
}
