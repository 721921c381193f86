namespace TELTATRO.SalesforceKit
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Net.Http;
  using System.Runtime.Serialization;
  using System.Threading.Tasks;
  using TELTATRO.CoreKit;

  /// <summary>
  /// An error the Salesforce API reports: REST replies carry a list of {errorCode, message},
  /// Bulk results {statusCode, message} and the OAuth endpoints {error, error_description}.
  /// </summary>
  [DataContract]
  public class RestError
  {
    [DataMember(Name = @"errorCode")]
    public string ErrorCode { get; set; }

    [DataMember(Name = @"message")]
    public string Message { get; set; }

    /// <summary>
    /// The Bulk API's name for errorCode.
    /// </summary>
    [DataMember(Name = @"statusCode")]
    private string StatusCode { get => null; set => ErrorCode = ErrorCode ?? value; }

    /// <summary>
    /// "errorCode : message", or the message alone when there is no code.
    /// </summary>
    public string ToMessageString()
    {
      return string.IsNullOrEmpty(ErrorCode) ? Message : $"{ErrorCode} : {Message}";
    }

    /// <summary>
    /// The first error of an error reply's body, or null when the body holds none of the three
    /// shapes.
    /// </summary>
    public static async Task<RestError> TryParseAsync(HttpContent content)
    {
      string body = content == null ? null : await content.ReadAsStringAsync();
      if (string.IsNullOrWhiteSpace(body))
      {
        return null;
      }

      try
      {
        if (body.TrimStart().StartsWith("["))
        {
          return Codecs.Json.Decode<List<RestError>>(body)?.FirstOrDefault();
        }

        var refresh = Codecs.Json.Decode<RefreshError>(body);
        if (!string.IsNullOrEmpty(refresh?.Error))
        {
          return new RestError { ErrorCode = refresh.Error, Message = refresh.Description };
        }

        var error = Codecs.Json.Decode<RestError>(body);
        return string.IsNullOrEmpty(error?.ErrorCode) && string.IsNullOrEmpty(error?.Message) ? null : error;
      }
      catch (System.Exception)
      {
        return null;
      }
    }
  }
}
