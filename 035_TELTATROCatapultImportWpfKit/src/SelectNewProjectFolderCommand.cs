/*
 * Separate command type for the new project folder, reusing the browse titles.
 */
using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	public class SelectNewProjectFolderCommand : BrowseFolderCommand
	{
	}
}
