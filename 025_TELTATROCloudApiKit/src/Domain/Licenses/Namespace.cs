namespace TELTATRO.CloudApiKit.Domain.Licenses
{
    /// <summary>
    /// This is the Namespace that is associated with the source control system Gitlab
    /// </summary>
    public class Namespace : Entity
    {
        /// <summary>
        /// The Display Name for the Gitlab.Namespace group
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Credentials for the namespace account; held as plain strings on the entity.
        /// </summary>
        public string Password { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Account name used with Password and Email for this namespace.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The Gitlab.User.Id value
        /// </summary>
        public int GitUserId { get; set; }
    }
}
