using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Command that cancels the wizard.
	/// </summary>
	public class CancelCommand : Command
	{
		// Title Strings that can be displayed
		public override string MenuTitle => S.Get(5, "Cancel");
	}
}
