/*
 * Describes one version of a document as a data contract. It links back to its document through
 * DocumentId and DocumentName, and carries an author, a format, languages, a resource type,
 * several flags, file and preview ids, publisher data, warnings and a status. Every member has
 * EmitDefaultValue false, so nulls, zeros and false flags are left out on output, and absent
 * members read back as those defaults. The Document contract nests this type as its LatestVersion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{

	// Class DocumentVersion

	[DataContract()]
	public class DocumentVersion
	{
		#region Constructors

		public DocumentVersion()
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
			// Id identifies this version. DocumentId, further down, refers to the owning document,
			// and both are plain ints.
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

		/// <summary>The documentId.</summary>
		[DataMember( Name = @"documentId", EmitDefaultValue = false )]
		public int DocumentId
		{
			// A DocumentId of 0 is omitted, so a version whose document id is 0 looks the same
			// when serialized as one with no document id.
			get;
			set;
		}

		/// <summary>The documentName.</summary>
		[DataMember( Name = @"documentName", EmitDefaultValue = false )]
		public string DocumentName
		{
			get;
			set;
		}

		/// <summary>The author.</summary>
		[DataMember( Name = @"author", EmitDefaultValue = false )]
		public string Author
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

		/// <summary>The languages.</summary>
		[DataMember( Name = @"languages", EmitDefaultValue = false )]
		public string Languages
		{
			// Languages is a single string rather than a list, and no splitting or parsing happens
			// here.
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

		/// <summary>The latest.</summary>
		[DataMember( Name = @"latest", EmitDefaultValue = false )]
		public bool Latest
		{
			// A false Latest is not written; on input a missing member reads as false, which is
			// indistinguishable from an explicit false.
			get;
			set;
		}

		/// <summary>The useCdn.</summary>
		[DataMember( Name = @"useCdn", EmitDefaultValue = false )]
		public bool UseCdn
		{
			// UseCdn and Proctored are plain flags: true is written, and false is dropped.
			get;
			set;
		}

		/// <summary>The proctored.</summary>
		[DataMember( Name = @"proctored", EmitDefaultValue = false )]
		public bool Proctored
		{
			get;
			set;
		}

		/// <summary>The lcmsXmlGuid.</summary>
		[DataMember( Name = @"lcmsXmlGUID", EmitDefaultValue = false )]
		public string LcmsXmlGuid
		{
			// The serialized key ends in upper case "GUID", unlike the C# name, so code that
			// builds or reads the raw data must use the key exactly as given in the attribute.
			get;
			set;
		}

		/// <summary>The lcmsOutputGuid.</summary>
		[DataMember( Name = @"lcmsOutputGUID", EmitDefaultValue = false )]
		public string LcmsOutputGuid
		{
			// The same upper case "GUID" ending applies to the key of this member.
			get;
			set;
		}

		/// <summary>The lcmsOutputName.</summary>
		[DataMember( Name = @"lcmsOutputName", EmitDefaultValue = false )]
		public string LcmsOutputName
		{
			get;
			set;
		}

		/// <summary>The lcmsBcpVersion.</summary>
		[DataMember( Name = @"lcmsBcpVersion", EmitDefaultValue = false )]
		public string lcmsBcpVersion
		{
			// The C# property name here begins in lower case; the DataMember Name keeps the key
			// "lcmsBcpVersion" no matter what the property is called.
			get;
			set;
		}

		/// <summary>The fileId.</summary>
		[DataMember( Name = @"fileId", EmitDefaultValue = false )]
		public int FileId
		{
			// FileId and PreviewId are separate ints, and each is omitted when 0.
			get;
			set;
		}

		/// <summary>The fileName.</summary>
		[DataMember( Name = @"fileName", EmitDefaultValue = false )]
		public string FileName
		{
			get;
			set;
		}

		/// <summary>The previewId.</summary>
		[DataMember( Name = @"previewId", EmitDefaultValue = false )]
		public int PreviewId
		{
			get;
			set;
		}

		/// <summary>The publisherId.</summary>
		[DataMember( Name = @"publisherId", EmitDefaultValue = false )]
		public int publisherId
		{
			// The C# property name here begins in lower case, while the key is "publisherId".
			// PublisherName, below, is written or omitted on its own terms.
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

		/// <summary>The dateCreated.</summary>
		[DataMember( Name = @"dateCreated", EmitDefaultValue = false )]
		public string DateCreated
		{
			// This contract has only a creation date string, with no update date.
			get;
			set;
		}

		/// <summary>The hasDocumentWarning.</summary>
		[DataMember( Name = @"hasDocumentWarning", EmitDefaultValue = false )]
		public bool HasDocumentWarning
		{
			// As in Document, the warning flag and the warning list are independent. A null list
			// is omitted, but an empty one is written.
			get;
			set;
		}

		/// <summary>The documentWarnings.</summary>
		[DataMember( Name = @"documentWarnings", EmitDefaultValue = false )]
		public List<string> DocumentWarnings
		{
			get;
			set;
		}

		/// <summary>The status.</summary>
		[DataMember( Name = @"status", EmitDefaultValue = false )]
		public string Status
		{
			// Status is free text with no set of allowed values enforced here; a null status is
			// left out.
			get;
			set;
		}

		#endregion
	}
}
