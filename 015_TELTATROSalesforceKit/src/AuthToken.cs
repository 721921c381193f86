/*
 * Maps an OAuth token response onto raw string properties through DataContract serialization, with
 * computed Uri and DateTime views that parse those strings again on every read.
 */
using System;
using System.Runtime.Serialization;

namespace TELTATRO.SalesforceKit;

[DataContract]
public class AuthToken
{
    [DataMember( Name = "id" )]
    public string? IdLiteral { get; set; }

    /// <summary>
    /// Builds a new Uri on each read, so a null or malformed id throws here instead of returning
    /// null.
    /// </summary>
    [IgnoreDataMember]
    public Uri Id => new Uri( IdLiteral! );

    [DataMember( Name = "issued_at" )]
    public string? IssuedAtLiteral { get; set; }

    /// <summary>
    /// Parses issued_at as milliseconds since the Unix epoch in UTC; a missing or non-numeric value throws on
    /// read.
    /// </summary>
    [IgnoreDataMember]
    public DateTime IssuedAt => DateTimeOffset.FromUnixTimeMilliseconds( long.Parse( IssuedAtLiteral! ) ).UtcDateTime;
    
    [DataMember( Name = "instance_url" )]
    public string? InstanceUrlLiteral { get; set; }

    [IgnoreDataMember]
    public Uri InstanceUrl => new Uri( InstanceUrlLiteral! );

    [DataMember( Name = "signature" )]
    public string? Signature { get; set; }
    
    [DataMember( Name = "access_token" )]
    public string? AccessToken { get; set; }
    
    /// <summary>
    /// After a successful login, this is saved together with IdLiteral in the password safe.
    /// </summary>
    [DataMember( Name = "refresh_token" )]
    public string? RefreshToken { get; set; }
}
