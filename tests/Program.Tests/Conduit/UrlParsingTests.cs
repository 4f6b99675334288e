/*
 * Checks how Utility.ParseUrlQueryString turns a custom-scheme launch URL into a verb plus two
 * JSON strings, one holding an "env" object and one a "context" object. Each test parses one URL
 * and inspects the verb and the parsed JSON. One test hooks a trace listener onto the class's
 * private log to see what reaches information level, and the last expects a launchbasic URL with
 * only an applicationId to throw.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Dalrilio.Conduit.Framework;
using JALRAVIO.Logging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests.Conduit
{
    public class UrlParsingTests
    {
        [Fact]
        public void LaunchBasicWithPatientBecomesLaunch()
        {
            // launchbasic with a patientId comes back as the plain launch verb; managementHost
            // goes into the env JSON and the launch fields into the context JSON.
            var (verb, env, context) = Utility.ParseUrlQueryString("dalrilio://launchbasic?applicationId=viewer&patientId=P1&managementHost=mh&profile=pr");

            Assert.Equal("launch", verb);
            Assert.Equal("mh", (string)JObject.Parse(env)["env"]["managementHost"]);
            var ctx = JObject.Parse(context)["context"];
            Assert.Equal("viewer", (string)ctx["applicationId"]);
            Assert.Equal("P1", (string)ctx["patientId"]);
        }

        [Fact]
        public void LaunchBasicWithStudyListBecomesLaunchDirect()
        {
            // A comma-separated studyInstanceUid switches the verb to launchdirect and becomes a
            // studies array with one object per UID, in URL order: 1.2.3,1.2.4 gives two entries.
            var (verb, _, context) = Utility.ParseUrlQueryString("dalrilio://launchbasic?applicationId=viewer&studyInstanceUid=1.2.3,1.2.4");

            Assert.Equal("launchdirect", verb);
            var studies = (JArray)JObject.Parse(context)["context"]["studies"];
            Assert.Equal(new[] { "1.2.3", "1.2.4" }, new[] { (string)studies[0]["studyInstanceUid"], (string)studies[1]["studyInstanceUid"] });
        }

        [Fact]
        public void LaunchBasicWithStudyListKeepsStudyUidsOutOfInfoLog()
        {
            // Reads the private static _log field by reflection to reach the TraceSource behind
            // it, so the test hears exactly what ParseUrlQueryString logs.
            var source = ((Log)typeof(Utility).GetField("_log", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Source;
            var info = new StringWriter();
            // The EventTypeFilter lets only Information and more severe events into the writer,
            // while the switch at All lets every event reach the listener, so the writer holds
            // what an information-level log would show.
            var listener = new TextWriterTraceListener(info) { Filter = new EventTypeFilter(SourceLevels.Information) };
            source.Switch.Level = SourceLevels.All;
            source.Listeners.Add(listener);
            Utility.ParseUrlQueryString("dalrilio://launchbasic?applicationId=viewer&studyInstanceUid=1.2.3,1.2.4");
            source.Listeners.Remove(listener);

            Assert.Contains("Constructing verbContext for 2 studies", info.ToString());
            // The study count must reach information level but the UIDs must not; 1.2.4 does not
            // occur in the expected message text, so its absence shows the UID list was kept out.
            Assert.DoesNotContain("1.2.4", info.ToString());
        }

        [Fact]
        public void Base64LaunchContextWithPlusIsDecodedOnce()
        {
            // The trailing >>> characters are chosen so the base64 form holds a '+', which the
            // next line confirms before the real check.
            var json = "{\"context\":{\"applicationId\":\"viewer\",\"patientId\":\"P1>>>\"}}";
            var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            Assert.Contains("+", base64);

            // EscapeDataString turns '+' into %2B; the patientId survives only if the value is
            // unescaped once and the '+' is not read as a space.
            var (verb, _, context) = Utility.ParseUrlQueryString("dalrilio://launch?launchContext=" + Uri.EscapeDataString(base64));

            Assert.Equal("launch", verb);
            Assert.Equal("P1>>>", (string)JObject.Parse(context)["context"]["patientId"]);
        }

        [Fact]
        public void LaunchBasicWithoutDetailsIsRejected()
        {
            // With neither patientId nor studyInstanceUid there is nothing to launch, so
            // ArgumentException is expected.
            Assert.Throws<ArgumentException>(() => Utility.ParseUrlQueryString("dalrilio://launchbasic?applicationId=viewer"));
        }
    }
}
