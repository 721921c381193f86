/*
 * Separate command type for the existing-project import folder, reusing the browse titles.
 */
using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class SelectExistingProjectImportFolderCommand : BrowseFolderCommand
	{
	}
}
