using System.Net.Http;
using System.Threading.Tasks;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// HTTP web exception customized for Salesforce API.
/// </summary>
public class SalesforceHttpWebException: HttpWebException
{
    /// <summary>
    /// Reported error "object".
    /// </summary>
    /// <remarks>
    /// The Salesforce API standard for failures is a JSON dictionary with some metadata in
    /// the keys. The dictionary <i>is</i> the error. That dictionary is stored here.
    /// </remarks>
    public RestError? Error { get; set; }

    /// <summary>
    /// Initialize the exception plus metadata taken from request and response.
    /// </summary>
    /// <param name="response">Response object.</param>
    /// <param name="message">Message.</param>
    public SalesforceHttpWebException( HttpResponseMessage response, string message ): base( response, message )
    {
    }

    /// <summary>
    /// Creates HttpWebException from a response and a message.
    /// </summary>
    /// <param name="response">Web response containing the HTTP status details.</param>
    public static new async Task<SalesforceHttpWebException> CreateAsync( HttpResponseMessage response )
    {
        // Null when the body is not a parseable API error.
        var error = await RestError.TryParseAsync( response.Content );

        // Falls back to the HTTP reason phrase when the body gives no message.
        var message = error?.ToMessageString();
        if ( string.IsNullOrEmpty( message ) )
        {
            message = response.ReasonPhrase;
        }

        // The parsed error is kept so callers can inspect codes beyond the message.
        return new SalesforceHttpWebException( response, message ) { Error = error };
    }
}
