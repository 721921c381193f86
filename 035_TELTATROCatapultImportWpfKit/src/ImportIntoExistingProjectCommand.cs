using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Radio option for importing into an already open project.
	/// </summary>
	public class ImportIntoExistingProjectCommand : ImportIntoProjectOptionCommand
	{
		// Title Strings that can be displayed
		public override string MenuTitle => S.Get(7, "Import into this project:");
	}
}
