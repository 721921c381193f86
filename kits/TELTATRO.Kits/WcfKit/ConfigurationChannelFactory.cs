using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;

namespace TELTATRO.WcfKit
{
    /// <summary>
    /// A channel factory for the named client endpoint of the given configuration (its address and
    /// binding), as System.ServiceModel.Configuration's of the same name, which Mono's WCF lacks;
    /// declared in this namespace, it is the one ServiceClientFactory builds.
    /// </summary>
    public class ConfigurationChannelFactory<TChannel> : ChannelFactory<TChannel>
    {
        public ConfigurationChannelFactory(string endpointConfigurationName, Configuration configuration, EndpointAddress remoteAddress)
            : this(ConfiguredEndpoint.Find(configuration, endpointConfigurationName), configuration, remoteAddress)
        {
        }

        private ConfigurationChannelFactory(ChannelEndpointElement endpoint, Configuration configuration, EndpointAddress remoteAddress)
            : base(ConfiguredEndpoint.CreateBinding(configuration, endpoint.Binding, endpoint.BindingConfiguration), remoteAddress ?? new EndpointAddress(endpoint.Address))
        {
            OperationKnownTypesBehavior.Apply(Endpoint);
        }

        public new TChannel CreateChannel()
        {
            return MonoChannelAdapter.Wrap(() => base.CreateChannel(), Endpoint, typeof(IClientChannel));
        }
    }

    /// <summary>
    /// The duplex form of <see cref="ConfigurationChannelFactory{TChannel}"/>.
    /// </summary>
    public class ConfigurationDuplexChannelFactory<TChannel> : DuplexChannelFactory<TChannel>
    {
        public ConfigurationDuplexChannelFactory(object callbackObject, string endpointConfigurationName, EndpointAddress remoteAddress, Configuration configuration)
            : this(callbackObject, ConfiguredEndpoint.Find(configuration, endpointConfigurationName), configuration, remoteAddress)
        {
        }

        private ConfigurationDuplexChannelFactory(object callbackObject, ChannelEndpointElement endpoint, Configuration configuration, EndpointAddress remoteAddress)
            : base(callbackObject, ConfiguredEndpoint.CreateBinding(configuration, endpoint.Binding, endpoint.BindingConfiguration), remoteAddress ?? new EndpointAddress(endpoint.Address))
        {
            OperationKnownTypesBehavior.Apply(Endpoint);
        }

        public new TChannel CreateChannel(InstanceContext callbackInstance)
        {
            return MonoChannelAdapter.Wrap(() => base.CreateChannel(callbackInstance), Endpoint, typeof(IClientChannel), typeof(IDuplexContextChannel));
        }
    }

    /// <summary>
    /// Reads endpoints and bindings out of a configuration's system.serviceModel section.
    /// </summary>
    public static class ConfiguredEndpoint
    {
        public static ChannelEndpointElement Find(Configuration configuration, string endpointConfigurationName)
        {
            var group = ServiceModelSectionGroup.GetSectionGroup(configuration);
            var endpoint = group?.Client.Endpoints.Cast<ChannelEndpointElement>().FirstOrDefault(e => e.Name == endpointConfigurationName);
            if (endpoint == null)
                throw new InvalidOperationException(string.Format("No client endpoint '{0}' in {1}.", endpointConfigurationName, configuration.FilePath));
            return endpoint;
        }

        /// <summary>
        /// A binding of the kind named (netTcpBinding, basicHttpBinding, ...) with the settings of
        /// its named configuration, if one is named.
        /// </summary>
        public static Binding CreateBinding(Configuration configuration, string bindingName, string bindingConfiguration)
        {
            var bindings = ServiceModelSectionGroup.GetSectionGroup(configuration).Bindings;
            BindingCollectionElement collection = bindings.BindingCollections.First(c => c.BindingName == bindingName);
            var binding = (Binding)Activator.CreateInstance(collection.BindingType);
            if (!string.IsNullOrEmpty(bindingConfiguration))
                collection.ConfiguredBindings.First(b => b.Name == bindingConfiguration).ApplyConfiguration(binding);
            return binding;
        }
    }

    /// <summary>
    /// Hands an operation's known types ([ServiceKnownType]) to its message formatter. .NET does
    /// so on its own; Mono's formatter takes them only for Begin/End operations, so that a
    /// parameter typed object cannot carry a data contract there. On Mono this adds them to the
    /// formatter's list of the operation's known types; elsewhere it does nothing.
    /// </summary>
    public class OperationKnownTypesBehavior : IOperationBehavior
    {
        private static readonly FieldInfo MonoOperationKnownTypes = typeof(ServiceHost).Assembly
            .GetType("System.ServiceModel.Dispatcher.BaseMessagesFormatter")?
            .GetField("operation_known_types", BindingFlags.NonPublic | BindingFlags.Instance);

        public static void Apply(ServiceEndpoint endpoint)
        {
            foreach (var operation in endpoint.Contract.Operations)
            {
                if (operation.Behaviors.Find<OperationKnownTypesBehavior>() == null)
                    operation.Behaviors.Add(new OperationKnownTypesBehavior());
            }
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
            AddKnownTypes(clientOperation.Formatter, operationDescription);
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            AddKnownTypes(dispatchOperation.Formatter, operationDescription);
        }

        public void Validate(OperationDescription operationDescription)
        {
        }

