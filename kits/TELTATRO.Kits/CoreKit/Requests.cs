namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The HTTP methods a WebRequestEndpoint is indexed by. The parts spell them both ways
    /// (Requests.GET and Requests.Get); both name the same method.
    /// </summary>
    public static class Requests
    {
        public const string GET = "GET";
        public const string POST = "POST";
        public const string PUT = "PUT";
        public const string PATCH = "PATCH";
        public const string DELETE = "DELETE";

        public const string Get = GET;
        public const string Post = POST;
        public const string Put = PUT;
        public const string Patch = PATCH;
        public const string Delete = DELETE;
    }
}
