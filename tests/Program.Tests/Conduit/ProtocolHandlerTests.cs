using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JALRAVIO.Logging;
using Xunit;

namespace Program.Tests.Conduit
{
    [Collection("IntegrationClient")]
    public class ProtocolHandlerTests
    {
        [Fact]
        public void UnknownProtocolLogsTheParseErrorToTheVitalLogFile()
        {
            var directory = Path.Combine(Path.GetTempPath(), "ph-" + Guid.NewGuid().ToString("N"));
            var log = new Log("ProtocolHandlerTests");
            log.Source.Switch.Level = SourceLevels.All;
            using (var listener = new VitalTraceListener(directory + "\\"))
            {
                log.Source.Listeners.Add(listener);
                var handler = new Dalrilio.Conduit.ProtocolHandler.ProtocolHandler(log);

                Assert.ThrowsAny<Exception>(() => handler.Do("https://launch?patientId=P1"));
                log.Source.Listeners.Remove(listener);
            }

            var file = Directory.GetFiles(directory, "*.log").Single();
            var lines = File.ReadAllLines(file);
            Assert.Contains(lines, l => l.Contains("\tError\t") && l.Contains("Error encountered parsing launch commands") && l.Contains("Unknown protocol specified"));
            Directory.Delete(directory, true);
        }
    }
}
