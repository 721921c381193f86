using TELTATRO.AppKit;

namespace TELTATRO.CatapultImportWpfKit
{
	/// <summary>
	/// Command for discarding import styles.
	/// </summary>
	public class DiscardImportStylesCommand : Command
	{
		// Title Strings that can be displayed
		public override string MenuTitle => S.Get(56, "Discard import styles");
	}
}
