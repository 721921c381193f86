/*
 * Describes one custom attribute as a data contract: class, id, name, type, a values string, a
 * searchable flag and a value string. Every member omits its default on output (null, 0 or false),
 * and an absent member reads back as that default.
 */
using System;
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{

	// Class CustomAttribute

	[DataContract()]
	public class CustomAttribute
	{
		#region Constructors

		public CustomAttribute()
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

		/// <summary>The type.</summary>
		[DataMember( Name = @"type", EmitDefaultValue = false )]
		public string Type
		{
			get;
			set;
		}

		/// <summary>The values.</summary>
		[DataMember( Name = @"values", EmitDefaultValue = false )]
		public string Values
		{
			// Values and Value are separate members with the keys "values" and "value". Both are
			// single strings, and nothing here ties one to the other.
			get;
			set;
		}

		/// <summary>The isSearchable.</summary>
		[DataMember( Name = @"isSearchable", EmitDefaultValue = false )]
		public bool IsSearchable
		{
			// A false IsSearchable is omitted, so "not searchable" and "not sent" are the same on
			// the wire.
			get;
			set;
		}

		/// <summary>The value.</summary>
		[DataMember( Name = @"value", EmitDefaultValue = false )]
		public string Value
		{
			get;
			set;
		}

		#endregion
	}
}
