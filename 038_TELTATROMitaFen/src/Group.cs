/*
 * Describes a user group as a data contract: class, id, name, description, a group type, four user
 * counts and two date strings. Each member is omitted on output when null or 0, and reads back as
 * that default when absent.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class Group

	[DataContract()]
	public class Group
	{
		#region Constructors

		public Group()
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

		/// <summary>The groupType.</summary>
		[DataMember( Name = @"groupType", EmitDefaultValue = false )]
		public string GroupType
		{
			// GroupType is a free string, and no set of allowed values is enforced here.
			get;
			set;
		}

		/// <summary>The numberOfUsers.</summary>
		[DataMember( Name = @"numberOfUsers", EmitDefaultValue = false )]
		public int NumberOfUsers
		{
			// NumberOfUsers is a plain int supplied by the data. Nothing here relates it to the
			// enabled, unlocked or active counts below.
			get;
			set;
		}

		/// <summary>The numberOfEnabledUsers.</summary>
		[DataMember( Name = @"numberOfEnabledUsers", EmitDefaultValue = false )]
		public int NumberOfEnabledUsers
		{
			// A zero count is not written, so a group with no enabled users carries no
			// "numberOfEnabledUsers" member.
			get;
			set;
		}

		/// <summary>The numberOfUnlockedUsers.</summary>
		[DataMember( Name = @"numberOfUnlockedUsers", EmitDefaultValue = false )]
		public int NumberOfUnlockedUsers
		{
			// The unlocked count follows the same rule: it is written only when nonzero.
			get;
			set;
		}

		/// <summary>The numberOfActiveUsers.</summary>
		[DataMember( Name = @"numberOfActiveUsers", EmitDefaultValue = false )]
		public int NumberOfActiveUsers
		{
			// The active count is likewise omitted at 0 and read back as 0 when missing.
			get;
			set;
		}

		/// <summary>The dateCreated.</summary>
		[DataMember( Name = @"dateCreated", EmitDefaultValue = false )]
		public string DateCreated
		{
			// Both dates are kept as strings with no parsing.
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
