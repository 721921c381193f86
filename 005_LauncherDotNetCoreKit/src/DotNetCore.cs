using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace Launcher.DotNetCoreKit
{
    /// <summary>
    /// Static-only launcher helper; the private constructor keeps it from being instantiated.
    /// </summary>
    public class DotNetCore
    {
        private DotNetCore()
        {
        }

        /// <summary>
        /// Метод запуска серверной части .NET Core-приложения на определенном порту
        /// </summary>
        /// <param name="processManager"></param>
        /// <param name="url">Адрес сервера (например, http://localhost:6667)</param>
        /// <param name="dll">Имя исполняемого файла (например, <c>bDesk.dll</c>)</param>
        /// <param name="workingDirectory"></param>
        /// <param name="title"></param>
        /// <param name="hideWindow"></param>
        /// <param name="isChildProcess"></param>
        /// <param name="env"></param>
        /// <returns>Полный URL сервера (например, http://127.0.0.1:6667)</returns>
        public static async Task<Url> StartDotNetCoreServerAsync(IProcessManager processManager, string url, string dll,
            string workingDirectory, string title = null, bool hideWindow = false,
            bool isChildProcess = false, StringDictionary env = null)
        {
            // With no address there is nothing to bind, so nothing is started and null comes back.
            if (!string.IsNullOrEmpty(url))
            {
                // A caller's dictionary is changed in place; a new one is made only when none was
                // given.
                env = env ?? new StringDictionary();
                // ASP.NET Core reads this variable for its listening address, so it overrides any
                // value the caller put in env.
                env["ASPNETCORE_URLS"] = url;

                IProcessRunInfo procInfo = processManager.CreateProcessRunInfo();
                procInfo.FileName = "dotnet";
                procInfo.Arguments = dll;
                procInfo.WorkingDirectory = workingDirectory;
                procInfo.CreateNoWindow = hideWindow;
                procInfo.AttachToParent = isChildProcess;
                procInfo.EnvironmentVariables = env;
                // Without a title the window is labeled with the address.
                procInfo.Title = title ?? url;
                procInfo.Url = url;

                await processManager.StartProcessAsync(procInfo);

                // The returned address is built from the input string, not from anything the
                // started process reports.
                return new Url(url, default(UrlParseOptions), UriKind.RelativeOrAbsolute);
            }

            return null;
        }
    }
}
