/*
 * Tests three logging paths. The first checks that metrics missing a type or JSON are refused and
 * a warning is traced. The second checks that an hourly rollover of RollingFileStream appends to a
 * file that already exists. The third checks that TraceWriter instances with different names keep
 * separate listeners.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using JALRAVIO.Logging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests.Infrastructure
{
    public class LogTests
    {
        [Fact]
        public void MetricsWithoutATypeOrWithoutJsonAreWarnedAboutAndNotWritten()
        {
            // A fresh folder per run keeps parallel or repeated runs apart; the test removes it at
            // the end.
            var directory = Path.Combine(Path.GetTempPath(), "metrics-" + Guid.NewGuid().ToString("N"));
            var log = new Log("Program.Tests.Metrics") { MetricOutputDirectory = directory };
            var text = new StringWriter();
            // The switch is opened to All and a listener is attached so the warnings RecordMetrics
            // traces end up in the StringWriter the assertions read.
            log.Source.Switch.Level = SourceLevels.All;
            log.Source.Listeners.Add(new TextWriterTraceListener(text));

            // A null type and a null JSON object are each refused with false. Each refusal traces
            // its own warning, which is checked just below.
            Assert.False(log.RecordMetrics(null, "Viewer", "wf1", new JObject { { "seconds", 3 } }));
            Assert.False(log.RecordMetrics("Launch", "Viewer", "wf1", null));

            Assert.Contains("One or more required metrics fields are null: {", text.ToString());
            Assert.Contains("Not valid metrics json: ", text.ToString());
            log.MetricOutputDirectory = null;
            Directory.Delete(directory, true);
        }

        [Fact]
        public void AnHourlyRolloverIntoAnExistingFileAppendsToIt()
        {
            var file = Path.Combine(Path.GetTempPath(), "roll-" + Guid.NewGuid().ToString("N") + ".log");
            // The test takes the file path from stream.Name rather than from the path it passed
            // in, so the assertion reads whichever file the stream actually opened.
            var stream = new RollingFileStream(file, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, "", false);
            var name = stream.Name;
            var first = Encoding.UTF8.GetBytes("first\r\n");
            stream.Write(first, 0, first.Length);
            // An hour has passed: the file of the new hour is the one already written.
            typeof(RollingFileStream).GetField("_lastRolloverTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(stream, DateTime.Now.AddHours(-2));
            var second = Encoding.UTF8.GetBytes("second\r\n");
            stream.Write(second, 0, second.Length);
            stream.Close();

            // Both lines in one file show that the rollover reopened the existing file for
            // appending instead of truncating it.
            Assert.Equal("first\r\nsecond\r\n", File.ReadAllText(name));
            File.Delete(name);
        }

        [Fact]
        public void TraceWritersWithDifferentNamesTraceToTheirOwnSources()
        {
            var text = new StringWriter();
            var importer = new TraceWriter("Program.Tests.Importer");
            importer.Switch.Level = SourceLevels.All;
            importer.Listeners.Add(new TextWriterTraceListener(text));
            // A second writer under another name is created and not used, so its creation must not
            // redirect the importer's output.
            new TraceWriter("Program.Tests.Exporter");

            importer.TraceEvent(TraceEventType.Information, "import started");

            Assert.Contains("import started", text.ToString());
        }
    }
}
