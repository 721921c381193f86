namespace TELTATRO.CloudApiKit.Models.Identity
{
    /// <summary>
    /// The user as the central store holds them.
    /// </summary>
    public class CentralUser
    {
        public string Id { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Initials { get; set; }

        public CentralAvatarModel Avatar { get; set; }
    }

    /// <summary>
    /// A user's or licence's avatar in the central store.
    /// </summary>
    public class CentralAvatarModel
    {
        public int Id { get; set; }

        public string Url { get; set; }
    }
}
