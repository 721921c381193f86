namespace TELTATRO.CloudApiKit.Models
{
    /// <summary>
    /// What the login dialog hands back: the provider's token and the publish key.
    /// </summary>
    public class CloudLoginResult
    {
        public string CloudProviderToken { get; set; }

        public string PublishKey { get; set; }
    }
}
