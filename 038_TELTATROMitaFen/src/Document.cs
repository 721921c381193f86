/*
 * Describes one document as a data contract that nests other contracts. LatestVersion holds a
 * DocumentVersion, and there are lists of SharedLink, CustomAttribute and Classification items and
 * of warning strings. Every member has EmitDefaultValue false: null references, zero ints and
 * false bools are left out when written, and absent members read back as those defaults. Dates,
 * the format and the resource type are kept as strings with no parsing here. Counts and flags are
 * stored apart from the lists they sit beside, and this class does nothing to keep them in step.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{

	// Class Document

	[DataContract()]
	public class Document
	{
		#region Constructors

		public Document()
		{
		}

		#endregion
		#region Properties

		/// <summary>The class.</summary>
		[DataMember( Name = @"class", EmitDefaultValue = false )]
		public string Class
		{
			get;
			set;
		}

		/// <summary>The id.</summary>
		[DataMember( Name = @"id", EmitDefaultValue = false )]
		public int Id
		{
			get;
			set;
		}

		/// <summary>The guid.</summary>
		[DataMember( Name = @"guid", EmitDefaultValue = false )]
		public string Guid
		{
			get;
			set;
		}

		/// <summary>The name.</summary>
		[DataMember( Name = @"name", EmitDefaultValue = false )]
		public string Name
		{
			get;
			set;
		}

		/// <summary>The externalId.</summary>
		[DataMember( Name = @"externalId", EmitDefaultValue = false )]
		public string ExternalId
		{
			get;
			set;
		}

		/// <summary>The folderId.</summary>
		[DataMember( Name = @"folderId", EmitDefaultValue = false )]
		public int FolderId
		{
			// FolderId 0 is omitted on output, so a document with folder id 0 serializes the same
			// as one with no folder id.
			get;
			set;
		}

		/// <summary>The latestVersion.</summary>
		[DataMember( Name = @"latestVersion", EmitDefaultValue = false )]
		public DocumentVersion LatestVersion
		{
			// The nested DocumentVersion is serialized whole under "latestVersion"; a null
			// LatestVersion drops the member entirely.
			get;
			set;
		}

		/// <summary>The path.</summary>
		[DataMember( Name = @"path", EmitDefaultValue = false )]
		public string Path
		{
			get;
			set;
		}

		/// <summary>The isFavorite.</summary>
		[DataMember( Name = @"isFavorite", EmitDefaultValue = false )]
		public bool IsFavorite
		{
			get;
			set;
		}

		/// <summary>The numberOfSharedLinks.</summary>
		[DataMember( Name = @"numberOfSharedLinks", EmitDefaultValue = false )]
		public int NumberOfSharedLinks
		{
			// NumberOfSharedLinks is a separate int from the SharedLinks list below. A zero count
			// is omitted even when the list has items.
			get;
			set;
		}

		/// <summary>The dateCreated.</summary>
		[DataMember( Name = @"dateCreated", EmitDefaultValue = false )]
		public string DateCreated
		{
			get;
			set;
		}

		/// <summary>The dateUpdated.</summary>
		[DataMember( Name = @"dateUpdated", EmitDefaultValue = false )]
		public string DateUpdated
		{
			get;
			set;
		}

		/// <summary>The dateExpired.</summary>
		[DataMember( Name = @"dateExpired", EmitDefaultValue = false )]
		public string DateExpired
		{
			get;
			set;
		}

		/// <summary>The activationDate.</summary>
		[DataMember( Name = @"activationDate", EmitDefaultValue = false )]
		public string ActivationDate
		{
			get;
			set;
		}

		/// <summary>The description.</summary>
		[DataMember( Name = @"description", EmitDefaultValue = false )]
		public string Description
		{
			get;
			set;
		}

		/// <summary>The format.</summary>
		[DataMember( Name = @"format", EmitDefaultValue = false )]
		public string Format
		{
			get;
			set;
		}

		/// <summary>The resourceType.</summary>
		[DataMember( Name = @"resourceType", EmitDefaultValue = false )]
		public string ResourceType
		{
			get;
			set;
		}

		/// <summary>The accessLevel.</summary>
		[DataMember( Name = @"accessLevel", EmitDefaultValue = false )]
		public int AccessLevel
		{
			// AccessLevel is a bare int with no range check here; a value of 0 is not written.
			get;
			set;
		}

		/// <summary>The hasDocumentWarning.</summary>
		[DataMember( Name = @"hasDocumentWarning", EmitDefaultValue = false )]
		public bool HasDocumentWarning
		{
			// HasDocumentWarning and DocumentWarnings are independent members. A true flag with a
			// null list, or the reverse, passes through unchanged.
			get;
			set;
		}

		/// <summary>The documentWarnings.</summary>
		[DataMember( Name = @"documentWarnings", EmitDefaultValue = false )]
		public List<string> DocumentWarnings
		{
			// Only null counts as the default for a list. A null DocumentWarnings is omitted, but
			// an empty list is still written as an empty collection.
			get;
			set;
		}

		/// <summary>The whitelistExempt.</summary>
		[DataMember( Name = @"whitelistExempt", EmitDefaultValue = false )]
		public string WhitelistExempt
		{
			get;
			set;
		}

		/// <summary>The publisherId.</summary>
		[DataMember( Name = @"publisherId", EmitDefaultValue = false )]
		public int PublisherId
		{
			get;
			set;
		}

		/// <summary>The publisherName.</summary>
		[DataMember( Name = @"publisherName", EmitDefaultValue = false )]
		public string PublisherName
		{
			get;
			set;
		}

		/// <summary>The sharedLinks.</summary>
		[DataMember( Name = @"sharedLinks", EmitDefaultValue = false )]
		public List<SharedLink> SharedLinks
		{
			// A null SharedLinks list is omitted; its element type comes from SharedLink's own
			// contract.
			get;
			set;
		}

		/// <summary>The isPublic.</summary>
		[DataMember( Name = @"isPublic", EmitDefaultValue = false )]
		public bool IsPublic
		{
			get;
			set;
		}

		/// <summary>The customAttributes.</summary>
		[DataMember( Name = @"customAttributes", EmitDefaultValue = false )]
		public List<CustomAttribute> CustomAttributes
		{
			// Each CustomAttribute in the list is serialized through its own data contract, with
			// its own defaults omitted in turn.
			get;
			set;
		}

		/// <summary>The classifications.</summary>
		[DataMember( Name = @"classifications", EmitDefaultValue = false )]
		public List<Classification> Classifications
		{
			// Classifications follows the same rule: omitted only when null, written even when
			// empty.
			get;
			set;
		}

		/// <summary>The expiresIn.</summary>
		[DataMember( Name = @"expiresIn", EmitDefaultValue = false )]
		public int ExpiresIn
		{
			// ExpiresIn is an int with no unit given here; 0 is left out on output and is what a
			// reader gets when the member is absent.
			get;
			set;
		}

		/// <summary>The pictureId.</summary>
		[DataMember( Name = @"pictureId", EmitDefaultValue = false )]
		public int PictureId
		{
			// PictureId and PictureUrl are independent. A zero id is dropped while the url can
			// still be written, and the reverse also holds.
			get;
			set;
		}

		/// <summary>The pictureUrl.</summary>
		[DataMember( Name = @"pictureUrl", EmitDefaultValue = false )]
		public string PictureUrl
		{
			get;
			set;
		}

		#endregion
	}
}
