using System;
using System.Threading.Tasks;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The kind of a line the build engine logs.
    /// </summary>
    public enum LogMessageType
    {
        Standard,
        Output,
        Warning,
        Error
    }

    /// <summary>
    /// Who a build notification is about: the build (Id, Guid), the process that runs it, and the
    /// target it builds (within its parent target, for a batch).
    /// </summary>
    public interface IBuildInfo
    {
        int Id { get; }

        Guid Guid { get; }

        int ProcessId { get; }

        string Target { get; }

        string ParentTarget { get; }
    }

    /// <summary>
    /// A service that the application reaches at an address: opened, pinged and closed.
    /// </summary>
    public interface IRemoteServiceProvider
    {
        Task OpenAsync();

        Task<bool> TryOpenAsync();

        Task CloseAsync();

        Task<bool> PingAsync();
    }

    /// <summary>
    /// Where the build engine sends its progress, log lines and build, publish, batch and target
    /// events while it builds.
    /// </summary>
    public interface IBuildNotificationClient
    {
        Task IncProgressAsync(IBuildInfo buildInfo, int dx);

        Task IncProgress2Async(IBuildInfo buildInfo, int dx);

        Task SetProgressAsync(IBuildInfo buildInfo, int v, int max);

        Task SetProgress2Async(IBuildInfo buildInfo, int v, int max);

        Task LogAsync(IBuildInfo buildInfo, LogEntry data, LogMessageType messageType);

        Task LogCompileStatusAsync(IBuildInfo buildInfo, string message, LogMessageType messageType);

        Task BuildStartAsync(IBuildInfo buildInfo);

        Task BuildCompleteAsync(IBuildInfo buildInfo, string outputPath, int buildWarnings, int buildErrors, int ignoredWarnings);

        Task BuildFailedAsync(IBuildInfo buildInfo, string outputPath, int buildWarnings, int buildErrors, int ignoredWarnings);

        Task PublishStartAsync(IBuildInfo buildInfo);

        Task PublishCompleteAsync(IBuildInfo buildInfo);

        Task PublishFailedAsync(IBuildInfo buildInfo);

        Task BatchBuildStartAsync(IBuildInfo buildInfo);

        Task BatchBuildCompleteAsync(IBuildInfo buildInfo);

        Task TargetStartAsync(IBuildInfo buildInfo);

        Task TargetCompleteAsync(IBuildInfo buildInfo);
    }
}
