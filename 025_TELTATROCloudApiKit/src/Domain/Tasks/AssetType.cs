namespace TELTATRO.CloudApiKit.Domain.Tasks
{
    /// <summary>
    /// Tells how to read an asset location.
    /// </summary>
    public enum AssetType
    {
        /// <summary>
        /// This is to be a Local File path
        /// </summary>
        File,

        /// <summary>
        /// This is to be a url
        /// </summary>
        Url
    }
}
