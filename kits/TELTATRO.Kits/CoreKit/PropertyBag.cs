using System;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Properties kept by path; every change is announced so that views of a property can follow.
    /// </summary>
    public partial class PropertyBag : IPropertyHolder
    {
        private readonly Dictionary<PropertyPath, object> _values = new Dictionary<PropertyPath, object>();

        public event EventHandler<PropertyPath> PropertyChanged;

        public object this[PropertyPath path]
        {
            get { return TryGetProperty(path); }
            set { SetProperty(path, value); }
        }

        public IEnumerable<PropertyPath> Paths => _values.Keys;

        public bool Contains(PropertyPath path)
        {
            return _values.ContainsKey(Key(path));
        }

        public object TryGetProperty(PropertyPath path)
        {
            // A missing path and a stored null both read as null.
            return _values.TryGetValue(Key(path), out var value) ? value : null;
        }

        public void SetProperty(PropertyPath path, object value)
        {
            // The value is stored under the key that Key gives, and the event carries that same
            // key. Every set raises the event, even when the value is unchanged.
            _values[path = Key(path)] = value;
            PropertyChanged?.Invoke(this, path);
        }
    }
}
