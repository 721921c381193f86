using System.Configuration;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace TELTATRO.WcfKit
{
    public class ServiceClientFactory
    {
        /// <summary>
        /// Creates an executing assembly WCF channel with the solution app.config file provided "configName" as configuration.
        /// </summary>
        /// <typeparam name="T">The type of the WCF channel to build.</typeparam>
        /// <param name="configName">A configuration name in the app.config file that describes the WCF protocol.</param>
        /// <param name="assembly">The assembly from which the app.config should be inferred. Set same assembly running. use GetCurrentAssembly().</param>
        /// <param name="uri">
        /// Use this param to override the endpoint configured in app.config.
        /// In cases where the remote service is renamed or moved from one machine to another.
        /// </param>
        /// <returns>
        /// The WCF C# client to be passed to the primary business logic which will consume the service and make use of this client.
        /// </returns>
        public static T CreateServiceClient<T>(string configName , Assembly assembly, string uri = null)
        {
            // The configuration comes from the given assembly's own config file, not the host
            // process's, so a library can carry its own endpoint settings.
            var channelFactory = new ConfigurationChannelFactory<T>(configName, GetAssemblyConfig(assembly), GetEndpointAddress(uri));
            return channelFactory.CreateChannel();
        }

        /// <summary>
        /// GetCallingAssembly is evaluated here, so the config file belongs to whoever called this
        /// method; wrapping this overload in another helper would change which file is read.
        /// </summary>
        public static T CreateServiceClient<T>(string configName ,string uri = null)
        {
            var channelFactory = new ConfigurationChannelFactory<T>(configName, GetAssemblyConfig(Assembly.GetCallingAssembly()), GetEndpointAddress(uri));
            return channelFactory.CreateChannel();
        }

        public static T CreateDuplexServiceClient<T>(string configName,
            InstanceContext callbackInstance, Assembly assembly, string uri = null) 
        {
            var channelFactory = new ConfigurationDuplexChannelFactory<T>(callbackInstance, configName,
                GetEndpointAddress(uri), GetAssemblyConfig(assembly));
            // A duplex channel needs the callback instance both on the factory and when the
            // channel is created, so incoming callbacks reach it.
            return channelFactory.CreateChannel(callbackInstance);
        }

        public static T CreateDuplexServiceClient<T>(string configName,
            InstanceContext callbackInstance, string uri = null)
        {
            var channelFactory = new ConfigurationDuplexChannelFactory<T>(callbackInstance, configName,
                GetEndpointAddress(uri), GetAssemblyConfig(Assembly.GetCallingAssembly()));
            return channelFactory.CreateChannel(callbackInstance);
        }

        private static Configuration GetAssemblyConfig(Assembly assembly)
        {
            // The assembly's Location names the file, so assemblies without a file on disk, such
            // as ones loaded from bytes, give an empty location.
            return ConfigurationManager.OpenExeConfiguration(assembly.Location);
        }

        private static EndpointAddress GetEndpointAddress(string uri)
        {
            if (uri == null)
            {
                // Null keeps the endpoint address from the configuration.
                return null;
            }

            return new EndpointAddress(uri);
        }
    }
}
