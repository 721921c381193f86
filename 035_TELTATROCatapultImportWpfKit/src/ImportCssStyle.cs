using System.Collections.Generic;
using System.Linq;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class ImportCssStyle
	{
		/// <summary>
		/// Indicates that the import style is a block and can start a new topic.
		/// </summary>
		public bool AllowStartNewTopic { get; set; }

		/// <summary>
		/// Sorts the caller's list in place and returns that same list; null passes through
		/// unchanged.
		/// </summary>
		public virtual List<string> LoadImportCss(List<string> usedImportStyles)
		{
			if (usedImportStyles != null)
			{
				usedImportStyles.Sort();
			}

			return usedImportStyles;
		}

		public virtual List<string> LoadFlareCss(CssComputedStylesheet stylesheet, List<string> supportedTags, DocumentType docType = DocumentType.None)
		{
			return GetFlareStyles(stylesheet, supportedTags, docType);
		}

		//Called by most classes. InlineStyle overrides the standard method
		protected List<string> GetFlareStyles(CssComputedStylesheet stylesheet, List<string> tags, DocumentType docType)
		{
			// Each tag always yields a bare entry. Word documents also get an "(MS Word Style)"
			// variant, and classes are added only when the tag has rules. For example, "p" with
			// class "note" gives "p" and "p.note".
			List<string> styles = new List<string>();
			
			foreach (var tag in tags)
				{
					// add the raw tag
					styles.Add(tag);

					if (docType == DocumentType.Word)
					{
						// support style in tag. Word styles are HTML 5 standard
						styles.Add(tag + ".(MS Word Style)");
					}

					// collect the rules for the tag
					List<CssRulesetItem> rules = new List<CssRulesetItem>();
					// false is passed straight through to CollectRules.
					stylesheet.CollectRules(tag, rules, false);
					if (rules.Count > 0)
					{
						// if there are rules, look for classes
						StringList classes = new StringList();
						stylesheet.CollectClasses(tag, classes);

						// add entires for class names
						foreach (var cs in classes)
						{
							styles.Add(tag + "." + cs);
						}
					}
				}

			// Ordinal-culture string ordering sorts the combined tag and class entries; duplicates
			// across tags are not removed.
			styles = styles.OrderBy(q => q).ToList();
			return styles;
		}
	}
}
