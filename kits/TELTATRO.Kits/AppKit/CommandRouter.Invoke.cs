using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public static partial class CommandRouter
    {
        /// <summary>
        /// Runs the command in the editor (with the argument, or the command's default one);
        /// false when the editor does not handle it.
        /// </summary>
        public static bool TryInvoke(Editor editor, object sender, Command command, object argument = null)
        {
            return editor != null && editor.OnCommand(new CommandContext(command, argument ?? command.DefaultArgument));
        }

        /// <summary>
        /// Ends the edits open in the grids of the program's windows, keeping what was typed.
        /// </summary>
        public static void EndEditing()
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                foreach (var grid in Dialog.Descendants<DataGridView>(form))
                {
                    if (grid.IsCurrentCellInEditMode)
                        grid.EndEdit();
                }
            }
        }
    }

    public partial class Editor
    {
        /// <summary>
        /// Runs the editor's commands: opening a file (FileOpenThisFileCommand with its Url).
        /// </summary>
        public virtual bool OnCommand(CommandContext cc)
        {
            if (cc.Command is FileOpenThisFileCommand && cc.Argument is IUrl url)
            {
                if (!cc.InUpdate)
                    Open(url);
                return true;
            }
            return false;
        }
    }
}
