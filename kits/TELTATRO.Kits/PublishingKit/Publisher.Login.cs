namespace TELTATRO.PublishingKit
{
    public partial class Publisher
    {
        /// <summary>
        /// The kind of destination published to ("syndicate").
        /// </summary>
        public string DestinationType { get; set; }

        /// <summary>
        /// The user name (or token name) the login dialog took.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// The password (or token) the login dialog took.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Whether the destination is logged in to with user name and password rather than on the
        /// service's web page.
        /// </summary>
        public bool BasicLogin { get; set; }

        /// <summary>
        /// A publisher for the kind of destination.
        /// </summary>
        public static Publisher Create(string destinationType)
        {
            return new Publisher { DestinationType = destinationType };
        }
    }
}
