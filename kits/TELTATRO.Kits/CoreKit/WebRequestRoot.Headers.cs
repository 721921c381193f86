using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace TELTATRO.CoreKit
{
    public partial class WebRequestRoot
    {
        /// <summary>
        /// Headers of any name sent with every request (a service's session header, say), by
        /// case-insensitive name.
        /// </summary>
        public Dictionary<string, string> CustomRequestHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The Authorization header sent with every request ("Bearer token", say); null sends none.
        /// </summary>
        public AuthenticationHeaderValue AuthenticationHeader
        {
            get
            {
                return RequestHeaders.TryGetValue(HttpRequestHeader.Authorization, out var value) ? AuthenticationHeaderValue.Parse(value) : null;
            }
            set
            {
                if (value == null)
                    RequestHeaders.Remove(HttpRequestHeader.Authorization);
                else
                    RequestHeaders[HttpRequestHeader.Authorization] = value.ToString();
            }
        }

        /// <summary>
        /// Called once the HttpClient is made, before the first request; clients override it to
        /// set the HttpClient up (a longer timeout, say).
        /// </summary>
        protected virtual void Init()
        {
        }

        private HttpClient CreateHttpClient()
        {
            _httpClient = new HttpClient { Timeout = Timeout };
            Init();
            return _httpClient;
        }
    }
}
