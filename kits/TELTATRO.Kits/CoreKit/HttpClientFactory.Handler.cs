using System.Net.Http;

namespace TELTATRO.CoreKit
{
    public partial class HttpClientFactory
    {
        /// <summary>
        /// A client for requests to the given address over the handler; null for the default one.
        /// </summary>
        public HttpClient CreateClient(string url, HttpMessageHandler handler)
        {
            return handler == null ? CreateClient(url) : new HttpClient(handler) { Timeout = Timeout };
        }
    }
}
