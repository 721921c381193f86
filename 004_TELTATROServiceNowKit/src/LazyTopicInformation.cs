/*
 * Extracts a topic's title, locale and attachment links on first access. Each property getter
 * calls Read, which runs an XSLT over the file, passing this object with the namespace urn:snt,
 * and the transform calls back the Register methods. After the first read the path is cleared, so
 * later reads do nothing.
 */
using System.Collections.Generic;

using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.ServiceNowKit
{
	internal class LazyTopicInformation
	{
		public string                Title       { get { Read(); return _title ?? _fileName; } }
		public string                Locale      { get { Read(); return _locale; } }
		public ICollection<string>   Attachments { get { Read(); return _attachments; } }

		private LazyTopicInformation() {}

		public LazyTopicInformation(string topicExtensions, IUrl pathAbsolute)
		{
			_topicExtensions         = topicExtensions;
			_pathAbsolute  = pathAbsolute;
			_fileName      = pathAbsolute.GetFileName();
		}

		private void Read()
		{
			// A null path means the topic has already been read.
			if (_pathAbsolute == null)
			{
				return;
			}

			_attachments    = new HashSet<string>();
			IUrl        output = Url.GenerateTemporary(string.Empty);
			this.Transform(_pathAbsolute, output, s_xslt, new object[] { "urn:snt", this });
			FileSystem.Shared.DeleteFile(output);
			// The set drops duplicate links during the transform, then is copied into a list.
			_attachments    = new List<string>(_attachments);
			_pathAbsolute   = null;
		}

		public void RegisterTitle(string s)
		{
			if (! string.IsNullOrEmpty(s))
			{
				_title = s;
			}
		}

		public void RegisterH1(string s)
		{
			// A heading counts only when no title is set yet, and RegisterTitle overwrites it, so
			// a title beats an h1 in either order.
			if (! string.IsNullOrEmpty(s) && _title == null)
			{
				_title = s;
			}
		}

		public void RegisterLocale(string s)
		{
			if (_locale == null)
			{
				_locale = s;
			}
		}

		public void RegisterLink(string s)
		{
			Url uri  = new Url(s);

			// Keeps only relative, non-anchor links that are neither scripts, style sheets nor
			// topic files.
			if (uri.IsEmpty || uri.IsAnchorName || ! uri.IsRelative || uri.HasExtensionIn(s_exclude))
			{
				return;
			}

			if (uri.HasExtensionIn(_topicExtensions))
			{
				return;
			}

			_attachments.Add(s);
		}

		private static readonly IUrl   s_xslt    = new Url("resources:ServiceNow/Transforms/InformationExtractor.xslt");
		private static readonly string s_exclude = FileExtensions.Union(FileExtensions.JavaScript, FileExtensions.StyleSheet);

		private readonly string _fileName;
		private readonly string _topicExtensions;
		private          IUrl   _pathAbsolute;

		private string                _title;
		private string                _locale;
		private ICollection<string>   _attachments;
	}
}
