namespace TELTATRO.AppKit
{
    public partial class Editor
    {
        /// <summary>
        /// The editor that holds this one (a pane's document editor), or null.
        /// </summary>
        public Editor ParentEditor { get; set; }

        /// <summary>
        /// The outermost editor that holds this one (itself when none does).
        /// </summary>
        public Editor RootEditor => ParentEditor?.RootEditor ?? this;
    }
}
