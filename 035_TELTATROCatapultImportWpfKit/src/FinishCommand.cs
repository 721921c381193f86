using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Command that completes the import wizard.
	/// </summary>
	public class FinishCommand : Command
	{
		// Title Strings that can be displayed
		public override string MenuTitle => S.Get(6, "Finish");
	}
}
