using System;
using System.Diagnostics;
using System.IO;
using Program.Tests.Database;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// Runs the VIMS stand-in (stubs/VimsStandIn) on 127.0.0.1 at the given port (a free one by default), serving from a new folder, until disposed.
    /// What it received is in Requests ("GET /path?query" lines) and TraceRecords.
    /// </summary>
    public sealed class VimsStandInProcess : IDisposable
    {
        private readonly Process _process;

        public VimsStandInProcess(int port = 0)
        {
            Folder = Path.Combine(Path.GetTempPath(), "vims-" + Guid.NewGuid().ToString("N"));
            _process = Mono.Start("VimsStandIn.exe", port + " \"" + Folder + "\"", null);
            string line = _process.StandardOutput.ReadLine();
            Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        }

        public int Port { get; }

        public string Folder { get; }

        public string[] Requests
        {
            get { return ReadLines("requests.log"); }
        }

        public string[] TraceRecords
        {
            get { return ReadLines("trace.log"); }
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
            _process.Dispose();
            Directory.Delete(Folder, true);
        }

        private string[] ReadLines(string name)
        {
            string file = Path.Combine(Folder, name);
            // Until the first request or record arrives the log file does not exist, so an empty
            // array is returned.
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }
    }
}
