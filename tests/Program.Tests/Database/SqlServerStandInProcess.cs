/*
 * Wraps a SqlServerStandIn.exe child process: the constructor starts it through Mono.Start and
 * blocks on its first output line to learn the port, ConnectionString builds a connection string
 * for that port, and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Program.Tests.Database
{
    /// <summary>
    /// Runs the SQL Server stand-in (stubs/SqlServerStandIn) on 127.0.0.1 at a free port until disposed.
    /// </summary>
    public sealed class SqlServerStandInProcess : IDisposable
    {
        private readonly Process _process;

        public SqlServerStandInProcess(string settingsFile)
        {
            // Passes 0 as the port argument and the quoted settings path; the port actually used
            // is read back from the output.
            _process = Mono.Start("SqlServerStandIn.exe", "0 \"" + settingsFile + "\"", null);
            string line = _process.StandardOutput.ReadLine();
            // Takes the text after the last ':', so a first line ending in ':51234' gives Port
            // 51234; if the process ends without output the line is null and the constructor
            // throws.
            Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        }

        public int Port { get; }

        public string ConnectionString
        {
            // Connect Timeout=5 bounds a failed connection to a few seconds.
            get { return "Data Source=127.0.0.1," + Port + ";Initial Catalog=VIDicom;User ID=vims;Password=vims;Connect Timeout=5"; }
        }

        public void Dispose()
        {
            // Kill, then WaitForExit, so the process is gone before its handle is disposed.
            _process.Kill();
            _process.WaitForExit();
            _process.Dispose();
        }
    }
}
