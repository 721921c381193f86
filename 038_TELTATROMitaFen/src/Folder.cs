/*
 * Describes a folder as a data contract, plus two members outside the contract, Parent and
 * Subfolders, that link folders into a tree in memory. Only the DataMember properties are
 * serialized, so the tree links are not read or written by the serializer and must be filled in by
 * whatever code builds the tree. ToString walks the Parent links to build a slash-separated path
 * that leaves out the topmost folder. As elsewhere, EmitDefaultValue false drops nulls, zeros and
 * false flags on output.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class Folder

	[DataContract()]
	public class Folder
	{
		#region Constructors

		public Folder()
		{
		}

		#endregion
		#region Methods

		/// <summary>
		/// The recursion follows Parent links upward, so the chain must end in a folder whose
		/// Parent is null.
		/// </summary>
		public override string ToString()
		{
			var parent = Parent;
			var grandparent = parent?.Parent;
			// When there is no grandparent, only Name is returned. This covers a folder with no
			// parent and a direct child of the top folder, so the top folder's name never enters
			// the path. For top R, child A and grandchild B, B gives A.ToString() + "/B", and A
			// has no grandparent, so the result is "A/B".
			return (grandparent == null) ? Name : $"{parent.ToString()}/{Name}";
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

		/// <summary>The name.</summary>
		[DataMember( Name = @"name", EmitDefaultValue = false )]
		public string Name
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

		/// <summary>The parentId.</summary>
		[DataMember( Name = @"parentId", EmitDefaultValue = false )]
		public int ParentId
		{
			// ParentId is the serialized link to the parent folder, while Parent holds the object
			// itself. Nothing here keeps the two in step, and a ParentId of 0 is omitted.
			get;
			set;
		}

		/// <summary>The nesting.</summary>
		[DataMember( Name = @"nesting", EmitDefaultValue = false )]
		public int Nesting
		{
			// Nesting is an int that is written only when it is nonzero.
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

		/// <summary>The numberOfDocuments.</summary>
		[DataMember( Name = @"numberOfDocuments", EmitDefaultValue = false )]
		public int NumberOfDocuments
		{
			// NumberOfDocuments and NumberOfSubfolders are counts sent as data. They are not
			// computed from Subfolders, and a 0 count is omitted.
			get;
			set;
		}

		/// <summary>The numberOfSubfolders.</summary>
		[DataMember( Name = @"numberOfSubfolders", EmitDefaultValue = false )]
		public int NumberOfSubfolders
		{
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

		/// <summary>The accessLevel.</summary>
		[DataMember( Name = @"accessLevel", EmitDefaultValue = false )]
		public int AccessLevel
		{
			get;
			set;
		}

		/// <summary>The Parent.</summary>
		public Folder Parent
		{
			// Parent has no DataMember, so it stays null after deserialization until some code
			// assigns it. ToString depends on it.
			get;
			set;
		}

		public List<Folder> Subfolders
		{
			// Subfolders is also outside the data contract and starts as null, because the
			// constructor sets nothing.
			get;
			set;
		}

		#endregion
	}
}
