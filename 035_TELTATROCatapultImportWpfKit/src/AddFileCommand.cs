using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Command that adds source files to the import list.
	/// </summary>
	public class AddFileCommand : Command
	{
		// Title Strings that can be displayed
		public override string MenuTitle => S.Get(2, "Add file");
		public override string ToolTipText => S.Get(3, "Add file");
	}
}
