/*
 * Runs DatabaseCheck.exe under Mono against a SqlServerStandInProcess and checks which connection
 * string it picks and how it reports failures. xUnit builds a new instance per test, so the
 * constructor writes a versions.txt and starts a server for each test and Dispose stops it and
 * deletes the folder. Each test writes Mono file-registry values and optionally a vims.json into
 * that folder, then RunCheck starts the check as a fresh process and returns its exit code, stdout
 * and stderr for the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Xunit;

namespace Program.Tests.Database
{
    /// <summary>
    /// ConnectionManager as the DatabaseCheck example runs it, with settings in Mono's file-backed registry
    /// (a fresh process each time: the settings are read once per process) and the SQL Server stand-in.
    /// </summary>
    public class ConnectionManagerTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test, holding versions.txt, vims.json and the registry tree that
        /// MONO_REGISTRY_PATH points at.
        /// </summary>
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid().ToString("N"));
        private readonly SqlServerStandInProcess _server;

        public ConnectionManagerTests()
        {
            Directory.CreateDirectory(_directory);
            var versions = Path.Combine(_directory, "versions.txt");
            // The server answers with these name, version and date settings, which a successful
            // check prints back pipe-separated.
            File.WriteAllLines(versions, new[] { "name=VIDicom", "version=12.3.4", "date=2024-05-01 10:20:30" });
            _server = new SqlServerStandInProcess(versions);
        }

        public void Dispose()
        {
            // The server is stopped first, then the folder it read its settings from is removed
            // recursively.
            _server.Dispose();
            Directory.Delete(_directory, true);
        }

        [Fact]
        public void ConnectivityCheckUsesVimsJsonBeforeTheEcfValue()
        {
            // vims.json names the reachable server while the ecf value points at port 1 with a
            // one-second timeout, so exit 0 with the server's output shows vims.json won.
            File.WriteAllText(Path.Combine(_directory, "vims.json"), "{\"cSharpConnectionString\": \"" + _server.ConnectionString + "\"}");
            SetRegistryValue("ddt", "DatabasePath", _directory);
            SetRegistryValue("ecf", "DBServer", "Data Source=127.0.0.1,1;Connect Timeout=1");

            var result = RunCheck();

            Assert.Equal(0, result.Exit);
            Assert.Equal("VIDicom|12.3.4|05/01/2024 10:20:30", result.Output.Trim());
        }

        [Fact]
        public void EcfValueIsTheConnectionStringWhenVimsJsonNamesNoServer()
        {
            // vims.json exists but has no cSharpConnectionString, so only the ecf DBServer value
            // can lead to the server.
            File.WriteAllText(Path.Combine(_directory, "vims.json"), "{\"databaseName\": \"VIDicom\"}");
            SetRegistryValue("ddt", "DatabasePath", _directory);
            SetRegistryValue("ecf", "DBServer", _server.ConnectionString);

            var result = RunCheck();

            Assert.Equal(0, result.Exit);
            Assert.Equal("VIDicom|12.3.4|05/01/2024 10:20:30", result.Output.Trim());
        }

        [Fact]
        public void MissingSettingsReportConnectionCreationException()
        {
            // No registry values at all: the check must exit with 1 and name the missing ECF
            // DBServer setting.
            var result = RunCheck();

            Assert.Equal(1, result.Exit);
            Assert.Contains("ConnectionCreationException: Vital Images\\ECF\\DBServer is not configured", result.Error);
        }

        [Fact]
        public void UnreachableServerReportsConnectionCreationExceptionWithoutThePassword()
        {
            // Only the ecf value is set, pointing at an unreachable port and carrying a password;
            // the error must name the server but never echo the password.
            SetRegistryValue("ecf", "DBServer", "Data Source=127.0.0.1,1;User ID=vims;Password=secret;Connect Timeout=1");

            var result = RunCheck();

            Assert.Equal(1, result.Exit);
            Assert.DoesNotContain("secret", result.Error);
            Assert.Contains("ConnectionCreationException: Error from 127.0.0.1,1:", result.Error);
        }

        /// <summary>
        /// Each call rewrites the key's values.xml, so a key holds one value; the value is
        /// XML-escaped so characters such as &amp; or &lt; in a connection string stay valid.
        /// </summary>
        private void SetRegistryValue(string key, string name, string value)
        {
            var folder = Path.Combine(_directory, "registry", "LocalMachine", "software", "vital images", key);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "values.xml"),
                "<values><value name=\"" + name + "\" type=\"string\">" + SecurityElement.Escape(value) + "</value></values>");
        }

        private (int Exit, string Output, string Error) RunCheck()
        {
            // MONO_REGISTRY_PATH sends the child's registry reads into this test's folder and
            // LC_ALL=C fixes the culture, so the date in the expected output has a predictable
            // format.
            var environment = new Dictionary<string, string> { { "MONO_REGISTRY_PATH", Path.Combine(_directory, "registry") }, { "LC_ALL", "C" } };
            using (var process = Mono.Start("DatabaseCheck.exe", "", environment))
            {
                // stderr is drained asynchronously while stdout is read to the end, so neither
                // pipe can fill up and block the child while the other is being read.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output, error.Result);
            }
        }
    }
}
