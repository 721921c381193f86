/*
 * Data contracts for two list entries: a recently used document, with its dates, format, resource,
 * shared-link count and access level, and a favorite item with the same kind of data under "item"
 * names plus a class and status. Both carry an index. Every member has EmitDefaultValue false, so
 * null strings and zero numbers are left out when serialized. Dates and format values are kept as
 * strings and never parsed here.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace TELTATRO.MitaFen
{
	/// <summary>
	/// Each member maps to a "document"-prefixed JSON key holding details of the linked document.
	/// </summary>
	[DataContract]
    public class RecentLink
    {
		[DataMember(Name = "class", EmitDefaultValue = false)]
		public string Class { get; set; }

		[DataMember(Name = "id", EmitDefaultValue = false)]
		public int Id { get; set; }

        [DataMember(Name = "documentId", EmitDefaultValue = false)]
		public int DocumentId { get; set; }

		[DataMember(Name = "documentName", EmitDefaultValue = false)]
		public string DocumentName { get; set; }

		[DataMember(Name = "documentCreated", EmitDefaultValue = false)]
		public string DocumentCreated { get; set; }

		[DataMember(Name = "documentUpdated", EmitDefaultValue = false)]
		public string DocumentUpdated { get; set; }

		[DataMember(Name = "documentFormat", EmitDefaultValue = false)]
		public string DocumentFormat { get; set; }

		[DataMember(Name = "documentResource", EmitDefaultValue = false)]
		public string DocumentResource { get; set; }

		/// <summary>
		/// A count of 0 is left out when serialized because of EmitDefaultValue false.
		/// </summary>
		[DataMember(Name = "documentSharedLinkCount", EmitDefaultValue = false)]
		public int DocumentSharedLinkCount { get; set; }

		[DataMember(Name = "documentAccessLevel", EmitDefaultValue = false)]
		public int DocumentAccessLevel { get; set; }

		/// <summary>
		/// Index is an int, so position 0 is left out when serialized, the same as if it were
		/// unset.
		/// </summary>
		[DataMember(Name = "index", EmitDefaultValue = false)]
		public int Index { get; set; }
	}

	/// <summary>
	/// Same shape as RecentLink, but keyed by item rather than document, and with ItemClass and
	/// ItemStatus added.
	/// </summary>
	[DataContract]
	public class Favorite
	{
		[DataMember(Name = "class", EmitDefaultValue = false)]
		public string Class { get; set; }

		[DataMember(Name = "id", EmitDefaultValue = false)]
		public int Id { get; set; }

		[DataMember(Name = "itemId", EmitDefaultValue = false)]
		public int ItemId { get; set; }

		[DataMember(Name = "itemName", EmitDefaultValue = false)]
		public string ItemName { get; set; }

		[DataMember(Name = "itemCreated", EmitDefaultValue = false)]
		public string ItemCreated { get; set; }

		[DataMember(Name = "itemUpdated", EmitDefaultValue = false)]
		public string ItemUpdated { get; set; }

		[DataMember(Name = "itemFormat", EmitDefaultValue = false)]
		public string ItemFormat { get; set; }

		[DataMember(Name = "itemResource", EmitDefaultValue = false)]
		public string ItemResource { get; set; }

		/// <summary>
		/// ItemClass is separate from Class: Class describes this favorite entry, ItemClass the
		/// item it points to.
		/// </summary>
		[DataMember(Name = "itemClass", EmitDefaultValue = false)]
		public string ItemClass { get; set; }

        [DataMember(Name = "itemStatus", EmitDefaultValue = false)]
        public string ItemStatus { get; set; }

        [DataMember(Name = "itemSharedLinkCount", EmitDefaultValue = false)]
        public int ItemSharedLinkCount { get; set; }

        /// <summary>
        /// Access level comes as an int; an access level of 0 is not written back.
        /// </summary>
        [DataMember(Name = "itemAccessLevel", EmitDefaultValue = false)]
		public int ItemAccessLevel { get; set; }

		[DataMember(Name = "index", EmitDefaultValue = false)]
		public int Index { get; set; }
	}
}
