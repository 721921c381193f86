using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class CommandContext
    {
        /// <summary>
        /// Whether the command is shown (set by a responder in the update pass).
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// The menu text a responder gives the command in the update pass.
        /// </summary>
        public string MenuCaption { get; set; }
    }

    /// <summary>
    /// Opens the selected files.
    /// </summary>
    public class FileOpenCommand : Command
    {
        public override string MenuTitle => CoreKit.StringManager.Get(typeof(FileOpenCommand), 1, "Open");
    }

    public class EditMoveUpCommand : Command
    {
        public override string MenuTitle => CoreKit.StringManager.Get(typeof(EditMoveUpCommand), 1, "Move Up");
    }

    public class EditMoveDownCommand : Command
    {
        public override string MenuTitle => CoreKit.StringManager.Get(typeof(EditMoveDownCommand), 1, "Move Down");
    }

    /// <summary>
    /// One shared instance per type.
    /// </summary>
    public static class Singleton
    {
        private static readonly ConcurrentDictionary<Type, object> Instances = new ConcurrentDictionary<Type, object>();

        public static T FromType<T>() where T : class, new()
        {
            return (T)Instances.GetOrAdd(typeof(T), _ => new T());
        }
    }

    /// <summary>
    /// Finds where a command goes next: the responder a control's parents (or its owner form)
    /// make, and the editor that holds a control.
    /// </summary>
    public static partial class CommandRouter
    {
        /// <summary>
        /// The nearest parent of the element that is a responder, or null. Windows Forms controls
        /// are walked by Parent, other elements by a Parent property they have.
        /// </summary>
        public static IResponder FindNextResponder(object element)
        {
            for (object parent = ParentOf(element); parent != null; parent = ParentOf(parent))
            {
                if (parent is IResponder responder)
                    return responder;
            }
            return null;
        }

        /// <summary>
        /// The editor the control is part of: the primary editor of the program.
        /// </summary>
        public static Editor FindEditor(Control control)
        {
            return Application.Shared?.PrimaryEditor;
        }

        private static object ParentOf(object element)
        {
            if (element is Control control)
                return control.Parent;
            return element?.GetType().GetProperty("Parent")?.GetValue(element);
        }
    }
}
