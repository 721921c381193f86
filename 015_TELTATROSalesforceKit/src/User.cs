using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit;

/// <summary>
/// Wire-format model of a Salesforce user.
/// </summary>
[DataContract( Name = "User" )]
public class User
{
    /// <summary>
    /// Id within API system.
    /// </summary>
    [DataMember( Name = "id" )]
    public string? Id { get; set; }

    /// <summary>
    /// User's email address.
    /// </summary>
    [DataMember( Name = "email" )]
    public string? Email { get; set; }

    /// <summary>
    /// User's first name.
    /// </summary>
    [DataMember( Name = "firstName" )]
    public string? FirstName { get; set; }

    /// <summary>
    /// User's last name.
    /// </summary>
    [DataMember( Name = "lastName" )]
    public string? LastName { get; set; }

    /// <summary>
    /// User's username.
    /// </summary>
    [DataMember( Name = "username" )]
    public string? UserName { get; set; }

    /// <summary>
    /// True if the user is active; false otherwise.
    /// </summary>
    [DataMember( Name = "isActive" )]
    public bool IsActive { get; set; }

    /// <summary>
    /// Literal URL supporting the user object.
    /// </summary>
    [DataMember( Name = "url" )]
    public string? UrlLiteral { get; set; }

    /// <summary>
    /// Url supporting the user object.
    /// </summary>
    [IgnoreDataMember]
    public IUrl Url => new Url( UrlLiteral! );
}
