using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public partial class DialogPropertyPath
    {
        public DialogPropertyPath() : base(string.Empty)
        {
        }

        public DialogPropertyPath(PropertyPath path) : base(path?.Path ?? string.Empty)
        {
        }

        /// <summary>
        /// The path of the elements joined by '/' ("block-style/mc-auto-number-format").
        /// </summary>
        public DialogPropertyPath(string first, params string[] elements) : base(first + (elements.Length > 0 ? "/" + string.Join("/", elements) : string.Empty))
        {
        }

        /// <summary>
        /// Appends an element (build the path before using it as a key).
        /// </summary>
        public void Add(string element)
        {
            Path = string.IsNullOrEmpty(Path) ? element : Path + "/" + element;
        }
    }
}
