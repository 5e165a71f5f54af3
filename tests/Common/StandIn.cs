using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Common
{
    /// <summary>
    /// Startet einen Stand-in aus stubs/ (Python 3) auf einem freien Port von 127.0.0.1 und beendet ihn wieder.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process _process;

        public int Port { get; }

        public StandIn(string script, params string[] arguments)
        {
            Port = FreePort();
            string args = "\"" + Path.Combine(RepoRoot, "stubs", script) + "\" " + Port + " " + string.Join(" ", arguments);
            _process = Process.Start(new ProcessStartInfo("python3", args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            _process.OutputDataReceived += (s, e) => { };
            _process.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(script + ": " + e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            DateTime until = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < until)
            {
                try
                {
                    using (var client = new TcpClient()) { client.Connect(IPAddress.Loopback, Port); return; }
                }
                catch (SocketException)
                {
                    if (_process.HasExited) break;
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException(script + " did not start on port " + Port);
        }

        /// <summary>Wurzel des Repositories (der Ordner mit stubs/).</summary>
        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (dir != null && !Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static string DataFile(string name)
        {
            return Path.Combine(RepoRoot, "tests", "data", name);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            try { if (!_process.HasExited) { _process.Kill(); _process.WaitForExit(5000); } } catch (InvalidOperationException) { }
            _process.Dispose();
        }
    }
}
