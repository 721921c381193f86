/*
 * Makes sure a Content Services web server of the required version answers at the configured URL.
 * InitializeContentServicesAsync first kills any process serving that URL that reports another
 * version. If the version probe still fails, it launches the .NET Core server and probes the
 * version again through RetryHelper. Every probe reads the "common/version" endpoint through
 * WebServiceHelper. Status messages go to the optional ExecContext, and logging is skipped when it
 * is null.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using Launcher.DotNetCoreKit;
using TELTATRO.ElasticPcl;

namespace TELTATRO.ContentServicesKit
{
    public class ContentServicesManager
    {
        private IUrl _webServiceUrl;

        /// <summary>
        /// execContext may be null, because every log call goes through ?., so the manager also
        /// works without logging.
        /// </summary>
        public ContentServicesManager(IUrl webServiceUrl, ExecContext execContext = null)
        {
            ExecContext = execContext;
            _webServiceUrl = webServiceUrl;
        }
        
        public ExecContext ExecContext { get; set; }

        public IUrl WebServiceUrl => _webServiceUrl;

        public async Task InitializeContentServicesAsync(IProcessManager processManager,
            StringDictionary env = null)
        {
            // This runs before the running check so that a server answering with another version
            // is killed instead of left on the URL. The check below then fails and a fresh server
            // is started.
            await CloseStaleContentServicesAsync(processManager);

            if (!await IsContentServicesRunningAsync())
            {
                await StartContentServicesAsync(processManager, env);

                await RetryHelper.InvokeAsync(() => IsContentServicesRunningAsync(), null, 10, 1000, false);
            }
        }

        public Task<bool> IsContentServicesRunningAsync()
        {
            // Returns true only when the raw response body equals the required version string
            // exactly. Any exception, such as an unreachable server, gives false. The address is
            // built by string concatenation, so the URL's text must end with a slash.
            return WebServiceHelper.TryAssertResponseAsync(_webServiceUrl + "common/version", ContentServicesSettings.Version);
        }

        public async Task CloseStaleContentServicesAsync(IProcessManager processManager)
        {
            var version = await WebServiceHelper.TryGetResponseAsync(_webServiceUrl + "common/version");
            // A null or empty version means nothing answered, because TryGetResponseAsync returns
            // null on any failure, so nothing is killed. A server that reports the matching
            // version is also left alone.
            if (!string.IsNullOrEmpty(version) && version != ContentServicesSettings.Version)
            {
                var message = string.Format(ContentServicesStrings.Get(4, "Content Services {0} is required for this build. Closing Content Services {1}..."), ContentServicesSettings.Version, version);
                ExecContext?.LogStandard(message);

                var active = await processManager.GetActiveProcessesAsync();
                foreach (var processInfo in active)
                {
                    // Processes are matched by comparing their Url with the service URL's string.
                    // Each match is killed and logged, so several stale processes on one URL are
                    // all closed.
                    if (processInfo.Url == _webServiceUrl?.ToString())
                    {
                        await processManager.KillProcessAsync(processInfo.Id);
                        
                        message = string.Format(ContentServicesStrings.Get(5, "Content Services {0} has been closed."), version);
                        ExecContext?.LogStandard(message);
                    }
                }
            }
        }

        private async Task StartContentServicesAsync(IProcessManager processManager, StringDictionary env = null)
        {
            var processDisplayName = string.Format(ContentServicesStrings.Get(6, "Content Services [{0}]"), ContentServicesSettings.Version);

            // Console windows stay hidden unless this registry flag is true, which is why it is
            // passed negated below.
            var showAllWindows = Registry.Shared.GetBool("ProcessManager/ShowConsoleWindows", false);
            var resDir = new Url("resources:WebHelp2/ContentServices/Web.ContentServices/").ToFileSystemPath();

            var url = await DotNetCore.StartDotNetCoreServerAsync(processManager, _webServiceUrl.ToString(), "Web.ContentServices.dll", resDir, processDisplayName, !showAllWindows, true, env);
            // A null url from the start call counts as failure. Either way a message is only
            // logged and nothing is thrown.
            var message = url != null ? string.Format(ContentServicesStrings.Get(2, "Connected to {0}"), url) : string.Format(ContentServicesStrings.Get(3, "Connection to {0} failed..."), _webServiceUrl);
            ExecContext?.LogStandard(message);
        }
    }
}
