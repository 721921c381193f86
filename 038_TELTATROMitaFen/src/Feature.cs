/*
 * Describes a feature record as a data contract with class, id, key, name, description and detail.
 * Every member omits its default (null or 0) on output, and absent members read back as defaults.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class Feature

	[DataContract()]
	public class Feature
	{
		#region Constructors

		public Feature()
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

		/// <summary>The key.</summary>
		[DataMember( Name = @"key", EmitDefaultValue = false )]
		public string Key
		{
			// Key and Name are separate strings, and nothing here requires either one to be
			// present or unique.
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

		/// <summary>The detail.</summary>
		[DataMember( Name = @"detail", EmitDefaultValue = false )]
		public string Detail
		{
			get;
			set;
		}

		#endregion
	}
}
