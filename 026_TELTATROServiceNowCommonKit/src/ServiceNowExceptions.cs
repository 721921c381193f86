namespace TELTATRO.ServiceNowCommonKit {
    using System;
    using System.Net.Http;
    using TELTATRO.CoreKit;

    public class ServiceNowTokenExpiredException : HttpWebException {
        public ServiceNowTokenExpiredException(HttpResponseMessage response, string message) : base(response, message) { }
    }

    public class ServiceNowInvalidFileTypeException : HttpWebException {
        public ServiceNowInvalidFileTypeException(HttpResponseMessage response, string message) : base(response, message) { }
    }

    public class ServiceNowUnscopedApiException : HttpWebException {
        public ServiceNowUnscopedApiException(HttpResponseMessage response, string message) : base(response, message) { }
        /// <summary>
        /// Public and non-readonly, so callers can replace this text at runtime.
        /// </summary>
        public static string DefaultMessage = "API access to the ServiceNow instance was denied. Please contact your administrator. Details: The Application Registry record used for Flare API calls requires 'Scope Restriction' to be set to 'Broadly Scoped'.";
    }

    public class ServiceNowAclValidationException : HttpWebException {
        private readonly string _details;

        //ServiceNow's Failed API level ACL Validation error is a shot in the dark.  It could be a result of the account being out of the
        //roles needed by the API (Operator).  It could also be caused by an improperly configured OAuth Application Registry record,
        //specifically the access token lifespan is too small.
        public ServiceNowAclValidationException(HttpResponseMessage response, string message) : base(response, message) {
            // Kept separately because Message is overridden and would otherwise lose the server
            // text.
            _details = message;
        }

        /// <summary>
        /// Ignores the base message, so Message always starts with DefaultMessage whatever text the
        /// server sent.
        /// </summary>
        public override string Message { get { return DefaultMessage + " Details: " + _details; } }

        public static string DefaultMessage = "ServiceNow denied access to the API. Either the account lacks the roles the API requires, or the access token lifespan in the ServiceNow OAuth application registry is too short. Please contact your administrator.";
    }

    /// <summary>
    /// Not an HttpWebException, so handlers catching HttpWebException will not catch this one.
    /// </summary>
    public class ServiceNowUnexpectedResponseException : Exception {
        public static string DefaultMessage = "The ServiceNow instance returned an unexpected response. Please verify the instance is active and not hibernated.";
    }

    /// <summary>
    /// Like the unexpected-response exception, derives from Exception rather than HttpWebException.
    /// </summary>
    public class ServiceNowVersioningCheckException : Exception {
        public ServiceNowVersioningCheckException(String message) : base(message) { }

        public static string DefaultMessage = "Failed to check whether the ServiceNow instance supports versioning - specified account may have limited access rights, please contact your administrator.";
    }
}
