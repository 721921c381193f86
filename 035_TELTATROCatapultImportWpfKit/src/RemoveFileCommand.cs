using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Command that removes the selected source files.
	/// </summary>
	public class RemoveFileCommand : Command
	{
		// Title Strings that can be displayed
		public override string MenuTitle => S.Get(9, "Remove file");
		public override string ToolTipText => S.Get(10, "Remove file");
	}
}
