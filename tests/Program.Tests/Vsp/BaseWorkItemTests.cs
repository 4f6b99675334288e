/*
 * Builds a work item from launch-context JSON that names a scratch location, a log location and
 * launch data. It then checks that the item writes the study UID into scratch and logs into
 * exactly one .log file under logs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JALRAVIO.Logging;
using JALRAVIO.VSP.Common;
using Xunit;

namespace Program.Tests.Vsp
{
    public class BaseWorkItemTests
    {
        private class ReportItem : BaseWorkItem
        {
            public ReportItem(LaunchContextHelper launchContext) : base(launchContext)
            {
                ((Log)Log).Source.Switch.Level = SourceLevels.All;
            }

            public void Write()
            {
                // ScratchSpaceRoot is joined by plain concatenation, so the assertion on
                // Path.Combine(scratch, "report.txt") expects it to end with a separator.
                File.WriteAllText(ScratchSpaceRoot + "report.txt", StudyInstanceUID);
                Log.Info("Report written for " + ApplicationName);
            }
        }

        [Fact]
        public void WorkItemWritesIntoItsScratchLocationAndLogsIntoItsLogLocation()
        {
            var directory = Path.Combine(Path.GetTempPath(), "vsp-" + Guid.NewGuid().ToString("N"));
            var scratch = Directory.CreateDirectory(Path.Combine(directory, "scratch")).FullName;
            // The logs folder is not created here; the later lookup of its single .log file needs
            // logging to have created it.
            var logs = Path.Combine(directory, "logs");
            var launchContext = LaunchContextHelper.Construct("{\"application\":{\"name\":\"Reports\",\"scratchLocation\":\"" + scratch
                + "\",\"logLocation\":\"" + logs + "\",\"launchData\":{\"studyInstanceUid\":\"1.2.3\"}}}");

            // The constructor set the level to All, so the Info message is written.
            new ReportItem(launchContext).Write();

            Assert.Equal("1.2.3", File.ReadAllText(Path.Combine(scratch, "report.txt")));
            Assert.Contains("Report written for Reports", File.ReadAllText(Directory.GetFiles(logs, "*.log").Single()));
            Directory.Delete(directory, true);
        }
    }
}
