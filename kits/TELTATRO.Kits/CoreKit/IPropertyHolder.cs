namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Something whose properties can be read and set by path.
    /// </summary>
    public interface IPropertyHolder
    {
        /// <summary>
        /// The property's value, or null when it is not set.
        /// </summary>
        object TryGetProperty(PropertyPath path);

        void SetProperty(PropertyPath path, object value);
    }
}
