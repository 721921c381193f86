namespace TELTATRO.CloudApiKit.Domain
{
    /// <summary>
    /// Explicit values keep stored settings stable.
    /// </summary>
    public enum DeliveryType
    {
        /// <summary>
        /// In-app notification
        /// </summary>
        Portal = 0,

        /// <summary>
        /// Provider - Client-side email
        /// </summary>
        Email = 1,
    }
}
