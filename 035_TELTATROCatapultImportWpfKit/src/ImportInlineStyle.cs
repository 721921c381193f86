/*
 * Builds the base class's sorted tag and class style list, then appends an empty entry, which
 * always ends up last.
 */
using System.Collections.Generic;
using TELTATRO.CssKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class ImportInlineStyle : ImportCssStyle
	{
		public override List<string> LoadFlareCss(CssComputedStylesheet stylesheet, List<string> supportedTags, DocumentType docType = DocumentType.None)
		{
			var styles = GetFlareStyles(stylesheet, supportedTags, docType);
			styles.Add(string.Empty);
			return styles;
		}
	}
}
