/*
 * Describes the result of an upload as a data contract: file and resource names, file and folder
 * ids, lists of document and version ids, a leaf-object count, issue lists and an updated flag.
 * Each member is omitted on output when it holds its default (null, 0, false), and absent members
 * read back as those defaults.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{

	// Class UploadResult

	[DataContract()]
	public class UploadResult
	{
		#region Constructors

		public UploadResult()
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

		/// <summary>The fileName.</summary>
		[DataMember( Name = @"fileName", EmitDefaultValue = false )]
		public string FileName
		{
			get;
			set;
		}

		/// <summary>The resourceName.</summary>
		[DataMember( Name = @"resourceName", EmitDefaultValue = false )]
		public string ResourceName
		{
			get;
			set;
		}

		/// <summary>The fileId.</summary>
		[DataMember( Name = @"fileId", EmitDefaultValue = false )]
		public int FileId
		{
			get;
			set;
		}

		/// <summary>The folderId.</summary>
		[DataMember( Name = @"folderId", EmitDefaultValue = false )]
		public int FolderId
		{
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

		/// <summary>The documents.</summary>
		[DataMember( Name = @"documents", EmitDefaultValue = false )]
		public List<int> Documents
		{
			// Documents and DocumentVersions are lists of plain int ids. A null list is omitted,
			// while an empty one is still written.
			get;
			set;
		}

		/// <summary>The documentVersions.</summary>
		[DataMember( Name = @"documentVersions", EmitDefaultValue = false )]
		public List<int> DocumentVersions
		{
			get;
			set;
		}

		/// <summary>The numberOfLeafContentObjects.</summary>
		[DataMember( Name = @"numberOfLeafContentObjects", EmitDefaultValue = false )]
		public object NumLeafContentObjects
		{
			// The key is "numberOfLeafContentObjects" while the property is NumLeafContentObjects.
			// Its type is object, so the runtime type of what is read is not fixed here, and
			// callers must check it before use.
			get;
			set;
		}

		/// <summary>The warnings.</summary>
		[DataMember( Name = @"warnings", EmitDefaultValue = false )]
		public List<IssueMessage> Warnings
		{
			// Warnings and Errors share the IssueMessage contract and are kept in separate lists.
			// A null list drops the member.
			get;
			set;
		}

		/// <summary>The errors.</summary>
		[DataMember( Name = @"errors", EmitDefaultValue = false )]
		public List<IssueMessage> Errors
		{
			get;
			set;
		}

		/// <summary>The updated.</summary>
		[DataMember( Name = @"updated", EmitDefaultValue = false )]
		public bool Updated
		{
			// A false Updated is not written and cannot be told apart from a missing member.
			get;
			set;
		}

		#endregion
	}
}
