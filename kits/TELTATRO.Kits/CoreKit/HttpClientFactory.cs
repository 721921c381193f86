using System;
using System.Net.Http;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Makes the HttpClients that code outside a WebRequestRoot uses (downloads of links a
    /// service returned); the caller disposes them.
    /// </summary>
    public partial class HttpClientFactory
    {
        public static HttpClientFactory Shared { get; } = new HttpClientFactory();

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        /// <summary>
        /// A client for requests to the given address.
        /// </summary>
        public HttpClient CreateClient(string url)
        {
            return new HttpClient { Timeout = Timeout, BaseAddress = Uri.TryCreate(url, UriKind.Absolute, out Uri baseAddress) ? baseAddress : null };
        }
    }
}
