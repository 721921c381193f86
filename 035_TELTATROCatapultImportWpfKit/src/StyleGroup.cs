/*
 * Groups a style category and name with its styles and mapped styles. Only the two topic flags
 * send change notifications, through SetProperty; the other properties are plain auto-properties
 * and do not.
 */
using System.Collections.Generic;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class StyleGroup : PropertyChangedBase
	{
		private bool _allowStartNewTopics;
		private bool _startNewTopics;

		public StyleCategory			StyleCategory   { get; set; }

		public string					StyleName       { get; set; }

		public List<string>				Styles          { get; set; }

		public List<MappedStyle>		MappedStyles    { get; set; }

		public bool AllowStartNewTopics
		{
			get => _allowStartNewTopics;
			set => SetProperty(ref _allowStartNewTopics, value);
		}

		public bool StartNewTopics
		{
			get => _startNewTopics;
			set => SetProperty(ref _startNewTopics, value);
		}
	}
}
