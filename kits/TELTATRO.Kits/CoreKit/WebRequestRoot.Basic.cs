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
            get { return GetAuthorization("Basic "); }
            set { SetAuthorization(value == null ? null : "Basic " + value); }
        }
    }
}
