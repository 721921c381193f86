/*
 * Describes a label as a data contract with class, id, guid and name. A null string or a zero id
 * is omitted when written, and absent members read back as defaults.
 */
using System;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{

	// Class Label

	[DataContract()]
	public class Label
	{
		#region Constructors

		public Label()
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
			// An Id of 0 is not written, so a label identified only by Guid serializes without any
			// "id" member.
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

		#endregion
	}
}
