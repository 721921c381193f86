using TELTATRO.CoreKit;

namespace TELTATRO.ZendeskKit
{
	/// <summary>
	/// Describes the source document we use to generate item TOCs
	/// </summary>
	public enum SourceType
	{
		/// <summary>English article</summary>
		Article,

		/// <summary>
		/// Section, a container for articles
		/// </summary>
		Section,

		/// <summary>
		/// Category, a collection of Sections and root articles
		/// </summary>
		Category
	}
}
