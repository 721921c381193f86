using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Catapult.Tests
{
    /// <summary>
    /// One stand-in server of stubs/Servers (its built Stubs.Servers.dll), started on a free port
    /// of 127.0.0.1 with the given arguments and stopped on Dispose. Host is how clients address
    /// it: "localhost:PORT" (the stand-ins' certificate is for localhost). Arguments
    /// "--urls http://127.0.0.1:0" start a plain HTTP stand-in instead.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly Process _process;

        public StandInServer(string server, params string[] arguments)
        {
            string dll = Path.Combine(RepositoryRoot, "stubs", "Servers", "bin", "Debug", "net10.0", "Stubs.Servers.dll");
            var start = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + server + " --urls https://127.0.0.1:0 " + string.Join(" ", arguments))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            _process = Process.Start(start);
            _process.ErrorDataReceived += (o, e) => { };
            _process.BeginErrorReadLine();
            var listening = new Regex(@"Now listening on: https?://127\.0\.0\.1:(\d+)");
            var read = Task.Run(() =>
            {
                string line;
                while ((line = _process.StandardOutput.ReadLine()) != null)
                {
                    var match = listening.Match(line);
                    if (match.Success)
                        return int.Parse(match.Groups[1].Value);
                }
                return 0;
            });
            if (!read.Wait(TimeSpan.FromSeconds(60)) || read.Result == 0)
            {
                Dispose();
                throw new InvalidOperationException("The " + server + " stand-in did not start.");
            }
            Port = read.Result;
            // The rest of its output is read and dropped, so the server never blocks on it.
            Task.Run(() => _process.StandardOutput.ReadToEnd());
        }

        public int Port { get; }

        public string Host => "localhost:" + Port;

        public static string RepositoryRoot
        {
            get
            {
                var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (folder != null && !File.Exists(Path.Combine(folder.FullName, "Program.slnx")))
                    folder = folder.Parent;
                return folder?.FullName ?? throw new InvalidOperationException("The repository root was not found.");
            }
        }

        public void Dispose()
        {
            try
            {
                if (!_process.HasExited)
                    _process.Kill();
                _process.WaitForExit(10000);
            }
            catch (InvalidOperationException)
            {
            }
            _process.Dispose();
        }
    }
}
