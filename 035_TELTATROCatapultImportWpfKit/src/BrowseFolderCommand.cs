using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Base for commands that open a folder browser; the menu shows an ellipsis.
	/// </summary>
	public class BrowseFolderCommand : Command
	{
		/// <summary>
		/// Title Strings that can be displayed
		/// </summary>
		public override string MenuTitle => "...";
		public override string ToolTipText => S.Get(4, "Browse");
	}
}
