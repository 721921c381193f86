/*
 * Reads a topic file's title and locale lazily: nothing is read until Title or Locale is first
 * requested. Read runs an XSLT over the file and passes the instance as an extension object under
 * "urn:zft", so the stylesheet reports values by calling the Register methods. When nothing is
 * reported, Title falls back to the file name and Locale to the fallback locale. LocalTopicData
 * pairs a file checksum with such metadata.
 */
using System;

namespace TELTATRO.ZendeskKit
{
	using CoreKit;
	using XmlKit;

#pragma warning disable CS1591
	public class LazyTopicMetadata
	{
		private readonly string _fileName;
		private readonly string _fallbackLocale;
		private IUrl _pathAbsolute;
		private string _title;
		private string _locale;

		public string Title
		{
			get
			{
				Read();
				return _title ?? _fileName;
			}
		}

		public string Locale
		{
			get
			{
				Read();
				return _locale ?? _fallbackLocale;
			}
		}

		private LazyTopicMetadata() { }
		public LazyTopicMetadata(IUrl pathAbsolute, string fallbackLocale)
		{
			_pathAbsolute = pathAbsolute;
			_fileName = pathAbsolute.GetFileName();
			_fallbackLocale = fallbackLocale;
		}

		private void Read()
		{
			if (_pathAbsolute is null)
			{
				return;
			}

			// Prevent re-entry
			var collection = _pathAbsolute;
			_pathAbsolute = null;

			if (!collection.DoesFileExist())
			{
				return;
			}

			// Output goes to a temporary file only because Transform needs a target; the values
			// arrive through the callbacks, and the file is deleted in finally.
			var resultsUrl = Url.GenerateTemporary(string.Empty);
			try
			{
				// Transform the file
				this.Transform(
					collection,
					resultsUrl,
					s_xslt,
					new[] { new object[] { "urn:zft", this } });
			}
			catch (Exception)
			{
			}
			finally
			{
				FileSystem.Shared.DeleteFile(resultsUrl);
			}
		}

		private static readonly IUrl s_xslt = new Url("resources:Zendesk/Transforms/InformationExtractor.xslt", UrlParseOptions.None, UriKind.RelativeOrAbsolute);

		public void RegisterTitle(string s)
		{
			if (!string.IsNullOrWhiteSpace(s))
			{
				_title = s;
			}
		}

		public void RegisterH1(string s)
		{
			// An H1 only fills an empty title, while RegisterTitle always overwrites, so a title
			// element wins whatever order the two are reported in.
			if (!string.IsNullOrWhiteSpace(s) && _title is null)
			{
				_title = s;
			}
		}

		public void RegisterLocale(string s)
		{
			if (!string.IsNullOrWhiteSpace(s) && _locale is null)
			{
				// The first non-blank locale wins and is normalized, for example " EN-US " becomes
				// "en-us".
				_locale = s.ToLowerInvariant().Trim();
			}
		}

	}

	/// <summary>
	/// Metadata for topic HTMLs loaded when scanning for changes
	/// </summary>
	public class LocalTopicData
	{
		/// <summary>
		/// The checksum of the current local file
		/// </summary>
		public string Checksum { get; }

		/// <summary>
		/// The local HTML file metadata (title, locale)
		/// </summary>
		public LazyTopicMetadata Metadata { get; }

		private LocalTopicData() { }

		/// <summary>
		/// Initializes the instance object
		/// </summary>
		public LocalTopicData(string checksum, IUrl fullPath, string fallbackLocale)
		{
			Checksum = checksum;
			Metadata = new(fullPath, fallbackLocale);
		}
	}
#pragma warning restore CS1591
}
