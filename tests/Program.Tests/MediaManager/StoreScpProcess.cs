/*
 * Starts dcmtk's storescp as a child process on a free loopback port, storing what it receives
 * into a new temp folder. The constructor polls until the port accepts connections. Tests then
 * read StoredFiles, and disposing kills the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// dcmtk's storescp, the PACS, on 127.0.0.1 at a free port with AE title STORESCP, storing into a new folder, until disposed.
    /// </summary>
    public sealed class StoreScpProcess : IDisposable
    {
        public const string Aet = "STORESCP";

        private readonly Process _process;

        public StoreScpProcess()
        {
            Folder = Path.Combine(Path.GetTempPath(), "storescp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // A listener on port 0 gets a free port from the system; the port is read and released
            // so storescp can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // -aet sets the AE title and -od the output folder; the port goes last.
            _process = Process.Start(new ProcessStartInfo("storescp", $"-aet {Aet} -od \"{Folder}\" {Port}") { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart, which is about 10 seconds; if no connect
            // succeeds, the constructor returns without an error.
            for (int i = 0; i < 100 && !Accepts(Port); i++)
            {
                Thread.Sleep(100);
            }
        }

        public int Port { get; }

        public string Folder { get; }

        public string[] StoredFiles
        {
            get { return Directory.GetFiles(Folder); }
        }

        public void Dispose()
        {
            _process.Kill();
            // Waits for the exit before deleting, so storescp no longer holds the folder; Delete
            // with true also removes the stored files.
            _process.WaitForExit();
            _process.Dispose();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// A failed connect throws SocketException and counts as not listening yet; the probing
        /// client is closed right away.
        /// </summary>
        private static bool Accepts(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
