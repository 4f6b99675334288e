/*
 * Gives each test its own HOME and its own Mono registry, starts the client or the ProtocolHandler
 * with both, and reads the client's logs from there. It checks for running clients by reading the
 * Linux command line of every process. Dispose kills every matching process on the machine and
 * then deletes the home folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Program.Tests.Conduit
{
    /// <summary>
    /// A home folder for the integration client (its logs land in Dalrilio/Logs there) and a Mono registry in which the client
    /// is registered as the local server of its class, for the client or the ProtocolHandler started from the test output folder.
    /// The native COM stand-in (stubs/Win32) is found through LD_LIBRARY_PATH, as the README's test command sets it.
    /// </summary>
    public sealed class IntegrationClientProcess : IDisposable
    {
        /// <summary>
        /// The CLSID the tests create the client by; the registry key below is written for it.
        /// </summary>
        public const string ClassId = "F79D8B35-71D7-48FE-8B03-113677FD1C21";

        public IntegrationClientProcess()
        {
            // A new folder for each instance, so no two tests share registry entries or logs.
            Home = Path.Combine(Path.GetTempPath(), "ic-" + Guid.NewGuid().ToString("N"));
            // Lays out the ClassesRoot\clsid\{guid}\localserver32 key as nested folders, as the
            // Mono registry keeps keys on disk. The key's values go in values.xml.
            var server = Path.Combine(Home, "registry", "ClassesRoot", "clsid", "{" + ClassId.ToLowerInvariant() + "}", "localserver32");
            Directory.CreateDirectory(server);
            // The value with the empty name is the key's default value, which for LocalServer32
            // holds the path of the server executable.
            File.WriteAllText(Path.Combine(server, "values.xml"),
                "<values><value name=\"\" type=\"string\">" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IntegrationClient.exe") + "</value></values>");
        }

        public string Home { get; }

        public Process Start(string program, string arguments)
        {
            return Database.Mono.Start(program, arguments,
                new Dictionary<string, string> { { "HOME", Home }, { "MONO_REGISTRY_PATH", Path.Combine(Home, "registry") } });
        }

        public void RunProtocolHandler(string url)
        {
            // Quotes the URL so that it stays one argument. Disposing the Process releases only
            // the handle.
            using (var handler = Start("ProtocolHandler.exe", "\"" + url + "\""))
            {
                Assert(handler.WaitForExit(60000), "ProtocolHandler did not end");
            }
        }

        public string ClientLog()
        {
            var logs = Path.Combine(Home, "Dalrilio", "Logs");
            // Gives an empty string when the client wrote no log folder.
            return Directory.Exists(logs) ? string.Join("\n", Directory.GetFiles(logs, "*.IntegrationClient.*").Select(File.ReadAllText)) : "";
        }

        public static bool ClientRunning()
        {
            return ClientProcesses().Any();
        }

        private static IEnumerable<Process> ClientProcesses()
        {
            // Matches processes of any owner or test, not only those started from this instance. A
            // process that has ended, or whose command line can't be read, counts as no match.
            return Process.GetProcesses().Where(p =>
            {
                try
                {
                    return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("IntegrationClient.exe");
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Checks the condition at least once and then every 100 ms. It gives false once more than
        /// timeoutMs has passed with the condition still false.
        /// </summary>
        public static bool WaitUntil(Func<bool> condition, int timeoutMs)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                throw new TimeoutException(message);
            }
        }

        public void Dispose()
        {
            foreach (var process in ClientProcesses())
            {
                process.Kill();
            }
            // Deletes the whole tree, registry and logs included.
            Directory.Delete(Home, true);
        }
    }
}
