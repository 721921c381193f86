/*
 * Holds a username and password pair under the member names "username" and "password". A null
 * member is left out of the output.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class SimpleAuth

	[DataContract()]
	public class SimpleAuth
	{
		#region Constructors

		public SimpleAuth()
		{
		}

		#endregion
		#region Properties

		/// <summary>The username.</summary>
		[DataMember( Name = @"username", EmitDefaultValue = false )]
		public string Username
		{
			get;
			set;
		}

		/// <summary>The password.</summary>
		[DataMember( Name = @"password", EmitDefaultValue = false )]
		public string Password
		{
			get;
			set;
		}

		#endregion
	}
}
