using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public abstract partial class Command
    {
        /// <summary>
        /// The image of the command's button or menu item (a resources: address), or null.
        /// </summary>
        public virtual IUrl ImageUrl => null;

        /// <summary>
        /// The item the command applies to when it is invoked without one.
        /// </summary>
        public object DefaultArgument { get; set; }
    }

    /// <summary>
    /// Opens the file the command is given (its argument).
    /// </summary>
    public class FileOpenThisFileCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(FileOpenThisFileCommand), 1, "Open");
    }
}
