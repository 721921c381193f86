using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Command that restores default settings.
	/// </summary>
	public class RestoreDefaultsCommand : Command
	{
		//Title Strings that can be displayed
		public override string MenuTitle => S.Get(11, "Restore defaults");
	}
}
