/*
 * Carries one issue as a data contract made of a class, a name and a details string. UploadResult
 * uses this type for both its warnings and its errors. Null members are left out on output.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class IssueMessage

	[DataContract()]
	public class IssueMessage
	{
		#region Constructors

		public IssueMessage()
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

		/// <summary>The name.</summary>
		[DataMember( Name = @"name", EmitDefaultValue = false )]
		public string Name
		{
			get;
			set;
		}

		/// <summary>The details.</summary>
		[DataMember( Name = @"details", EmitDefaultValue = false )]
		public string Details
		{
			get;
			set;
		}

		#endregion
	}
}
