/*
 * MadCloudResult that also carries the HTTP status code of a server response. Each constructor
 * hands any errors to the base and stores the given status.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace TELTATRO.CloudApiKit.Helpers
{
    public class MadCloudWebResult : MadCloudResult
    {
        //Http Status Code contains the response of the request from Server
        public HttpStatusCode HttpStatusCode { get; set; }

        public MadCloudWebResult() : base() { }

        /// <summary>
        /// Succeeded depends only on Errors, so an error status code with no error strings still
        /// reports success.
        /// </summary>
        public MadCloudWebResult(HttpStatusCode httpStatusCode) : base()
        {
            HttpStatusCode = httpStatusCode;
        }

        public MadCloudWebResult(IEnumerable<string> errors, HttpStatusCode httpStatusCode) : base(errors)
        {
            HttpStatusCode = httpStatusCode;
        }

        /// <summary>
        /// Uses the one-argument base constructor, so Errors becomes a single-element array.
        /// </summary>
        public MadCloudWebResult(string error, HttpStatusCode httpStatusCode) : base(error)
        {
            HttpStatusCode = httpStatusCode;
        }
    }
}
