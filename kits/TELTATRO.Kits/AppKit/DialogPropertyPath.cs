using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The path of a dialog property; a control named "sync_" + path shows that property.
    /// </summary>
    public partial class DialogPropertyPath : PropertyPath
    {
        public const string SyncPrefix = "sync_";

        public DialogPropertyPath(string path) : base(path)
        {
        }
    }
}
