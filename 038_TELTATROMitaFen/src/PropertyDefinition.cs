/*
 * Describes a property definition as a data contract: the item class it applies to, a property
 * type, string and numeric defaults, a link class and a choice-values string. Nulls and zeros are
 * omitted on output and read back as defaults when absent.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class PropertyDefinition

	[DataContract()]
	public class PropertyDefinition
	{
		#region Constructors

		public PropertyDefinition()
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

		/// <summary>The itemClass.</summary>
		[DataMember( Name = @"itemClass", EmitDefaultValue = false )]
		public string ItemClass
		{
			get;
			set;
		}

		/// <summary>The propertyType.</summary>
		[DataMember( Name = @"propertyType", EmitDefaultValue = false )]
		public string PropertyType
		{
			// PropertyType is a free string, and nothing here ties it to which default member is
			// filled.
			get;
			set;
		}

		/// <summary>The defaultString.</summary>
		[DataMember( Name = @"defaultString", EmitDefaultValue = false )]
		public string DefaultString
		{
			get;
			set;
		}

		/// <summary>The defaultLong.</summary>
		[DataMember( Name = @"defaultLong", EmitDefaultValue = false )]
		public int DefaultLong
		{
			// DefaultLong is an int, and a default of 0 is not written, so it cannot be told apart
			// from no numeric default.
			get;
			set;
		}

		/// <summary>The linkClass.</summary>
		[DataMember( Name = @"linkClass", EmitDefaultValue = false )]
		public string LinkClass
		{
			get;
			set;
		}

		/// <summary>The choiceValues.</summary>
		[DataMember( Name = @"choiceValues", EmitDefaultValue = false )]
		public string ChoiceValues
		{
			// ChoiceValues is one string, with no splitting into separate choices here.
			get;
			set;
		}

		#endregion
	}
}
