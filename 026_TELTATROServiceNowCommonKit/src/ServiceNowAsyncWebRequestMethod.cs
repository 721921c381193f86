/*
 * Maps a failed ServiceNow HTTP response to a typed exception. The body is read once as bytes,
 * then decoded first as an ErrorResponse and next as a LoginError. When neither decoding succeeds,
 * a plain HttpWebException with no message is returned.
 */
namespace TELTATRO.ServiceNowCommonKit {
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using TELTATRO.CoreKit;

    public class ServiceNowAsyncWebRequestMethod : AsyncWebRequestMethod {
        protected override async Task<HttpWebException> CreateExceptionAsync(HttpResponseMessage response) {
            // Reading the body as bytes lets both decode attempts below use the same content.
            var content = await response.Content.ReadAsByteArrayAsync();
            // Any exception in this block, including a decode failure or a missing Error object,
            // is swallowed, and the LoginError shape is tried next.
            try {
                var obj = Codecs.Json.Decode<ErrorResponse>(content);

                // For example, Message "X" with Detail "Y" gives "X : Y", and an empty Detail
                // gives just "X".
                var msg = string.IsNullOrEmpty(obj.Error.Detail) ? obj.Error.Message : (obj.Error.Message + " : " + obj.Error.Detail);
                if (obj.Error.Detail == "Required to provide Auth information" || obj.Error.Message == "User Not Authenticated" || obj.Error.Message == "User is not authenticated") {
                    return new ServiceNowTokenExpiredException(response, msg);
                }

                if (obj.Error.Message.Contains("Invalid file type")) {
                    return new ServiceNowInvalidFileTypeException(response, msg);
                }
               
                if (obj.Error.Detail == "Access to unscoped api is not allowed") {
                    return new ServiceNowUnscopedApiException(response, obj.Error.Detail);
                }

                // This check comes last, so a forbidden response whose text also matches an
                // earlier rule gets that earlier exception type.
                if ((response.StatusCode == HttpStatusCode.Forbidden) && (obj.Error.Detail != null) && obj.Error.Detail.Contains("Failed API level ACL Validation")) {
                    return new ServiceNowAclValidationException(response, msg);
                }

                return new HttpWebException(response, msg);
            } catch {
            }

            try {
                var obj = Codecs.Json.Decode<LoginError>(content);

                var msg = obj.Error + " : " + obj.Description + ".";
                if (obj.Error == "server_error" && obj.Description == "access_denied") {
                    //ServiceNow doesn't return the expected 'invalid_token' error for expired tokens, looks like we gotta hack this
                    return new ServiceNowTokenExpiredException(response, msg);
                }

                return new HttpWebException(response, msg);
            } catch {
            }

            return new HttpWebException(response);
        }
    }
}
