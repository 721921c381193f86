/*
 * Describes a federated identity as a data contract: its own id, the owning user id, a status, a
 * locked flag, a provider and an identifier. Each member is omitted on output when it holds its
 * default (null, 0, false), and reads back as that default when absent.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class FederatedIdentity

	[DataContract()]
	public class FederatedIdentity
	{
		#region Constructors

		public FederatedIdentity()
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
			// UserId is distinct from Id. A UserId of 0 is not written.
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
			// A false Locked is dropped on output, so an unlocked identity carries no "locked"
			// member at all.
			get;
			set;
		}

		/// <summary>The provider.</summary>
		[DataMember( Name = @"provider", EmitDefaultValue = false )]
		public string Provider
		{
			get;
			set;
		}

		/// <summary>The identifier.</summary>
		[DataMember( Name = @"identifier", EmitDefaultValue = false )]
		public string Identifier
		{
			get;
			set;
		}

		#endregion
	}
}
