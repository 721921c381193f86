/*
 * Carries one classification record as a data contract: ids, a guid, a name, a parent id, a taxon
 * type, two paths, a child flag and two date strings. Every member sets EmitDefaultValue to false,
 * so a null string, a zero int or a false bool is left out when written. A member missing from the
 * input keeps that same default when read. The DataMember Name, not the C# name, fixes each key,
 * so renaming a property does not change the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{

	// Class Classification

	[DataContract()]
	public class Classification
	{
		#region Constructors

		public Classification()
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

		/// <summary>The parentId.</summary>
		[DataMember( Name = @"parentId", EmitDefaultValue = false )]
		public int ParentId
		{
			// A ParentId of 0 is never written, so a record whose parent id is 0 looks the same
			// once serialized as one that has no parent id.
			get;
			set;
		}

		/// <summary>The taxonType.</summary>
		[DataMember( Name = @"taxonType", EmitDefaultValue = false )]
		public string TaxonType
		{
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

		/// <summary>The searchPath.</summary>
		[DataMember( Name = @"searchPath", EmitDefaultValue = false )]
		public string SearchPath
		{
			get;
			set;
		}

		/// <summary>The hasChildren.</summary>
		[DataMember( Name = @"hasChildren", EmitDefaultValue = false )]
		public bool HasChildren
		{
			// A false HasChildren is dropped on output; only true shows up explicitly, and a
			// reader that finds no member gets false.
			get;
			set;
		}

		/// <summary>The dateCreated.</summary>
		[DataMember( Name = @"dateCreated", EmitDefaultValue = false )]
		public string DateCreated
		{
			// Both dates stay as plain strings; nothing here parses them or checks their format.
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

		#endregion
	}
}
