namespace TELTATRO.CloudApiKit.Domain.Auth
{
    /// <summary>
    /// ClaimValue is a string so it can hold either a licence id or a project id, or an analytics
    /// key Guid.
    /// </summary>
    public class MadClaim
    {
        public int Id { get; set; }

        public string UserId { get; set; }

        public ClaimType ClaimType { get; set; }

        /// <summary>
        /// Can be a License or Project Id
        /// </summary>
        public string ClaimValue { get; set; }
    }
}
