using System.Net;

namespace TELTATRO.CoreKit
{
    public partial class WebRequestRoot
    {
        /// <summary>
        /// The Basic credentials (base64 "user:password") sent with every request; setting it
        /// replaces the Authorization header, as Token does for a bearer token.
        /// </summary>
        public string Basic
        {
            get
            {
                return RequestHeaders.TryGetValue(HttpRequestHeader.Authorization, out var value) && value.StartsWith("Basic ")
                    ? value.Substring("Basic ".Length)
                    : null;
            }
            set
            {
                if (value == null)
                    RequestHeaders.Remove(HttpRequestHeader.Authorization);
                else
                    RequestHeaders[HttpRequestHeader.Authorization] = "Basic " + value;
            }
        }
    }
}
