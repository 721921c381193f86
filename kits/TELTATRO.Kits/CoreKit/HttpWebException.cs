using System;
using System.Net.Http;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// An HTTP reply with an error status, as the web-request framework reports it: the reply
    /// itself and a message (by default its status).
    /// </summary>
    public class HttpWebException : Exception
    {
        public HttpWebException(HttpResponseMessage response) : this(response, null)
        {
        }

        public HttpWebException(HttpResponseMessage response, string message)
            : base(message ?? (response == null ? "HTTP request failed." : string.Format("{0} ({1})", response.ReasonPhrase, (int)response.StatusCode)))
        {
            ResponseMessage = response;
        }

        public HttpResponseMessage ResponseMessage { get; }
    }
}
