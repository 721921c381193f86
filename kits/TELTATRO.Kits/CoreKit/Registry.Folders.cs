namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The keys below a key, as the settings that keep one key per item read them.
    /// </summary>
    public partial class Registry
    {
        /// <summary>
        /// The names of the keys directly below this one.
        /// </summary>
        public StringList GetFolders()
        {
            return GetSubKeyNames();
        }
    }
}
