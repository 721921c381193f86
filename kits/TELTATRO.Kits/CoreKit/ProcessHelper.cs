using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Text;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Runs helper programs and scripts and splits command lines.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// Runs the program at the address with the arguments, adding the environment variables to
        /// the inherited ones; suppress runs it without a window. With waitForExit it waits up to
        /// waitMillis and succeeds only when the program ended in time with exit code 0; with
        /// redirect its output and errors come back as text. A program that cannot be started or
        /// fails is reported to the ExecContext as a warning and gives false.
        /// </summary>
        public static bool RunProcess(ExecContext execContext, IUrl url, bool waitForExit, string args, int waitMillis,
            bool redirect, bool suppress, StringDictionary environmentVariables, out string stdOut, out string stdErr)
        {
            stdOut = null;
            stdErr = null;
            string fileName = url.ToFileSystemPath();
            var info = new ProcessStartInfo(fileName, args ?? string.Empty)
            {
                UseShellExecute = false,
                CreateNoWindow = suppress,
                RedirectStandardOutput = redirect,
                RedirectStandardError = redirect
            };
            if (environmentVariables != null)
            {
                foreach (string key in environmentVariables.Keys)
                    info.EnvironmentVariables[key] = environmentVariables[key];
            }

            try
            {
                using (var process = new Process { StartInfo = info })
                {
                    var output = new StringBuilder();
                    var errors = new StringBuilder();
                    if (redirect)
                    {
                        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                        process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
                    }
                    process.Start();
                    if (redirect)
                    {
                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();
                    }
                    if (!waitForExit)
                        return true;

                    if (!process.WaitForExit(waitMillis))
                    {
                        execContext?.LogWarning(new LogEntry { Message = string.Format("{0} did not end within {1} ms.", fileName, waitMillis) });
                        try { process.Kill(); } catch (InvalidOperationException) { }
                        return false;
                    }
                    // Waiting without a timeout lets the redirected output drain.
                    process.WaitForExit();
                    stdOut = output.ToString();
                    stdErr = errors.ToString();
                    if (process.ExitCode != 0)
                    {
                        execContext?.LogWarning(new LogEntry { Message = string.Format("{0} ended with exit code {1}. {2}", fileName, process.ExitCode, stdErr).Trim() });
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                execContext?.LogWarning(new LogEntry { Message = string.Format("{0} could not be run: {1}", fileName, e.Message) });
                return false;
            }
        }

        /// <summary>
        /// Splits a command line into the program (its first word, or the quoted text that
        /// starts it) and the rest; false for an empty line.
        /// </summary>
        public static bool ParseCommand(string command, out string fileName, out string args)
        {
            fileName = null;
            args = null;
            string s = (command ?? string.Empty).Trim();
            if (s.Length == 0)
                return false;

            int end;
            if (s[0] == '"')
            {
                end = s.IndexOf('"', 1);
                if (end < 0)
                    return false;
                end++;
            }
            else
            {
                end = s.IndexOfAny(new[] { ' ', '\t' });
                if (end < 0)
                    end = s.Length;
            }
            fileName = s.Substring(0, end);
            args = s.Substring(end).Trim();
            return true;
        }
    }
}
