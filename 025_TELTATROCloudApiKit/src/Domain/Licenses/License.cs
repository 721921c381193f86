namespace TELTATRO.CloudApiKit.Domain.Licenses
{
    using System.Collections.Generic;
    using TELTATRO.CloudApiKit.Domain.Messaging;
    using TELTATRO.CloudApiKit.Domain.Projects;

    /// <summary>
    /// A customer licence with its keys, storage cap, seat groups and source control namespace
    /// link.
    /// </summary>
    public class License : Entity
    {
        /// <summary>
        /// Gets Or Sets License key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or Sets Short License Key
        /// </summary>
        public string ShortKey { get; set; }

        /// <summary>
        /// Gets or Sets Company Name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or Sets Container name
        /// </summary>
        public string ContainerName { get; set; }

        /// <summary>
        /// Gets or Sets VanityBaseUrl Name
        /// </summary>
        public string VanityBaseUrl { get; set; }

        /// <summary>
        /// Gets or Sets Storage size
        /// </summary>
        public long MaxStorageSize { get; set; }

        /// <summary>
        /// Gets or Sets Key Label
        /// </summary>
        public string KeyLabel { get; set; }

        /// <summary>
        /// Gets or sets the namespace ID
        /// </summary>
        public int? NamespaceId { get; set; }

        /// <summary>
        /// Gets or sets the namespace
        /// </summary>
        public Namespace Namespace { get; set; }

        /// <summary>
        /// Gets or Sets License Activation
        /// </summary>
        public LicenseActivationType LicenseActivationStatus { get; set; }

        /// <summary>
        /// Contains Source Control Id as boundaries to indicate the group to which it belongs.
        /// </summary>
        public int SourceControlGroupId { get; set; }

        /// <summary>
        /// Seat groups under this licence; each group caps its own seats through MaxSeats.
        /// </summary>
        public ICollection<LicenseGroup> LicenseGroups { get; set; }

        public ICollection<Project> Projects { get; set; }

        /// <summary>
        /// Teams and projects hang directly off the licence, so deleting a licence touches both
        /// sets.
        /// </summary>
        public ICollection<Team> Teams { get; set; }

        public virtual ICollection<Conversation> Conversations { get; set; }
    }
}
