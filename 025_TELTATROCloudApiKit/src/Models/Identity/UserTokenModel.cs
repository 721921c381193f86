using System;

namespace TELTATRO.CloudApiKit.Models.Identity
{
    /// <summary>
    /// The signed-in user's access token and when it expires.
    /// </summary>
    public class UserTokenModel
    {
        public string Token { get; set; }

        public DateTime? ExpiresOn { get; set; }
    }
}
