namespace TELTATRO.ZendeskKit
{
	using DataContract = System.Runtime.Serialization.DataContractAttribute;

	/// <summary>Provides an article detail without an object dependency</summary>
	public interface IArticle
	{
		/// <summary>
		///  The unique immutable identifier of the article.
		/// </summary>
		ulong? Id { get; set; }

		/// <summary>
		/// The article title
		/// </summary>
		string Title { get; set; }

		/// <summary>
		/// The source locale of the article
		/// </summary>
		System.Globalization.CultureInfo Locale { get; set; }

		/// <summary>
		/// The url of the article
		/// </summary>
		string HtmlUrl { get; set; }
	}

	/// <summary>Provides a delegate to interrupt for CreateArticleSnapshot</summary>
	public delegate void WaitTimeRequired();
}
