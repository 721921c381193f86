/*
 * Block style whose own AllowStartNewTopic, hiding the base one, starts true.
 */
namespace TELTATRO.CatapultImportWpfKit
{
	public class ImportBlockStyle : ImportCssStyle
	{
		public new bool AllowStartNewTopic { get; set; } = true;
	}
}
