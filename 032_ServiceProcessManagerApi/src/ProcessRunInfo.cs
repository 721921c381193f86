/*
 * Describes how to launch a process as serializable data and converts that description into a
 * ProcessStartInfo. Instances start empty, are copied from any IProcessRunInfo, or are built from
 * a command line that cmd runs. ToProcessStartInfo transfers only the working directory, file
 * name, arguments, window flag and environment variables, so Title, Url and AttachToParent travel
 * with the data but do not affect the launch.
 */
using System.Runtime.Serialization;
using TELTATRO.CommonInterfacesKit;

namespace Service.ProcessManager.Api
{
    using System.Collections.Specialized;
    using System.Diagnostics;

    [DataContract]
    public class ProcessRunInfo : IProcessRunInfo
    {
        [System.Runtime.Serialization.DataMember]
        public string WorkingDirectory { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string FileName { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Arguments { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool CreateNoWindow { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool AttachToParent { get; set; }
        [System.Runtime.Serialization.DataMember]
        public StringDictionary EnvironmentVariables { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Title { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Url { get; set; }

        public ProcessRunInfo()
        {
        }

        public ProcessRunInfo(IProcessRunInfo processInfo)
        {
            WorkingDirectory = processInfo.WorkingDirectory;
            FileName = processInfo.FileName;
            Arguments = processInfo.Arguments;
            CreateNoWindow = processInfo.CreateNoWindow;
            AttachToParent = processInfo.AttachToParent;
            Title = processInfo.Title;
            Url = processInfo.Url;
            // Entries go into a new dictionary, so this instance doesn't hold the source's
            // dictionary object; a null source leaves EnvironmentVariables null.
            if (processInfo.EnvironmentVariables != null)
            {
                this.EnvironmentVariables = new StringDictionary();
                foreach (string key in processInfo.EnvironmentVariables.Keys)
                {
                    this.EnvironmentVariables[key] = processInfo.EnvironmentVariables[key];
                }
            }
        }

        /// <summary>
        /// The command runs under cmd with /k, which keeps the shell open after the command ends;
        /// for example, a command of "dir" gives FileName "cmd" and Arguments "/k dir".
        /// EnvironmentVariables is left null here.
        /// </summary>
        public ProcessRunInfo(string command, string workingDirectory = null, string title = null, string url = null, bool hideWindow = false)
        {
            this.FileName = "cmd";
            this.Arguments = "/k " + command;
            this.WorkingDirectory = workingDirectory;
            this.CreateNoWindow = hideWindow;
            this.Title = title;
            this.Url = url;
        }

        public ProcessStartInfo ToProcessStartInfo()
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo()
            {
                WorkingDirectory = this.WorkingDirectory,
                FileName = this.FileName,
                Arguments = this.Arguments,
                CreateNoWindow = this.CreateNoWindow,
            };

            if (this.EnvironmentVariables != null && this.EnvironmentVariables.Count > 0)
            {
                // Process.Start refuses custom environment variables while UseShellExecute is
                // true, so it is turned off whenever any are supplied.
                processStartInfo.UseShellExecute = false;

                foreach (var key in this.EnvironmentVariables.Keys)
                {
                    // The entries overlay the current process's environment, which
                    // ProcessStartInfo.EnvironmentVariables starts from.
                    processStartInfo.EnvironmentVariables[(string)key] = this.EnvironmentVariables[(string)key];
                }
            }

            // UseShellExecute can still be true here only if no environment variables were
            // applied. CreateNoWindow has no effect under shell execution, so the window is hidden
            // through WindowStyle instead.
            if (processStartInfo.CreateNoWindow && processStartInfo.UseShellExecute)
            {
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            }
            return processStartInfo;
        }
    }
}
