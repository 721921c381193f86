/*
 * Describes a user account as a data contract: id, first and last name, email, status, active,
 * locked and admin flags, and three date strings. Nulls, zeros and false flags are omitted on
 * output and read back as those defaults when absent.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class User

	[DataContract()]
	public class User
	{
		#region Constructors

		public User()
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

		/// <summary>The firstName.</summary>
		[DataMember( Name = @"firstName", EmitDefaultValue = false )]
		public string FirstName
		{
			get;
			set;
		}

		/// <summary>The lastName.</summary>
		[DataMember( Name = @"lastName", EmitDefaultValue = false )]
		public string LastName
		{
			get;
			set;
		}

		/// <summary>The email.</summary>
		[DataMember( Name = @"email", EmitDefaultValue = false )]
		public string Email
		{
			get;
			set;
		}

		/// <summary>The status.</summary>
		[DataMember( Name = @"status", EmitDefaultValue = false )]
		public string Status
		{
			// Status is a free string, kept apart from the Active and Locked flags below; nothing
			// here keeps them consistent.
			get;
			set;
		}

		/// <summary>The active.</summary>
		[DataMember( Name = @"active", EmitDefaultValue = false )]
		public bool Active
		{
			// Active, Locked and IsInAdmins are written only when true, so a user with all three
			// false carries none of these members.
			get;
			set;
		}

		/// <summary>The locked.</summary>
		[DataMember( Name = @"locked", EmitDefaultValue = false )]
		public bool Locked
		{
			get;
			set;
		}

		/// <summary>The isInAdmins.</summary>
		[DataMember( Name = @"isInAdmins", EmitDefaultValue = false )]
		public bool IsInAdmins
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

		/// <summary>The lastLogin.</summary>
		[DataMember( Name = @"lastLogin", EmitDefaultValue = false )]
		public string LastLogin
		{
			// LastLogin is a string like the other dates, and it is omitted when null.
			get;
			set;
		}

		#endregion
	}
}
