/*
 * Describes one permission entry as a data contract. It links an owner (id, name parts and class)
 * to an item (id, name and class) with a level and an expanded level. Every member omits its
 * default (null or 0) on output and reads back as that default when absent.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class Permission

	[DataContract()]
	public class Permission
	{
		#region Constructors

		public Permission()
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

		/// <summary>The level.</summary>
		[DataMember( Name = @"level", EmitDefaultValue = false )]
		public int Level
		{
			// Level and ExpandedLevel are separate ints with no range or relation enforced here. A
			// level of 0 is not written.
			get;
			set;
		}

		/// <summary>The expandedLevel.</summary>
		[DataMember( Name = @"expandedLevel", EmitDefaultValue = false )]
		public int ExpandedLevel
		{
			get;
			set;
		}

		/// <summary>The ownerId.</summary>
		[DataMember( Name = @"ownerId", EmitDefaultValue = false )]
		public int OwnerId
		{
			// OwnerId 0 is omitted, and the owner name fields are independent strings that may
			// each be present or absent.
			get;
			set;
		}

		/// <summary>The ownerName.</summary>
		[DataMember( Name = @"ownerName", EmitDefaultValue = false )]
		public string OwnerName
		{
			get;
			set;
		}

		/// <summary>The ownerFirstName.</summary>
		[DataMember( Name = @"ownerFirstName", EmitDefaultValue = false )]
		public string OwnerFirstName
		{
			get;
			set;
		}

		/// <summary>The ownerLastName.</summary>
		[DataMember( Name = @"ownerLastName", EmitDefaultValue = false )]
		public string OwnerLastName
		{
			get;
			set;
		}

		/// <summary>The ownerClass.</summary>
		[DataMember( Name = @"ownerClass", EmitDefaultValue = false )]
		public string OwnerClass
		{
			// OwnerClass and ItemClass are free strings that record the class of each side.
			// Nothing here checks them against known values.
			get;
			set;
		}

		/// <summary>The itemId.</summary>
		[DataMember( Name = @"itemId", EmitDefaultValue = false )]
		public int ItemId
		{
			// ItemId 0 is omitted, so an entry for item 0 serializes without an "itemId" member.
			get;
			set;
		}

		/// <summary>The itemName.</summary>
		[DataMember( Name = @"itemName", EmitDefaultValue = false )]
		public string ItemName
		{
			get;
			set;
		}

		/// <summary>The itemClass.</summary>
		[DataMember( Name = @"itemClass", EmitDefaultValue = false )]
		public string ItemClass
		{
			get;
			set;
		}

		#endregion
	}
}
