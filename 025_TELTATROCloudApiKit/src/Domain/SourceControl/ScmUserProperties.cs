using TELTATRO.CloudApiKit.Domain.Identity;
using TELTATRO.CloudApiKit.Domain.Licenses;

namespace TELTATRO.CloudApiKit.Domain.SourceControl
{
    /// <summary>
    /// This class is responsible for holidng the information regarding 
    /// the current user for the purpose of accessing
    /// the source contrl repository.
    /// </summary>
    public class ScmUserProperties : Entity
    {
        /// <summary>
        /// The user id is an int here, while most other models use string user ids.
        /// </summary>
        public int UserId { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Key pair used together with Token for repository access.
        /// </summary>
        public SshKey SshKey { get; set; }
    }
}
