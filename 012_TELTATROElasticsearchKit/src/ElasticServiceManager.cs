/*
 * Starts a local Elasticsearch server and the content services side by side, and opens target
 * pages in the web service. StartServicesAsync acquires a process manager and runs Elasticsearch
 * setup and content-services setup concurrently. Elasticsearch setup first kills any instance on
 * the service URL that reports a different version. If the expected version is not answering, it
 * checks the JDK, runs a batch script whose output is parsed into a launch command, starts that
 * process and polls the version check again. The `_env` dictionary, carrying ELASTICSEARCH_URL, is
 * the environment handed to content services.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

using TELTATRO.CoreKit;
using TELTATRO.ContentServicesKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.AppKit;
using TELTATRO.ElasticPcl;

namespace TELTATRO.ElasticsearchKit
{
    public class ElasticServiceManager
    {
        private Url _elasticServiceUrl;
        private Url _webServiceUrl;
        private IUrl _appDataLocalContentServicesRoot;

        private ContentServicesManager _contentServicesManager;

        /// <summary>
        /// Filled in the constructor with the Elasticsearch URL; a null URL stores a null value
        /// rather than throwing.
        /// </summary>
        private StringDictionary _env = new StringDictionary();
    
        public ExecContext ExecContext { get; set; }

        public bool ShowConsoleWindows
        {
            // Read from the registry on every access with a default of false;
            // StartElasticsearchAsync inverts it into CreateNoWindow.
            get { return Registry.Shared.GetBool("ProcessManager/ShowConsoleWindows", false); }
        }

        public ElasticServiceManager(Url elasticServiceUrl, Url webServiceUrl, ExecContext execContext = null)
        {
            ExecContext = execContext;
            _elasticServiceUrl = elasticServiceUrl;
            _webServiceUrl = webServiceUrl;
            //localappdata/TorbeTra Software/ContentServices/
            _appDataLocalContentServicesRoot = new Url(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorbeTra Software/ContentServices/"), 0, UriKind.RelativeOrAbsolute);
            _contentServicesManager = new ContentServicesManager(_webServiceUrl, execContext);
            _env["ELASTICSEARCH_URL"] = _elasticServiceUrl?.ToString();
        }

        public async Task StartServicesAsync()
        {
            // The await on WhenAll sits inside the using block, so the process manager is disposed
            // only after both setup tasks complete or one of them throws.
            using (var processManager = await Application.Shared.AcquireProcessManagerAsync())
            {
                await Task.WhenAll(CreateServiceTasks(processManager));
            }
        }

        private List<Task> CreateServiceTasks(IProcessManager processManager)
        {
            // Both tasks start as soon as the list is built, so Elasticsearch and content services
            // start concurrently rather than one after the other.
            return new List<Task>
            {
                InitializeElasticsearchAsync(processManager),
                _contentServicesManager.InitializeContentServicesAsync(processManager,_env)
            };
        }

        private async Task InitializeElasticsearchAsync(IProcessManager processManager)
        {        
            // Runs before the running check because a wrong-version instance fails that check but
            // still holds the port the new process is given through http.port.
            await CloseStaleElasticsearchAsync(processManager);

            if (!await IsElasticsearchRunningAsync())
            {
                await StartElasticsearchAsync(processManager);
                // The launched process needs time before it answers, so the same version check is
                // polled again through RetryHelper.
                await RetryHelper.InvokeAsync(() => IsElasticsearchRunningAsync(), null, 10, 1000, false);
            }
        }

        private Task<bool> IsElasticsearchRunningAsync()
        {
            // Succeeds only when the response value at VersionJsonPath matches
            // ElasticSearchSettings.Version, so a server running any other version counts as not
            // running.
            return WebServiceHelper.TryAssertResponseAsync(
                _elasticServiceUrl.ToString(),
                ElasticSearchSettings.Version,
                ElasticSearchSettings.VersionJsonPath);
        }

        public async Task CloseStaleElasticsearchAsync(IProcessManager processManager)
        {
            var version = await WebServiceHelper.TryGetResponseAsync(_elasticServiceUrl.ToString(),
                ElasticSearchSettings.VersionJsonPath);

            // A null or empty result skips all cleanup, so nothing is killed when the URL does not
            // answer.
            if (!string.IsNullOrEmpty(version))
            {
                if (version != ElasticSearchSettings.Version)
                {
                    var message = string.Format(LocalizedStrings.Get(7,
                            "Elasticsearch {0} is required for this build. Closing Elasticsearch {1}..."),
                        ElasticSearchSettings.Version, version);
                    ExecContext?.LogStandard(message);
                    var activeProcesses = await processManager.GetActiveProcessesAsync();
                    foreach (var activeProcess in activeProcesses)
                    {
                        // Matches on the Url recorded with each process; StartElasticsearchAsync
                        // sets that Url only in DebugMode.
                        if (activeProcess.Url == _elasticServiceUrl?.ToString())
                        {
                            await processManager.KillProcessAsync(activeProcess.Id);
                            message = string.Format(LocalizedStrings.Get(8, "Elasticsearch {0} has been closed."),
                                version);
                            ExecContext?.LogStandard(message);
                        }
                    }
                }
            }
        }

        private async Task StartElasticsearchAsync(IProcessManager processManager)
        {
            var javaDevelopmentKitMinVersion = new Version(1, 8);
            // A missing version counts as too old; for example 1.7 throws, while 1.8 or 11.0
            // passes.
            if (GlobalVariables.JavaDevelopmentKitVersion == null ||
                GlobalVariables.JavaDevelopmentKitVersion < javaDevelopmentKitMinVersion)
            {
                throw new Exception(string.Format(
                    LocalizedStrings.Get(6,
                        "Java Development Kit (JDK) {0} is required to build targets using Elasticsearch. Download OpenJDK (free) or Oracle JDK from: {1}"),
                    javaDevelopmentKitMinVersion,
                    GlobalVariables.JavaDownloadPage));
            }
            // When the script fails or its output cannot be parsed, no process starts and no error
            // is raised.
            if (GenerateElasticsearchRunCommand(out var fileName, out var args))
            {
                var envVars = new StringDictionary();
                envVars["HOSTNAME"] = Environment.GetEnvironmentVariable("COMPUTERNAME");

                var processrinInfo = processManager.CreateProcessRunInfo();
                // Quote characters are stripped from both ends so that a quoted path from the
                // parsed command is usable as a file name.
                processrinInfo.FileName = fileName.Trim('"');
                processrinInfo.Arguments = args;
                processrinInfo.EnvironmentVariables = envVars;
                processrinInfo.AttachToParent = true;
                processrinInfo.CreateNoWindow = !ShowConsoleWindows; //used CreateNoWindow to hide background console window similar to Java Runtime Launcher
                processrinInfo.Title = string.Format(LocalizedStrings.Get(9, "Elasticsearch Service [{0}]"), ElasticSearchSettings.Version);

                if (GlobalVariables.DebugMode)
                {
                    processrinInfo.Url = _elasticServiceUrl.ToString();
                }

                await processManager.StartProcessAsync(processrinInfo);
            }
        }

        private bool GenerateElasticsearchRunCommand(out string fileName, out string args)
        {
            fileName = null;
            args = null;
            
            var resourcesBinUrl = new Url("resources:Elasticsearch/bin/", 0,
                UriKind.RelativeOrAbsolute);
            var scriptUrl = resourcesBinUrl.AddFile("elasticsearch.torbetra.generate-command.bat");
            
            // Runs the script and waits up to 3000 ms with output redirected; both the run and the
            // parse of the trimmed stdout must succeed before fileName and args are used.
            return ProcessHelper.RunProcess(
                       ExecContext,
                       scriptUrl,
                       waitForExit: true,
                       args: GenerateElasticsearchArgs(),
                       waitMillis: 3000,
                       redirect: true,
                       suppress: true,
                       environmentVariables: GenerateElasticsearchEnvironmentVariables(),
                       out var stdOut,
                       out var _) &&
                   ProcessHelper.ParseCommand(stdOut.Trim(), out fileName, out args);
        }

        private string GenerateElasticsearchArgs()
        {
            var dataDirectory = _appDataLocalContentServicesRoot.AddFolder("es-data-7.x")
                .ToFileSystemPath();
            var dirs = new[]
            {
                "data",
                "logs"
            };
            
            var vars = new[]
            {
                $"http.port={_elasticServiceUrl.Port}"
            };
            var sb = new StringBuilder();
            foreach (var dir in dirs)
            {
                // Quoting keeps paths with spaces intact; for example a data directory D gives
                // -Epath.data="Ddata" and then -Epath.logs="Dlogs".
                sb.Append(" -Epath." + dir + "=\"" + dataDirectory + dir + "\"");
            }

            foreach (var var in vars)
            {
                // With a service URL on port 9200 this appends " -E http.port=9200".
                sb.Append(" -E " + var);
            }

            return sb.ToString();
        }

        private StringDictionary GenerateElasticsearchEnvironmentVariables()
        {
            //e.g. C:/Program Files/OpenJDK/openjdk-11.0.2_windows-x64_bin/jdk-11.0.2/bin
            var envVars = new StringDictionary();
            //Elasticsearch specifically needs the JAVA_HOME env var
            var javaDevelopmentKitFolder = new Url(GlobalVariables.JavaDevelopmentBin, 0, UriKind.RelativeOrAbsolute).ToFolder().ToFileSystemPath();
            // JAVA_HOME is the folder that contains JavaDevelopmentBin, obtained through ToFolder.
            envVars.Add("JAVA_HOME", javaDevelopmentKitFolder);
            //JvmHeapSize registry value is in MB. Set minimum heap size the same as maximum heap size
            //https://www.elastic.co/guide/en/elasticsearch/reference/current/heap-size.html
            var jvmHeapSize = Registry.Shared.GetInt("Elasticsearch/JvmHeapSize", ContentServicesSettings.DefaultJvmHeapSizeMB);
            // Minimum and maximum heap are set to the same value; a registry value of 2048 gives
            // "-Xms2048m -Xmx2048m".
            envVars.Add("ES_JAVA_OPTS", $"-Xms{jvmHeapSize}m -Xmx{jvmHeapSize}m");

            return envVars;
        }

        public void ViewTargetPortal(string guid)
        {
            // A null or empty guid opens nothing.
            if (string.IsNullOrEmpty(guid))
            {
                return;
            }

            // The guid is escaped before it goes into the query string, and the resulting URL is
            // passed to Process.Start to be opened.
            Process.Start(_webServiceUrl?.ToString() + "admin/target?index=" + Uri.EscapeDataString(guid));
        }
    }
}
