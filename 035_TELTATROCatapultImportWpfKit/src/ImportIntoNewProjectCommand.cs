using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Radio option for importing into a newly created project.
	/// </summary>
	public class ImportIntoNewProjectCommand : ImportIntoProjectOptionCommand
	{
		// Title Strings that can be displayed
		public override string MenuTitle => S.Get(8, "Import into a new project:");
	}
}
