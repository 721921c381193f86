/*
 * Separate command type for stylesheet selection, reusing the browse titles.
 */
using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class SelectStylesheetCommand : BrowseFolderCommand
	{
	}
}
