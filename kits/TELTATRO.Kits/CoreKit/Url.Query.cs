using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The query and server-address members of an address that the web importers use.
    /// </summary>
    public partial interface IUrl
    {
        bool IsRoot { get; }
        string PlainQuery { get; }

        string ToNoScheme();
        IUrl ToResolved(IUrl baseUrl);
    }

    public partial class Url
    {
        /// <summary>
        /// A site-relative address ("/wiki/spaces/A"): relative, starting at the server's root.
        /// </summary>
        public bool IsRoot => !IsAbsolute && OriginalString.StartsWith("/") && !OriginalString.StartsWith("//");

        /// <summary>
        /// The query with its '?' ("" when there is none); setting it replaces the query and keeps
        /// the fragment.
        /// </summary>
        public string Query
        {
            get
            {
                string text = ToFullStringWithQuery();
                int hash = text.IndexOf('#');
                if (hash >= 0)
                    text = text.Substring(0, hash);
                int question = text.IndexOf('?');
                return question >= 0 ? text.Substring(question) : string.Empty;
            }
            set
            {
                string fragment = Fragment;
                string text = ToFullStringWithQuery();
                int cut = text.IndexOfAny(new[] { '?', '#' });
                if (cut >= 0)
                    text = text.Substring(0, cut);
                if (!string.IsNullOrEmpty(value))
                    text += "?" + value.TrimStart('?');
                text += fragment;
                PublicUri = IsAbsolute ? new Uri(text) : new Uri(text, UriKind.Relative);
                OriginalString = IsAbsolute ? PublicUri.OriginalString : text;
            }
        }

        /// <summary>
        /// The query without its '?'.
        /// </summary>
        public string PlainQuery => Query.TrimStart('?');

        /// <summary>
        /// The address without its scheme ("host:port/path" for "https://host:port/path").
        /// </summary>
        public string ToNoScheme()
        {
            string text = ToFullStringWithQuery();
            int scheme = text.IndexOf("://", StringComparison.Ordinal);
            return scheme >= 0 ? text.Substring(scheme + 3) : text;
        }

        /// <summary>
        /// A relative address resolved against the base address (a site-relative one against its
        /// server); an absolute one as it is.
        /// </summary>
        public Url ToResolved(IUrl baseUrl)
        {
            if (IsAbsolute || baseUrl == null || !baseUrl.ToUrl().PublicUri.IsAbsoluteUri)
                return this;
            return new Url(new Uri(baseUrl.ToUrl().PublicUri, new Uri(OriginalString, UriKind.Relative)));
        }

        IUrl IUrl.ToResolved(IUrl baseUrl) => ToResolved(baseUrl);
    }
}
