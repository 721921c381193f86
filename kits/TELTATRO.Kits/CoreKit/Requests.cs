namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The HTTP methods a WebRequestEndpoint is indexed by, spelled as HTTP does (Requests.GET).
    /// </summary>
    public static class Requests
    {
        public const string GET = "GET";
        public const string POST = "POST";
        public const string PUT = "PUT";
        public const string PATCH = "PATCH";
        public const string DELETE = "DELETE";

        /// <summary>
        /// The label some clients give their GET requests.
        /// </summary>
        public const string Handshake = GET;
    }
}
