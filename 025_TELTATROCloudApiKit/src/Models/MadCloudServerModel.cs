namespace TELTATRO.CloudApiKit.Models
{
    /// <summary>
    /// One cloud server the program can sign in to: its login address and the portal address
    /// template ({0} = the licence's subdomain).
    /// </summary>
    public class MadCloudServerModel
    {
        public string Name { get; set; }

        public string Login { get; set; }

        public string PortalSubdomainTemplate { get; set; }
    }

    /// <summary>
    /// A server together with the subdomain that fills its portal template.
    /// </summary>
    public class MadCloudServerSubdomainModel
    {
        public MadCloudServerSubdomainModel(MadCloudServerModel server)
        {
            Server = server;
        }

        public MadCloudServerModel Server { get; }

        public string Subdomain { get; set; }

        /// <summary>
        /// The portal address for the subdomain; null while there is no subdomain.
        /// </summary>
        public string Portal => Server == null || Subdomain == null ? null : string.Format(Server.PortalSubdomainTemplate, Subdomain);
    }
}
