/*
 * Sends build progress, log and lifecycle events to a remote build notification service over WCF,
 * and picks the binding from the scheme of the address. OpenAsync or TryOpenAsync must run first:
 * they create and open the shared proxy in mClient and set mIsServiceAvailable, and CloseAsync
 * clears both. Each event method checks those two fields and the channel state. It then either
 * does nothing, or turns its arguments into NotificationHeader, LogData or BuildStats contracts
 * and calls the proxy synchronously. PingAsync is the only path that reopens a faulted channel,
 * and every Task-returning method completes synchronously.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using System.ServiceModel.Channels;
using System.ServiceModel.Discovery;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using Service.BuildNotifications.Client.BuildService;

namespace Service.BuildNotifications.Client
{
  /// <summary>
  /// Implements a client which uses the WCF service.
  /// </summary>
  public class BuildNotificationWcfClient : IBuildNotificationClient, IRemoteServiceProvider, IDisposable
  {
    /// <summary>
    /// Endpoint address passed to the constructor; OpenAsync reads it twice, once for its scheme
    /// and once as the WCF endpoint.
    /// </summary>
    private string mAddress;
    /// <summary>
    /// Proxy to the service; null before OpenAsync assigns it and after CloseAsync.
    /// </summary>
    private BuildNotificationServiceClient mClient = null;

    /// <summary>
    /// Set only after Open returns, and cleared by CloseAsync and by a failed Ping. Together with a
    /// null or faulted mClient, a false value makes the event methods skip their calls.
    /// </summary>
    private bool mIsServiceAvailable = false;

    /// <summary>
    /// Exception caught by the last failed TryOpenAsync; a later successful open leaves it
    /// unchanged.
    /// </summary>
    public Exception OpenError { get; set; }

    public BuildNotificationWcfClient(
      string remoteAddress)
    {
      this.mAddress = remoteAddress;
    }

    /// <summary>
    /// Releases nothing; only CloseAsync closes or aborts the proxy.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Creates a notification header.
    /// </summary>
    /// <param name="buildInfo">The build info.</param>
    private NotificationHeader CreateHeader(IBuildInfo buildInfo)
    {
      // Copies five identifying fields of the build into the wire header, with ProcessId mapped to
      // ProcessID; each event call builds a fresh header.
      return new NotificationHeader
      {
        Id = buildInfo.Id,
        Guid = buildInfo.Guid,
        ProcessID = buildInfo.ProcessId,
        Target = buildInfo.Target,
        ParentTarget = buildInfo.ParentTarget
      };
    }

    /// <summary>
    /// Creates the build statistics.
    /// </summary>
    /// <param name="outputPath">The output path.</param>
    /// <param name="buildWarnings">The number of warnings.</param>
    /// <param name="buildErrors">The number of errors.</param>
    /// <param name="ignoredWarnings">The number of ignored warnings.</param>
    public BuildStats CreateBuildStats(
      string outputPath,
      int buildWarnings,
      int buildErrors,
      int ignoredWarnings)
    {
      // Counts pass through unchecked, so the service receives them exactly as given.
      return new BuildStats
      {
        OutputPath = outputPath,
        Warnings = buildWarnings,
        Errors = buildErrors,
        IgnoredWarnings = ignoredWarnings
      };
    }

    /// <summary>
    /// Copies nine LogEntry fields one-to-one into the LogData contract sent by LogAsync.
    /// </summary>
    private LogData CreateLogData(LogEntry e)
    {
      return new LogData
      {
        CharIndex = e.CharIndex,
        CharLength = e.CharLength,
        ErrorID = e.ErrorID,
        File = e.File,
        LineIndex = e.LineIndex,
        LongMessage = e.LongMessage,
        Message = e.Message,
        Subsystem = e.Subsystem,
        Target = e.Target
      };
    }

    #region Service Management

    /// <summary>
    /// Opens the connection to the build service.
    /// </summary>
    public Task OpenAsync()
    {
      Binding b = null;
      var url = new Url(
        this.mAddress,
        UrlParseOptions.None,
        UriKind.RelativeOrAbsolute);

      // String.Equals is an exact, case-sensitive match: "http" selects BasicHttpBinding, "https"
      // selects WSHttpBinding with transport (TLS) security, and any other scheme, including
      // "HTTP" or net.pipe, falls through to NetNamedPipeBinding.
      if (url.Scheme.Equals("http"))
      {
        b = new BasicHttpBinding();
      }
      else if (url.Scheme.Equals("https"))
      {
        b = new WSHttpBinding(SecurityMode.Transport);
      }
      else
      {
        b = new NetNamedPipeBinding();
      }

      // The raw address string, not the parsed Url, becomes the endpoint address.
      this.mClient = new BuildNotificationServiceClient(
        b,
        new EndpointAddress(this.mAddress));

      // Open is synchronous and throws on failure, so the flag below is not set; TryOpenAsync then
      // calls CloseAsync to discard the unopened proxy.
      this.mClient.Open();

      this.mIsServiceAvailable = true;

      return Task.CompletedTask;
    }

    public async Task<bool> TryOpenAsync()
    {
      try
      {
        // OpenAsync throws before any await happens, so its exception is still caught here.
        await OpenAsync();
        return true;
      }
      catch(Exception x)
      {
        // Records the error and then closes, so mClient ends null and the flag false, and the
        // event methods do nothing.
        this.OpenError = x;
        await CloseAsync();
        return false;
      }
    }
    /// <summary>
    /// Closes the connection to the build service.
    /// </summary>
    public Task CloseAsync()
    {
      // A repeated call finds mClient null and only resets the flag.
      if (this.mClient != null)
      {
        try
        {
          this.mClient.Close();
        }
        catch
        {
          // Close throws when the channel is faulted or the graceful shutdown fails; Abort tears
          // it down at once, so the fields below are still reset.
          this.mClient.Abort();
        }
      }

      this.mClient = null;
      this.mIsServiceAvailable = false;

      return Task.CompletedTask;
    }

    /// <summary>
    /// Asks UDP WS-Discovery for one endpoint that implements IBuildNotificationService and waits
    /// at most 1000 ms; the result is true if any endpoint answered.
    /// </summary>
    private bool IsServiceRunning()
    {
      using (var client = new DiscoveryClient(new UdpDiscoveryEndpoint()))
      {
        var criteria = new FindCriteria(typeof(IBuildNotificationService));
        criteria.MaxResults = 1;
        criteria.Duration = TimeSpan.FromMilliseconds(1000);
        return client.Find(criteria).Endpoints.Count > 0;
      }
    }

    /// <summary>
    /// Returns a value indicating whether the service is available.
    /// </summary>
    public async Task<bool> PingAsync()
    {
      // With no proxy it returns false. With a faulted proxy it tries to reopen and returns false
      // if that fails. With a proxy that is open but flagged unavailable it returns false without
      // retrying. Otherwise it pings.
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        if (this.mClient != null &&
            this.mClient.State == CommunicationState.Faulted)
        {
          // TryOpenAsync builds a new proxy in place of the faulted one and, on success, sets the
          // flag so the ping below runs.
          if (!await TryOpenAsync())
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }

      try
      {
        // Returns the service's own answer, so false can also come from a reply while the flag
        // stays true.
        return this.mClient.Ping();
      }
      catch
      {
        // Later event methods now skip their sends, and unless the channel has faulted, later
        // PingAsync calls return false without retrying until the client is opened again.
        this.mIsServiceAvailable = false;
        return false;
      }
    }
    #endregion

    #region Events

    /// <summary>
    /// Every event method shares this guard: with no proxy, a faulted channel or the flag cleared,
    /// the event is dropped silently. Otherwise the proxy call runs synchronously, and any
    /// exception it throws reaches the caller directly, not through the returned task.
    /// </summary>
    public Task IncProgressAsync(IBuildInfo buildInfo, int dx)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.IncProgress(CreateHeader(buildInfo), dx);
      return Task.CompletedTask;
    }

    /// <summary>
    /// Same guard, but the call goes to the proxy's separate IncProgress2 operation.
    /// </summary>
    public Task IncProgress2Async(IBuildInfo buildInfo, int dx)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.IncProgress2(CreateHeader(buildInfo), dx);
      return Task.CompletedTask;
    }

    /// <summary>
    /// Passes v and max through unchanged; no check that v lies within max.
    /// </summary>
    public Task SetProgressAsync(IBuildInfo buildInfo, int v, int max)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }
      this.mClient.SetProgress(CreateHeader(buildInfo), v, max);
      return Task.CompletedTask;
    }

    public Task SetProgress2Async(IBuildInfo buildInfo, int v, int max)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.SetProgress2(CreateHeader(buildInfo), v, max);
      return Task.CompletedTask;
    }

    /// <summary>
    /// Past the guard, buildInfo and data are both dereferenced, so a null argument throws
    /// NullReferenceException.
    /// </summary>
    public Task LogAsync(IBuildInfo buildInfo, LogEntry data, LogMessageType messageType)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.Log(
        CreateHeader(buildInfo),
        CreateLogData(data),
        messageType);
      return Task.CompletedTask;
    }

    public Task LogCompileStatusAsync(IBuildInfo buildInfo, string message, LogMessageType messageType)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.LogCompileStatus(
        CreateHeader(buildInfo),
        message,
        messageType);
      return Task.CompletedTask;
    }

    public Task BuildStartAsync(IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.BuildStart(CreateHeader(buildInfo));
      return Task.CompletedTask;
    }

    /// <summary>
    /// BuildCompleteAsync and BuildFailedAsync send the same header and BuildStats payload and
    /// differ only in the service operation they call.
    /// </summary>
    public Task BuildCompleteAsync(
      IBuildInfo buildInfo,
      string outputPath,
      int buildWarnings,
      int buildErrors,
      int ignoredWarnings)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.BuildComplete(
        CreateHeader(buildInfo),
        CreateBuildStats(
          outputPath,
          buildWarnings,
          buildErrors,
          ignoredWarnings));
      return Task.CompletedTask;
    }

    public Task BuildFailedAsync(
      IBuildInfo buildInfo,
      string outputPath,
      int buildWarnings,
      int buildErrors,
      int ignoredWarnings)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.BuildFailed(
        CreateHeader(buildInfo),
        CreateBuildStats(
          outputPath,
          buildWarnings,
          buildErrors,
          ignoredWarnings));
      return Task.CompletedTask;
    }

    public Task PublishStartAsync(IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }
      
      this.mClient.PublishStart(
        CreateHeader(buildInfo));
      return Task.CompletedTask;
    }

    public Task PublishCompleteAsync(IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.PublishComplete(
        CreateHeader(buildInfo));
      return Task.CompletedTask;
    }

    public Task PublishFailedAsync(IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.PublishFailed(
        CreateHeader(buildInfo));
      return Task.CompletedTask;
    }

    /// <summary>
    /// Forwards to the proxy operation named BatchBuildStarted.
    /// </summary>
    public Task BatchBuildStartAsync(IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.BatchBuildStarted(
        CreateHeader(buildInfo));
      return Task.CompletedTask;
    }

    public Task BatchBuildCompleteAsync(IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.BatchBuildComplete(
        CreateHeader(buildInfo));
      return Task.CompletedTask;
    }

    public Task TargetStartAsync(IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.TargetStart(
        CreateHeader(buildInfo));
      return Task.CompletedTask;
    }

    /// <summary>
    /// Like the other start and complete events, sends only the header.
    /// </summary>
    public Task TargetCompleteAsync(
      IBuildInfo buildInfo)
    {
      if (this.mClient == null ||
          this.mClient.State == CommunicationState.Faulted ||
          this.mIsServiceAvailable == false)
      {
        return Task.CompletedTask;
      }

      this.mClient.TargetComplete(
        CreateHeader(buildInfo));
      return Task.CompletedTask;
    }
    #endregion

  }
}
