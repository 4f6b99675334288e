using System;
using System.Diagnostics;
using JALRAVIO.Logging;
using Xunit;

namespace Program.Tests.MediaManager
{
    public class VitalServerTraceListenerTests
    {
        [Fact]
        public void RecordsAfterInitializeReachTheVimsServerAndAServerGoneDoesNotFailTheCaller()
        {
            var log = new Log("JALRAVIO.MediaManager.MediaManager");
            // With the switch at All, the DebugFormat record also reaches the listener.
            log.Source.Switch.Level = SourceLevels.All;
            var listener = new VitalServerTraceListener();
            log.Source.Listeners.Add(listener);
            int port;
            using (var server = new VimsStandInProcess())
            {
                port = server.Port;
                // Logged before Initialize, so it is not among the two expected records.
                log.Info("before the server is known");
                listener.Initialize("http", "127.0.0.1", server.Port);
                log.Error("Failed to burn CD/DVD.", new InvalidOperationException("no disc"));
                log.DebugFormat("Unzipped DicomViewer to: {0}", "/tmp/x");

                string[] records = server.TraceRecords;
                Assert.Equal(2, records.Length);
                // Skips the first tab-separated field; the level name comes next.
                Assert.StartsWith("Error\t", records[0].Substring(records[0].IndexOf('\t') + 1));
                Assert.Contains("Failed to burn CD/DVD.\tSystem.InvalidOperationException: no disc", records[0]);
                Assert.EndsWith("\tVerbose\t" + Environment.MachineName + "." + Log.GetApplicationName() + "\tUnzipped DicomViewer to: /tmp/x", records[1]);
            }

            log.Error("the server has gone");
            log.Source.Listeners.Remove(listener);
        }
    }
}
