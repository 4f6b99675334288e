/*
 * Checks that SingleLinePatternLayout writes a multi-line message as one line: a layout and a
 * TextWriterAppender over a StringWriter are attached to a fresh log4net repository, one message
 * with CRLF and LF breaks is logged, and the captured text is compared.
 */
using System;
using System.IO;
using JALRAVIO.CentralizedLogging.Log4netExtensions;
using log4net;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace Program.Tests.Database
{
    public class SingleLinePatternLayoutTests
    {
        [Fact]
        public void MultiLineMessageIsWrittenOnOneLine()
        {
            var layout = new SingleLinePatternLayout { ConversionPattern = "%level %message%newline" };
            layout.ActivateOptions();
            var writer = new StringWriter();
            var appender = new TextWriterAppender { Layout = layout, Writer = writer };
            appender.ActivateOptions();
            // A repository named by a new GUID keeps this configuration away from the default
            // repository and from other tests.
            var repository = LogManager.CreateRepository(Guid.NewGuid().ToString("N"));
            BasicConfigurator.Configure(repository, appender);

            LogManager.GetLogger(repository.Name, "test").Info("Study imported:\r\nPatient P1\n\nSeries 3");

            // Each break becomes a literal backslash-n: the CRLF gives one, and the two LFs around
            // the empty line give only one; just the %newline at the end stays a real line end.
            Assert.Equal("INFO Study imported:\\nPatient P1\\nSeries 3" + Environment.NewLine, writer.ToString());
        }
    }
}
