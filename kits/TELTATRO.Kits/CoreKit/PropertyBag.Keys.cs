using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    public partial class PropertyBag
    {
        /// <summary>
        /// The paths the bag holds a value for (null values too).
        /// </summary>
        public ICollection<PropertyPath> Keys => _values.Keys;
    }
}
