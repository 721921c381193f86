namespace TELTATRO.SalesforceKit
{
  using System;
  using System.Globalization;
  using System.Runtime.Serialization;

  /// <summary>
  /// Represents an identity response.
  /// </summary>
  [DataContract]
  public class IdentityResponse
  {
    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    [DataMember(Name = @"id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the user was asserted.
    /// </summary>
    [DataMember(Name = @"assert_user")]
    public bool AssertUser { get; set; }

    /// <summary>
    /// Gets or sets the organization id.
    /// </summary>
    [DataMember(Name = @"organization_id")]
    public string OrganizationId { get; set; }

    /// <summary>
    /// Gets or sets the nick name.
    /// </summary>
    [DataMember(Name = @"nick_name")]
    public string NickName { get; set; }

    /// <summary>
    /// Gets or sets the time zone.
    /// </summary>
    [DataMember(Name = @"timezone")]
    public string Timezone { get; set; }

    /// <summary>
    /// Gets or sets the photos.
    /// </summary>
    [DataMember(Name = @"photos")]
    public IdentityPhotos Photos { get; set; }

    /// <summary>
    /// Gets or sets the address street.
    /// </summary>
    [DataMember(Name = @"address_street")]
    public string AddressStreet { get; set; }

    /// <summary>
    /// Gets or sets the address city.
    /// </summary>
    [DataMember(Name = @"address_city")]
    public string AddressCity { get; set; }

    /// <summary>
    /// Gets or sets the address country.
    /// </summary>
    [DataMember(Name = @"address_country")]
    public string AddressCountry { get; set; }

    /// <summary>
    /// Gets or sets the address zip.
    /// </summary>
    [DataMember(Name = @"address_zip")]
    public string AddressZip { get; set; }

    /// <summary>
    /// Gets or sets the mobile phone.
    /// </summary>
    [DataMember(Name = @"mobile_phone")]
    public string MobilePhone { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the mobile phone is verified.
    /// </summary>
    [DataMember(Name = @"mobile_phone_verified")]
    public bool MobilePhoneVerified { get; set; }

    /// <summary>
    /// Gets or sets the status.
    /// </summary>
    [DataMember(Name = @"status")]
    public IdentityStatus Status { get; set; }

    /// <summary>
    /// Gets or sets the urls.
    /// </summary>
    [DataMember(Name = @"urls")]
    public IdentityUrls Urls { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the user is active.
    /// </summary>
    [DataMember(Name = @"active")]
    public bool Active { get; set; }

    /// <summary>
    /// Gets or sets the user type.
    /// </summary>
    [DataMember(Name = @"user_type")]
    public string UserType { get; set; }

    /// <summary>
    /// Gets or sets the language.
    /// </summary>
    [DataMember(Name = @"language")]
    public string Language { get; set; }

    /// <summary>
    /// Gets or sets the locale.
    /// </summary>
    [DataMember(Name = @"locale")]
    public string LocaleLiteral { get; set; }

    /// <summary>
    /// Gets the locale.
    /// </summary>
    [IgnoreDataMember]
    public CultureInfo Locale => this.LocaleLiteral == null ? null : new CultureInfo(this.LocaleLiteral.Replace('_', '-'));

    /// <summary>
    /// Gets or sets the UTC offset.
    /// </summary>
    [DataMember(Name = @"utcOffset")]
    public int UtcOffset { get; set; }

    /// <summary>
    /// Gets or sets the last modified date.
    /// </summary>
    [DataMember(Name = @"last_modified_date")]
    public string LastModifiedDateLiteral { get; set; }

    /// <summary>
    /// Gets the last modified date.
    /// </summary>
    [IgnoreDataMember]
    public DateTime LastModifiedDate => DateTime.Parse(this.LastModifiedDateLiteral);

    /// <summary>
    /// Gets or sets a value indicating whether the app is installed.
    /// </summary>
    [DataMember(Name = @"is_app_installed")]
    public bool IsAppInstalled { get; set; }
  }

  /// <summary>
  /// Represents identity photos.
  /// </summary>
  [DataContract]
  public class IdentityPhotos
  {
    /// <summary>
    /// Gets or sets the picture.
    /// </summary>
    [DataMember(Name = @"picture")]
    public string Picture { get; set; }

    /// <summary>
    /// Gets or sets the thumbnail.
    /// </summary>
    [DataMember(Name = @"thumbnail")]
    public string Thumbnail { get; set; }
  }

  /// <summary>
  /// Represents an identity status.
  /// </summary>
  [DataContract]
  public class IdentityStatus
  {
    /// <summary>
    /// Gets or sets the created date.
    /// </summary>
    [DataMember(Name = @"created_date")]
    public string CreatedDateLiteral { get; set; }

    /// <summary>
    /// Gets the created date.
    /// </summary>
    [IgnoreDataMember]
    public DateTime CreatedDate => DateTime.Parse(this.CreatedDateLiteral);

    /// <summary>
    /// Gets or sets the body.
    /// </summary>
    [DataMember(Name = @"body")]
    public string Body { get; set; }
  }
}
