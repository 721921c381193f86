/*
 * Web result with a typed payload in Result. The constructors only forward to the base, so Result
 * stays null until assigned, and T must be a reference type.
 */
using System.Collections.Generic;
using System.Net;

namespace TELTATRO.CloudApiKit.Helpers
{
    public class MadCloudWebResult<T> : MadCloudWebResult where T : class
    {
        public MadCloudWebResult() { }

        public MadCloudWebResult(HttpStatusCode httpStatusCode) : base(httpStatusCode) { }

        public MadCloudWebResult(IEnumerable<string> errors, HttpStatusCode httpStatusCode) : base(errors, httpStatusCode) { }

        public MadCloudWebResult(string error, HttpStatusCode httpStatusCode) : base(error, httpStatusCode) { }

        public T Result { get; set; }
    }
}
