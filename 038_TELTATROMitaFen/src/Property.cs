/*
 * Describes one property value as a data contract with class, id, name, a string value and a
 * numeric value. Null strings and zero numbers are omitted on output.
 */
using System.Runtime.Serialization;

namespace TELTATRO.MitaFen
{
	// Class Property

	[DataContract()]
	public class Property
	{
		#region Constructors

		public Property()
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

		/// <summary>The stringValue.</summary>
		[DataMember( Name = @"stringValue", EmitDefaultValue = false )]
		public string StringValue
		{
			// StringValue and LongValue are both kept and serialized independently; nothing here
			// picks one over the other.
			get;
			set;
		}

		/// <summary>The longValue.</summary>
		[DataMember( Name = @"longValue", EmitDefaultValue = false )]
		public int LongValue
		{
			// LongValue is declared as int, so it holds only values in the Int32 range, and 0 is
			// not written.
			get;
			set;
		}

		#endregion
	}
}
