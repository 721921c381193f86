/*
 * Holds a context name and an auth token, serialized under the member names "name" and "value".
 * Because EmitDefaultValue is false, a null property is left out of the output.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class AuthResponse

	[DataContract()]
	public class AuthResponse
	{
		#region Constructors

		public AuthResponse()
		{
		}

		#endregion
		#region Properties

		/// <summary>The contextName.</summary>
		[DataMember( Name = @"name", EmitDefaultValue = false )]
		public string ContextName
		{
			get;
			set;
		}

		/// <summary>The authToken.</summary>
		[DataMember( Name = @"value", EmitDefaultValue = false )]
		public string AuthToken
		{
			get;
			set;
		}

		#endregion
	}
}
