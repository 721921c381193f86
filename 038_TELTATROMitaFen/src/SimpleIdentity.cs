/*
 * Describes a simple identity as a data contract: its id, the owning user id, a status, a locked
 * flag and a username. Null, zero and false members are omitted on output and read back as
 * defaults when absent.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class SimpleIdentity

	[DataContract()]
	public class SimpleIdentity
	{
		#region Constructors

		public SimpleIdentity()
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

		/// <summary>The userId.</summary>
		[DataMember( Name = @"userId", EmitDefaultValue = false )]
		public int UserId
		{
			// UserId is separate from Id and is omitted when 0.
			get;
			set;
		}

		/// <summary>The status.</summary>
		[DataMember( Name = @"status", EmitDefaultValue = false )]
		public string Status
		{
			get;
			set;
		}

		/// <summary>The locked.</summary>
		[DataMember( Name = @"locked", EmitDefaultValue = false )]
		public bool Locked
		{
			// A false Locked is dropped, so an unlocked identity carries no "locked" member.
			get;
			set;
		}

		/// <summary>The username.</summary>
		[DataMember( Name = @"username", EmitDefaultValue = false )]
		public string Username
		{
			get;
			set;
		}

		#endregion
	}
}
