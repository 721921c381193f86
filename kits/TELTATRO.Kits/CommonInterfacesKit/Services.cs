using System.Threading.Tasks;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// A client of a service the application talks to: it connects, and subscribes to the
    /// service's notifications.
    /// </summary>
    public interface IServiceClient
    {
        Task ConnectAsync();

        Task SubscribeAsync();

        Task UnsubscribeAsync();
    }

    /// <summary>
    /// A service the application offers to other programs while it runs.
    /// </summary>
    public interface IServiceHost : System.IDisposable
    {
        /// <summary>
        /// Starts listening; throws when the service's address is taken.
        /// </summary>
        void Open();

        /// <summary>
        /// Stops listening and ends what the service holds.
        /// </summary>
        void Close();
    }
}
