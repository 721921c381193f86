namespace TELTATRO.CloudApiKit.Domain.SourceControl
{
    /// <summary>
    /// This class is responsible for holding the ssh keys required for 
    /// authenticating in the source control repositories.
    /// </summary>
    public class SshKey : Entity
    {
        /// <summary>
        /// Label to tell keys apart.
        /// </summary>
        public string Title { get; set; }
        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }
    }
}
