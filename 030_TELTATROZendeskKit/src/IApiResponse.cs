/*
 * Data contracts that map the service's snake_case wire names onto typed properties for uploaded
 * attachments, users and user segments. Members marked EmitDefaultValue = false are left out when
 * serialized while null or default, so partial objects can be sent. Where the wire form is a
 * string but code wants a richer type (content type, locale, user type), a serialized "Literal"
 * property converts in both directions and the typed property is excluded from the contract.
 * UserSegmentEnvelope keeps its list in the paging base class's Data, so paging logic and the
 * "user_segments" member share one list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;
using TELTATRO.CoreKit;

namespace TELTATRO.ZendeskKit
{
#pragma warning disable CS1591

	[DataContract]
	public class UploadAttachment
	{
		[DataMember(Name = "id", EmitDefaultValue = false)]
		public ulong? Id { get; set; }

		[DataMember(Name = "file_name", EmitDefaultValue = false)]
		public string FileName { get; set; }

		[DataMember(Name = "content_url", EmitDefaultValue = false)]
		public Uri ContentUrl { get; set; }

		/// <summary>
		/// The wire form is the media type string. Getting it while ContentType is null yields null, and
		/// setting it parses the value, so a malformed or null content type fails deserialization.
		/// </summary>
		[DataMember(Name = "content_type", EmitDefaultValue = false)]
		public string ContentTypeLiteral
		{
			get => ContentType?.MediaType;
			set => ContentType = new System.Net.Mime.ContentType(value);
		}

		/// <summary>
		/// Reached on the wire only through ContentTypeLiteral, and MediaType drops parameters, so
		/// "text/html; charset=utf-8" is sent back as just "text/html".
		/// </summary>
		[IgnoreDataMember]
		public System.Net.Mime.ContentType ContentType { get; set; }

		[DataMember(Name = "size", EmitDefaultValue = false)]
		public int? Size { get; set; }

		[DataMember(Name = "thumbnails", EmitDefaultValue = false)]
		public List<Attachment> Thumbnails { get; set; }

		[DataMember(Name = "inline", EmitDefaultValue = false)]
		public bool? Inline { get; set; }
	}

	/// <summary>
	/// One envelope serves both single and list responses: whichever of "user" or "users" is
	/// present gets filled and the other stays null.
	/// </summary>
	[DataContract]
	public class UsersEnvelope
	{
		[DataMember(Name = "user", EmitDefaultValue = false)]
		public User User { get; set; }

		[DataMember(Name = "users", EmitDefaultValue = false)]
		public List<User> Users { get; set; }
	}

	[DataContract]
	public class User
	{

		[DataMember(Name = "id", EmitDefaultValue = false)]
		public ulong? Id { get; set; }

		[DataMember(Name = "email", EmitDefaultValue = false)]
		public string Email { get; set; }

		[DataMember(Name = "name", EmitDefaultValue = false)]
		public string Name { get; set; }

		/// <summary>
		/// Plain bool members lack EmitDefaultValue = false, so they are always written, false
		/// included, unlike the nullable members around them.
		/// </summary>
		[DataMember(Name = "active")]
		public bool Active { get; set; }

		[DataMember(Name = "alias", EmitDefaultValue = false)]
		public string Alias { get; set; }

		[DataMember(Name = "chat_only")]
		public bool ChatOnly { get; set; }

		/// <summary>
		/// Nullable but without EmitDefaultValue = false, so a null id is written out explicitly
		/// rather than omitted.
		/// </summary>
		[DataMember(Name = "custom_role_id")]
		public ulong? CustomRoleId { get; set; }

		[DataMember(Name = "role_type")]
		public ulong? RoleType { get; set; }

		[DataMember(Name = "details", EmitDefaultValue = false)]
		public string Details { get; set; }

		[DataMember(Name = "external_id", EmitDefaultValue = false)]
		public string ExternalId { get; set; }

		/// <summary>
		/// Locale is sent as the lowercased culture name, for example "en-US" becomes "en-us";
		/// incoming text is resolved through the shared culture cache.
		/// </summary>
		[DataMember(Name = "locale", EmitDefaultValue = false)]
		public string LocaleLiteral
		{
			get => Locale?.Name?.ToLower();
			set => Locale = XmlKit.CultureInfoCache.Shared.GetCultureInfo(value);
		}

		[IgnoreDataMember]
		public System.Globalization.CultureInfo Locale { get; set; }

		[DataMember(Name = "locale_id", EmitDefaultValue = false)]
		public ulong? LocaleId { get; set; }

		[DataMember(Name = "moderator")]
		public bool Moderator { get; set; }

		[DataMember(Name = "notes", EmitDefaultValue = false)]
		public string Notes { get; set; }

		[DataMember(Name = "only_private_comments")]
		public bool OnlyPrivateComments { get; set; }

		[DataMember(Name = "organization_id", EmitDefaultValue = false)]
		public ulong? OrganizationId { get; set; }

		[DataMember(Name = "default_group_id", EmitDefaultValue = false)]
		public ulong? DefaultGroupId { get; set; }

		[DataMember(Name = "phone", EmitDefaultValue = false)]
		public string Phone { get; set; }

		[DataMember(Name = "shared_phone_number", EmitDefaultValue = false)]
		public string SharedPhoneNumber { get; set; }

		[DataMember(Name = "restricted_agent")]
		public bool RestrictedAgent { get; set; }

		[DataMember(Name = "role", EmitDefaultValue = false)]
		public string Role { get; set; }

		[DataMember(Name = "signature", EmitDefaultValue = false)]
		public string Signature { get; set; }

		[DataMember(Name = "suspended")]
		public bool Suspended { get; set; }

		[DataMember(Name = "tags", EmitDefaultValue = false)]
		public List<string> Tags { get; set; }

		[DataMember(Name = "ticket_restriction", EmitDefaultValue = false)]
		public string TicketRestriction { get; set; }

		[DataMember(Name = "timezone", EmitDefaultValue = false)]
		public string TimeZone { get; set; }

		[DataMember(Name = "two_factor_auth_enabled")]
		public bool? TwoFactorAuthenticationEnabled { get; set; }

		[DataMember(Name = "url", EmitDefaultValue = false)]
		public string Url { get; set; }

		[DataMember(Name = "verified")]
		public bool Verified { get; set; }

		[DataMember(Name = "report_csv")]
		public bool ReportCSV { get; set; }

	}

	[DataContract]
	public class UserSegmentEnvelope : PageListBase<UserSegment>
	{
		/// <summary>
		/// A view over the base class's Data, so setting either one changes both.
		/// </summary>
		[DataMember(Name = "user_segments")]
		public List<UserSegment> UserSegments
		{
			get => Data;
			set => Data = value;
		}

		[DataMember(Name = "user_segment")]
		public UserSegment UserSegment { get; set; }
	}

	[DataContract]
	public class UserSegment
	{
		/// <summary>
		/// IsRequired makes deserialization fail when "id" is absent from the payload.
		/// </summary>
		[DataMember(Name = "id", IsRequired = true)]
		public ulong? Id { get; set; }

		[DataMember(Name = "name", EmitDefaultValue = false)]
		public string Name { get; set; }

		/// <summary>
		/// Required on the wire; conversion to and from the UserType enum goes through GetLiteral
		/// and GetEnum, so code should read and set UserType rather than this string.
		/// </summary>
		[DataMember(Name = "user_type", IsRequired = true, EmitDefaultValue = false)]
		public string UserTypeLiteral
		{
			get => UserType.GetLiteral();
			set => UserType = value.GetEnum<UserType>();
		}
		[IgnoreDataMember]
		public UserType UserType { get; set; }

		[DataMember(Name = "group_ids", EmitDefaultValue = false)]
		public List<ulong> GroupIds { get; set; }

		[DataMember(Name = "organization_ids", EmitDefaultValue = false)]
		public List<ulong> OrganizationIds { get; set; }

		[DataMember(Name = "tags", EmitDefaultValue = false)]
		public List<string> Tags { get; set; }

		[DataMember(Name = "built_in", EmitDefaultValue = false)]
		public bool? BuiltIn { get; set; }
	}

#pragma warning restore CS1591
}
