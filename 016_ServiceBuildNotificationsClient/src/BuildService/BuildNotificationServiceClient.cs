namespace Service.BuildNotifications.Client.BuildService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BuildService.IBuildNotificationService")]
    public interface IBuildNotificationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/Ping", ReplyAction="http://tempuri.org/IBuildNotificationService/PingResponse")]
        bool Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/IncProgress", ReplyAction="http://tempuri.org/IBuildNotificationService/IncProgressResponse")]
        void IncProgress(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int dx);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/IncProgress2", ReplyAction="http://tempuri.org/IBuildNotificationService/IncProgress2Response")]
        void IncProgress2(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int dx);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/SetProgress", ReplyAction="http://tempuri.org/IBuildNotificationService/SetProgressResponse")]
        void SetProgress(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int v, int max);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/SetProgress2", ReplyAction="http://tempuri.org/IBuildNotificationService/SetProgress2Response")]
        void SetProgress2(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int v, int max);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/Log", ReplyAction="http://tempuri.org/IBuildNotificationService/LogResponse")]
        void Log(Service.BuildNotifications.Client.BuildService.NotificationHeader header, Service.BuildNotifications.Client.BuildService.LogData data, TELTATRO.CommonInterfacesKit.LogMessageType messageType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/LogCompileStatus", ReplyAction="http://tempuri.org/IBuildNotificationService/LogCompileStatusResponse")]
        void LogCompileStatus(Service.BuildNotifications.Client.BuildService.NotificationHeader header, string message, TELTATRO.CommonInterfacesKit.LogMessageType messageType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/BuildStart", ReplyAction="http://tempuri.org/IBuildNotificationService/BuildStartResponse")]
        void BuildStart(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/BuildComplete", ReplyAction="http://tempuri.org/IBuildNotificationService/BuildCompleteResponse")]
        void BuildComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header, Service.BuildNotifications.Client.BuildService.BuildStats stats);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/BuildFailed", ReplyAction="http://tempuri.org/IBuildNotificationService/BuildFailedResponse")]
        void BuildFailed(Service.BuildNotifications.Client.BuildService.NotificationHeader header, Service.BuildNotifications.Client.BuildService.BuildStats stats);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/PublishStart", ReplyAction="http://tempuri.org/IBuildNotificationService/PublishStartResponse")]
        void PublishStart(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/PublishComplete", ReplyAction="http://tempuri.org/IBuildNotificationService/PublishCompleteResponse")]
        void PublishComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/PublishFailed", ReplyAction="http://tempuri.org/IBuildNotificationService/PublishFailedResponse")]
        void PublishFailed(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/BatchBuildStarted", ReplyAction="http://tempuri.org/IBuildNotificationService/BatchBuildStartedResponse")]
        void BatchBuildStarted(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/BatchBuildComplete", ReplyAction="http://tempuri.org/IBuildNotificationService/BatchBuildCompleteResponse")]
        void BatchBuildComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/TargetStart", ReplyAction="http://tempuri.org/IBuildNotificationService/TargetStartResponse")]
        void TargetStart(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBuildNotificationService/TargetComplete", ReplyAction="http://tempuri.org/IBuildNotificationService/TargetCompleteResponse")]
        void TargetComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IBuildNotificationServiceChannel : Service.BuildNotifications.Client.BuildService.IBuildNotificationService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class BuildNotificationServiceClient : System.ServiceModel.ClientBase<Service.BuildNotifications.Client.BuildService.IBuildNotificationService>, Service.BuildNotifications.Client.BuildService.IBuildNotificationService {
        
        public BuildNotificationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool Ping() {
            return base.Channel.Ping();
        }
        
        public void IncProgress(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int dx) {
            base.Channel.IncProgress(header, dx);
        }
        
        public void IncProgress2(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int dx) {
            base.Channel.IncProgress2(header, dx);
        }
        
        public void SetProgress(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int v, int max) {
            base.Channel.SetProgress(header, v, max);
        }
        
        public void SetProgress2(Service.BuildNotifications.Client.BuildService.NotificationHeader header, int v, int max) {
            base.Channel.SetProgress2(header, v, max);
        }
        
        public void Log(Service.BuildNotifications.Client.BuildService.NotificationHeader header, Service.BuildNotifications.Client.BuildService.LogData data, TELTATRO.CommonInterfacesKit.LogMessageType messageType) {
            base.Channel.Log(header, data, messageType);
        }
        
        public void LogCompileStatus(Service.BuildNotifications.Client.BuildService.NotificationHeader header, string message, TELTATRO.CommonInterfacesKit.LogMessageType messageType) {
            base.Channel.LogCompileStatus(header, message, messageType);
        }
        
        public void BuildStart(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.BuildStart(header);
        }
        
        public void BuildComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header, Service.BuildNotifications.Client.BuildService.BuildStats stats) {
            base.Channel.BuildComplete(header, stats);
        }
        
        public void BuildFailed(Service.BuildNotifications.Client.BuildService.NotificationHeader header, Service.BuildNotifications.Client.BuildService.BuildStats stats) {
            base.Channel.BuildFailed(header, stats);
        }
        
        public void PublishStart(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.PublishStart(header);
        }
        
        public void PublishComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.PublishComplete(header);
        }
        
        public void PublishFailed(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.PublishFailed(header);
        }
        
        public void BatchBuildStarted(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.BatchBuildStarted(header);
        }
        
        public void BatchBuildComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.BatchBuildComplete(header);
        }
        
        public void TargetStart(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.TargetStart(header);
        }
        
        public void TargetComplete(Service.BuildNotifications.Client.BuildService.NotificationHeader header) {
            base.Channel.TargetComplete(header);
        }
    }
}
