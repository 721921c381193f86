using System.Linq;

namespace TELTATRO.AppKit
{
    public partial class DialogPropertyPath
    {
        /// <summary>
        /// The delimiter of the dialogs' bags: "attribute_Name".
        /// </summary>
        public const char Delimiter = '_';

        /// <summary>
        /// The path of the elements ("attribute", "Name").
        /// </summary>
        public DialogPropertyPath(object[] elements) : base(string.Join("/", elements.Select(e => e.ToString())))
        {
        }
    }
}
