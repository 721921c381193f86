namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Reading and writing a bag's values by name, as the wizards pass their settings.
    /// </summary>
    public partial class PropertyBag
    {
        public object this[string name]
        {
            get { return this[new PropertyPath(name)]; }
            set { this[new PropertyPath(name)] = value; }
        }

        /// <summary>
        /// The value as text; null when the bag has no such value.
        /// </summary>
        public string GetString(string name)
        {
            return this[name]?.ToString();
        }

        /// <summary>
        /// The value as a boolean ("true"/"false" in any case, or a bool); the default when the
        /// bag has none or it is not one.
        /// </summary>
        public bool GetBoolean(string name, bool defaultValue)
        {
            object value = this[name];
            if (value is bool b)
                return b;
            return bool.TryParse(value?.ToString(), out bool parsed) ? parsed : defaultValue;
        }
    }
}
