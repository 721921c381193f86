using System;
using System.Globalization;
using System.Xml;
using TELTATRO.XmlKit;

namespace TELTATRO.ZendeskKit
{
	/// <summary>
	/// Contains data about published topics
	/// </summary>
	public class ZendeskLogEntry
	{
		private ZendeskLogEntry() { }

		/// <summary>Name of the log entry element</summary>
		public const string ElementName = "f";
		/// <summary>Path to _locale_/segment</summary>
		public const string PathAttribute = "p";
		/// <summary>Last known checksum for the file</summary>
		public const string ChecksumAttribute = "c";
		/// <summary>Zendesk internal article id</summary>
		public const string ArticleIdAttribute = "ai";
		/// <summary>Zendesk internal category id</summary>
		public const string CategoryIdAttribute = "ci";

		/// <summary>Path to _locale_/segment</summary>
		public string Path { get; private set; }
		/// <summary>Last known checksum for the file</summary>
		public string Checksum { get; private set; }
		/// <summary>Zendesk internal article id</summary>
		public ulong Id { get; private set; }
		/// <summary>Zendesk internal category id</summary>
		public ulong? CategoryId { get; private set; }

		/// <summary>
		/// Initializes the object
		/// </summary>
		public ZendeskLogEntry(string path, string checksum, ulong id, ulong? categoryId = null)
		{
			Path = path;
			Checksum = checksum;
			Id = id;
			CategoryId = categoryId;
		}

		/// <summary>
		/// Reads a log entry from the node
		/// </summary>
		public static bool TryLoadFrom(XmlNode node, out ZendeskLogEntry entry)
		{
			// Entries without an article id or path are skipped; a present but non-numeric id
			// throws from Convert rather than returning false.
			entry = null;
			var articleId = node.GetAttributeString(ArticleIdAttribute);
			if(string.IsNullOrEmpty(articleId))
			{
				return false;
			}

			var path = node.GetAttributeString( PathAttribute);
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}

			entry = new()
			{
				Path = path,
				Checksum = node.GetAttributeString(ChecksumAttribute),
				Id = Convert.ToUInt64(articleId, CultureInfo.InvariantCulture),
			};

			// Category id is optional; when the attribute is absent it stays null.
			var categoryId = node.GetAttributeString(CategoryIdAttribute);
			if (!string.IsNullOrEmpty(categoryId))
			{
				entry.CategoryId = Convert.ToUInt64(categoryId, CultureInfo.InvariantCulture);
			}

			return true;
		}
	}
}
