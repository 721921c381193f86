/*
 * Supplies the localized menu title and tooltip text for a command that adds a folder.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    public class AddFolderCommand : TELTATRO.AppKit.Command
    {
        public override string MenuTitle => S.Get(48, "Add folder");

        public override string ToolTipText => S.Get(49, "Add folder");
    }
}
