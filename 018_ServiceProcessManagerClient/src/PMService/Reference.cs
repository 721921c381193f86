namespace Service.ProcessManager.Client.PMService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PMService.IProcessManagerService", CallbackContract=typeof(IProcessManagerServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IProcessManagerService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/Subscribe", ReplyAction="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/SubscribeResponse")]
        void Subscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/Subscribe", ReplyAction="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/SubscribeResponse")]
        System.Threading.Tasks.Task SubscribeAsync();
        
        [System.ServiceModel.OperationContractAttribute(IsTerminating=true, IsInitiating=false, Action="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/Unsubscribe", ReplyAction="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/UnsubscribeResponse")]
        void Unsubscribe();
        
        [System.ServiceModel.OperationContractAttribute(IsTerminating=true, IsInitiating=false, Action="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/Unsubscribe", ReplyAction="http://tempuri.org/IPubSubServiceOf_IProcessManagerEvents/UnsubscribeResponse")]
        System.Threading.Tasks.Task UnsubscribeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProcessManagerService/StartProcess", ReplyAction="http://tempuri.org/IProcessManagerService/StartProcessResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Service.ProcessManager.Api.ProcessInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Service.ProcessManager.Api.ProcessRunInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TELTATRO.CommonInterfacesKit.ProcessStateType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Specialized.StringDictionary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<object, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int StartProcess(object processInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProcessManagerService/StartProcess", ReplyAction="http://tempuri.org/IProcessManagerService/StartProcessResponse")]
        System.Threading.Tasks.Task<int> StartProcessAsync(object processInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProcessManagerService/KillProcess", ReplyAction="http://tempuri.org/IProcessManagerService/KillProcessResponse")]
        void KillProcess(int pid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProcessManagerService/KillProcess", ReplyAction="http://tempuri.org/IProcessManagerService/KillProcessResponse")]
        System.Threading.Tasks.Task KillProcessAsync(int pid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProcessManagerService/GetActiveProcesses", ReplyAction="http://tempuri.org/IProcessManagerService/GetActiveProcessesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Service.ProcessManager.Api.ProcessInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Service.ProcessManager.Api.ProcessRunInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TELTATRO.CommonInterfacesKit.ProcessStateType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Specialized.StringDictionary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<object, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object[] GetActiveProcesses();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProcessManagerService/GetActiveProcesses", ReplyAction="http://tempuri.org/IProcessManagerService/GetActiveProcessesResponse")]
        System.Threading.Tasks.Task<object[]> GetActiveProcessesAsync();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IProcessManagerServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IProcessManagerService/ProcessChanged")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Service.ProcessManager.Api.ProcessInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Service.ProcessManager.Api.ProcessRunInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TELTATRO.CommonInterfacesKit.ProcessStateType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Specialized.StringDictionary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<object, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void ProcessChanged(object processInfo);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProcessManagerServiceClient : System.ServiceModel.DuplexClientBase<IProcessManagerService>, IProcessManagerService {
        
        public ProcessManagerServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }

        public ProcessManagerServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public void Subscribe() {
            base.Channel.Subscribe();
        }

        public ProcessManagerServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ProcessManagerServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ProcessManagerServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }

        public System.Threading.Tasks.Task SubscribeAsync() {
            return base.Channel.SubscribeAsync();
        }
        
        public void Unsubscribe() {
            base.Channel.Unsubscribe();
        }
        
        public System.Threading.Tasks.Task UnsubscribeAsync() {
            return base.Channel.UnsubscribeAsync();
        }
        
        public int StartProcess(object processInfo) {
            return base.Channel.StartProcess(processInfo);
        }
        
        public System.Threading.Tasks.Task<int> StartProcessAsync(object processInfo) {
            return base.Channel.StartProcessAsync(processInfo);
        }
        
        public void KillProcess(int pid) {
            base.Channel.KillProcess(pid);
        }
        
        public System.Threading.Tasks.Task KillProcessAsync(int pid) {
            return base.Channel.KillProcessAsync(pid);
        }
        
        public object[] GetActiveProcesses() {
            return base.Channel.GetActiveProcesses();
        }
        
        public System.Threading.Tasks.Task<object[]> GetActiveProcessesAsync() {
            return base.Channel.GetActiveProcessesAsync();
        }
    }
}
