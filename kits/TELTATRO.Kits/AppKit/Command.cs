using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A command of the user interface (menu item, button): its title and tooltip. Responders
    /// tell whether they handle it (by its type) and run it.
    /// </summary>
    public abstract partial class Command
    {
        public virtual string MenuTitle => string.Empty;

        public virtual string ToolTipText => string.Empty;
    }

    /// <summary>
    /// A command on its way through the responders: asked whether it is enabled (InUpdate), or
    /// run, with the item it applies to (Argument).
    /// </summary>
    public partial class CommandContext
    {
        public CommandContext(Command command, object argument = null, bool inUpdate = false)
        {
            Command = command;
            Argument = argument;
            InUpdate = inUpdate;
        }

        public Command Command { get; }

        public object Argument { get; set; }

        public bool InUpdate { get; set; }

        public bool Enabled { get; set; }
    }

    /// <summary>
    /// Ends the program.
    /// </summary>
    public class FileExitCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(FileExitCommand), 1, "Exit");

        public override string ToolTipText => StringManager.Get(typeof(FileExitCommand), 2, "Close the program.");
    }
}
