using System.Collections.Generic;
using System.Collections.Specialized;
using System.ServiceModel;
using TELTATRO.CommonInterfacesKit;

namespace Service.ProcessManager
{
    /// <summary>
    /// The process manager's contract, as 018's client (PMService.IProcessManagerService) calls
    /// it: the pub/sub operations of IPubSubService&lt;IProcessManagerEvents&gt; and the process
    /// operations. The pub/sub ones carry the actions .NET names a generic contract by
    /// ("IPubSubServiceOf_IProcessManagerEvents"): Mono names it otherwise ("IPubSubService`1"),
    /// so they are spelled out here rather than inherited.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IProcessManagerEvents), SessionMode = SessionMode.Required)]
    public interface IProcessManagerService
    {
        [OperationContract(IsInitiating = true, Action = "http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/Subscribe", ReplyAction = "http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/SubscribeResponse")]
        void Subscribe();

        [OperationContract(IsInitiating = false, IsTerminating = true, Action = "http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/Unsubscribe", ReplyAction = "http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/UnsubscribeResponse")]
        void Unsubscribe();

        /// <summary>
        /// Starts the IProcessRunInfo and returns the process id.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Service.ProcessManager.Api.ProcessInfo))]
        [ServiceKnownType(typeof(Service.ProcessManager.Api.ProcessRunInfo))]
        [ServiceKnownType(typeof(ProcessStateType))]
        [ServiceKnownType(typeof(StringDictionary))]
        [ServiceKnownType(typeof(Dictionary<object, object>))]
        [ServiceKnownType(typeof(object[]))]
        int StartProcess(object processInfo);

        /// <summary>
        /// Ends a process this service started.
        /// </summary>
        [OperationContract]
        void KillProcess(int pid);

        /// <summary>
        /// The IProcessInfo of each process this service started that still runs.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Service.ProcessManager.Api.ProcessInfo))]
        [ServiceKnownType(typeof(Service.ProcessManager.Api.ProcessRunInfo))]
        [ServiceKnownType(typeof(ProcessStateType))]
        [ServiceKnownType(typeof(StringDictionary))]
        [ServiceKnownType(typeof(Dictionary<object, object>))]
        [ServiceKnownType(typeof(object[]))]
        object[] GetActiveProcesses();
    }

    /// <summary>
    /// What the service tells its subscribers (018's IProcessManagerServiceCallback).
    /// </summary>
    public interface IProcessManagerEvents
    {
        /// <summary>
        /// A process started (State Starting) or ended (Completing).
        /// </summary>
        [OperationContract(IsOneWay = true)]
        [ServiceKnownType(typeof(Service.ProcessManager.Api.ProcessInfo))]
        [ServiceKnownType(typeof(Service.ProcessManager.Api.ProcessRunInfo))]
        [ServiceKnownType(typeof(ProcessStateType))]
        [ServiceKnownType(typeof(StringDictionary))]
        [ServiceKnownType(typeof(Dictionary<object, object>))]
        [ServiceKnownType(typeof(object[]))]
        void ProcessChanged(object processInfo);
    }
}
