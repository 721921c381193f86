using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class PropertyPath
    {
        /// <summary>
        /// The path of the elements joined by '/' ("variable/Primary/CompanyName").
        /// </summary>
        public PropertyPath(string first, string second, params string[] more) : this(string.Join("/", new[] { first, second }.Concat(more)))
        {
        }

        public string[] Elements => string.IsNullOrEmpty(Path) ? new string[0] : Path.Split('/');

        /// <summary>
        /// The element at the index, or null when the path is shorter.
        /// </summary>
        public string TryGetAt(int index)
        {
            var elements = Elements;
            return index >= 0 && index < elements.Length ? elements[index] : null;
        }
    }
}
