using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Takes back the last change of the focused editor.
    /// </summary>
    public class EditUndoCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(EditUndoCommand), 1, "Undo");
    }

    /// <summary>
    /// Does again the last change taken back.
    /// </summary>
    public class EditRedoCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(EditRedoCommand), 1, "Redo");
    }
}
