namespace TELTATRO.CoreKit
{
    public partial class PropertyBag
    {
        private readonly char _delimiter = '/';

        public PropertyBag()
        {
        }

        /// <summary>
        /// A bag whose paths join their elements with the delimiter: a path given as elements
        /// ("attribute/Name") is kept as "attribute_Name" for '_'.
        /// </summary>
        public PropertyBag(char delimiter)
        {
            _delimiter = delimiter;
        }

        private PropertyPath Key(PropertyPath path)
        {
            return _delimiter == '/' || path?.Path == null || path.Path.IndexOf('/') < 0 ? path : new PropertyPath(path.Path.Replace('/', _delimiter));
        }
    }
}
