using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// A destination provider that logs in with credentials the user types or the host supplies.
    /// </summary>
    public interface ILoginProvider
    {
        string Domain { get; set; }
        string User { get; set; }
        string Password { get; set; }
        bool AllowAnonymousLogin { get; }
        bool AnonymousLogin { get; set; }
        IUrl ServerUrl { get; }
        string Directory { get; }
        string CredentialDirectory { get; }
        object AuthenticationType { get; set; }

        void SupplyCredential(IUrl ctx, string usr, string pw);

        void SupplyCredential(IUrl ctx, string dom, string usr, string pw);
    }
}
