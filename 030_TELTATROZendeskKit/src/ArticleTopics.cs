using System;

namespace TELTATRO.ZendeskKit
{
	using CoreKit;

#pragma warning disable CS1591
	/// <summary>
	/// Contains mapped information about source files for publishable to-be-multilingual topics
	/// </summary>
	internal class ArticleTopics
	{
		/// <summary>
		/// The path with "_locale_/segment removed; serves as the key for
		/// article lookup
		/// </summary>
		public Url LocaleFreePath { get; }
		/// <summary>The path to the main series target, currently set as the English path</summary>
		public Url MainPath { get; }
		/// <summary>The locale identifier associated with the main series target, currently English</summary>
		public string MainLocale { get; }
		/// <summary>Locale label and path pairs after English content</summary>
		public (string Locale, Url Path)[] Translations { get; }
		/// <summary>Id of the specified article</summary>
		public ulong? ArticleId { get; set; }

		/// <summary />
		public ArticleTopics(
			string localeFreePath,
			string mainLocale,
			Url mainPath,
			(string Locale, Url Path)[] translations)
		{
			// Translations is never null, so callers can enumerate it without checking.
			LocaleFreePath = new(localeFreePath, UrlParseOptions.None, UriKind.RelativeOrAbsolute);
			MainLocale = mainLocale;
			MainPath = mainPath;
			Translations = translations ?? Array.Empty<(string, Url)>();
		}
	}
#pragma warning restore CS1591
}
