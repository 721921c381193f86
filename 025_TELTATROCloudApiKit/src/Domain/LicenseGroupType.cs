namespace TELTATRO.CloudApiKit.Domain
{
    /// <summary>
    /// The integer values are shared with outside classes, so neither reorder nor insert.
    /// </summary>
    public enum LicenseGroupType
    {
        ContributorReviewer,

        /// <summary>
        /// Represents Pro. Don't change the integer value, it must match the apex classes!
        /// </summary>
        Author,

        /// <summary>
        /// Represents Team. Don't change the integer value, it must match the apex classes!
        /// </summary>
        Admin
    }
}