        internal static void AddKnownTypes(object formatter, OperationDescription operation)
        {
            if (MonoOperationKnownTypes == null || formatter == null)
                return;
            // Mono's operations hold their formatter in an OperationFormatter.
            formatter = formatter.GetType().GetField("impl", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(formatter) ?? formatter;
            if (!MonoOperationKnownTypes.DeclaringType.IsInstanceOfType(formatter))
                return;
            var knownTypes = (List<Type>)MonoOperationKnownTypes.GetValue(formatter);
            knownTypes.AddRange(operation.KnownTypes.Where(t => !knownTypes.Contains(t)));
        }
    }

    /// <summary>
    /// Mends faults of Mono's WCF client channel; elsewhere the channel is used as it is. Mono's
    /// channel connects when it is made, so it is made on its first call (as .NET opens a channel
    /// then), and a channel that could not be made is tried again on the next call. Mono runs
    /// synchronous and Begin/End operations only: a task-based operation (XxxAsync returning
    /// Task) goes out under its own name, which no service knows, so such a call runs the
    /// contract's synchronous twin (Xxx, same parameters) on the thread pool instead. A Close()
    /// without a timeout waits Mono's one-minute default, not the binding's closeTimeout (which a
    /// duplex channel always waits out), so it is given the binding's. And the callbacks a
    /// duplex channel receives are read without their operations' known types, which are added
    /// here (see OperationKnownTypesBehavior). Every other call goes to the channel as it is.
    /// </summary>
    public class MonoChannelAdapter : RealProxy, IRemotingTypeInfo
    {
        private readonly object _lock = new object();
        private readonly Func<object> _createChannel;
        private readonly ServiceEndpoint _endpoint;
        private readonly Type[] _channelTypes;
        private object _channel;

        private MonoChannelAdapter(Type type, Func<object> createChannel, ServiceEndpoint endpoint, Type[] channelTypes) : base(type)
        {
            _createChannel = createChannel;
            _endpoint = endpoint;
            _channelTypes = new[] { type }.Concat(channelTypes).ToArray();
        }

        /// <summary>
        /// The channel that createChannel makes, on Mono behind an adapter that also passes for
        /// the given channel interfaces (IClientChannel, ...).
        /// </summary>
        public static TChannel Wrap<TChannel>(Func<TChannel> createChannel, ServiceEndpoint endpoint, params Type[] channelTypes)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return createChannel();
            return (TChannel)new MonoChannelAdapter(typeof(TChannel), () => createChannel(), endpoint, channelTypes).GetTransparentProxy();
        }

        private object Channel
        {
            get
            {
                lock (_lock)
                {
                    if (_channel == null)
                    {
                        var channel = _createChannel();
                        AddCallbackKnownTypes(channel, _endpoint.Contract);
                        _channel = channel;
                    }
                    return _channel;
                }
            }
        }

        private static void AddCallbackKnownTypes(object channel, ContractDescription contract)
        {
            const BindingFlags instance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            var realProxy = RemotingServices.GetRealProxy(channel);
            var runtimeChannel = realProxy?.GetType().GetField("channel", instance)?.GetValue(realProxy);
            var runtime = runtimeChannel?.GetType().GetProperty("Runtime", instance)?.GetValue(runtimeChannel) as ClientRuntime;
            if (runtime?.CallbackDispatchRuntime == null)
                return;
            foreach (var operation in runtime.CallbackDispatchRuntime.Operations)
            {
                var description = contract.Operations.FirstOrDefault(o => o.Name == operation.Name);
                if (description != null)
                    OperationKnownTypesBehavior.AddKnownTypes(operation.Formatter, description);
            }
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return _channelTypes.Any(fromType.IsAssignableFrom);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            try
            {
                object result;
                var sync = FindSynchronousTwin(method);
                bool ending = method.DeclaringType == typeof(ICommunicationObject) || method.DeclaringType == typeof(IDisposable);
                if (sync != null)
                {
                    object[] args = call.Args;
                    Func<object> run = () => InvokeChannel(sync, args);
                    result = method.ReturnType == typeof(Task)
                        ? Task.Run(() => { run(); })
                        : typeof(MonoChannelAdapter).GetMethod(nameof(RunTyped), BindingFlags.NonPublic | BindingFlags.Static)
                            .MakeGenericMethod(method.ReturnType.GetGenericArguments()[0]).Invoke(null, new object[] { run });
                }
                else if (ending && _channel == null && method.Name != nameof(ICommunicationObject.Open))
                {
                    // A channel not made yet has nothing to close.
                    result = method.Name == "get_" + nameof(ICommunicationObject.State) ? (object)CommunicationState.Created : null;
                }
                else if (ending && method.Name == nameof(ICommunicationObject.Close) && call.ArgCount == 0)
                {
                    ((ICommunicationObject)Channel).Close(_endpoint.Binding.CloseTimeout);
                    result = null;
                }
                else
                {
                    result = InvokeChannel(method, call.Args);
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, call);
            }
        }

        private static Task<T> RunTyped<T>(Func<object> run)
        {
            return Task.Run(() => (T)run());
        }

        private object InvokeChannel(MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(Channel, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }

        private static MethodInfo FindSynchronousTwin(MethodInfo method)
        {
            if (!typeof(Task).IsAssignableFrom(method.ReturnType) || !method.Name.EndsWith("Async")
                || method.GetCustomAttributes(typeof(OperationContractAttribute), true).Length == 0)
                return null;
            Type result = method.ReturnType == typeof(Task) ? typeof(void) : method.ReturnType.GetGenericArguments()[0];
            Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
            string name = method.Name.Substring(0, method.Name.Length - "Async".Length);
            return new[] { method.DeclaringType }.Concat(method.DeclaringType.GetInterfaces())
                .Select(t => t.GetMethod(name, parameters))
                .FirstOrDefault(m => m != null && m.ReturnType == result);
        }
    }
}
