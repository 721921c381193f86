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
            set { SetAuthorization(value?.ToString()); }
        }

        /// <summary>
        /// The Authorization header's value after the scheme prefix ("Bearer "); null when there is
        /// none or it has another scheme.
        /// </summary>
        private string GetAuthorization(string prefix)
        {
            return RequestHeaders.TryGetValue(HttpRequestHeader.Authorization, out var value) && value.StartsWith(prefix)
                ? value.Substring(prefix.Length)
                : null;
        }

        /// <summary>
        /// Sets the Authorization header; null removes it.
        /// </summary>
        private void SetAuthorization(string value)
        {
            if (value == null)
                RequestHeaders.Remove(HttpRequestHeader.Authorization);
            else
                RequestHeaders[HttpRequestHeader.Authorization] = value;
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
