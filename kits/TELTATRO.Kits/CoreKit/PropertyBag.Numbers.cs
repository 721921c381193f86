namespace TELTATRO.CoreKit
{
    public partial class PropertyBag
    {
        /// <summary>
        /// The value as text; the default when the bag has none.
        /// </summary>
        public string GetString(string name, string defaultValue)
        {
            return GetString(name) ?? defaultValue;
        }

        /// <summary>
        /// The value as a number; the default when the bag has none or it is not one.
        /// </summary>
        public int GetInt(string name, int defaultValue)
        {
            object value = this[name];
            if (value is int i)
                return i;
            return int.TryParse(value?.ToString(), out int parsed) ? parsed : defaultValue;
        }
    }
}
