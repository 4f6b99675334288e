/*
 * Drives OafAdapter the way its host does. Initialize starts the adapter's own UI thread. Run2
 * with the launch or close instance id and an XML key context shows or hides the form.
 * QueryFunctionality2 answers menu queries. OnQuit ends each test in a finally block. The tests
 * read the adapter's private _topForm and the AppShell's activated context by polling with
 * WaitFor, because both are set asynchronously on other threads.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dalrilio.JalsaVex;
using Interop.AppShellIntegration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests.JalsaVex
{
    // The OAF adapter as the host drives it, with the AppShell stand-in (App.config's AppShellType) as the Conduit side and
    // the Win32 stand-in behind its user32 calls.
    [Collection("AppShell")]
    public class OafAdapterTests
    {
        /// <summary>
        /// The first argument of Run2 picks the action: launch or close. The context id is passed
        /// unchanged on every call.
        /// </summary>
        private const string LaunchInstance = "{3EB22A6C-D0ED-4957-9EF3-406E99326EE1}";
        private const string CloseInstance = "{57C563AA-85E5-4DD2-A114-0BDA888DA9F8}";
        private const string MrsContextId = "{D65A3042-233F-4BD9-AADC-9CFED7FCDACB}";

        // LAUNCH in the viewport: the viewer on study 1.2.3 (also named by study.uid.hrs), series 1.2.3.4, then the further keys.
        private static void Launch(OafAdapter adapter, Form viewport, params string[] namesAndValues)
        {
            // Default keys are prepended so each test passes only its extra pairs. Names stay at
            // even indexes and values at odd ones.
            namesAndValues = new[]
            {
                "dpintegration.application.0.applicationid.hrs", "viewer",
                "dpintegration.application.0.studyuid.0.hrs", "1.2.3",
                "dpintegration.application.0.seriesuid.0.hrs", "1.2.3.4",
                "study.uid.hrs", "1.2.3"
            }.Concat(namesAndValues).ToArray();
            // The window handle is written as uppercase hex of its 32-bit value, for example
            // 0x1A2B becomes "1A2B".
            var xml = string.Format("<Context><Key Name=\"dpintegration.winhandle.hrs\">{0:X}</Key>", viewport.Handle.ToInt32());
            // The loop steps through name and value pairs; an odd-length array would throw at i +
            // 1.
            for (var i = 0; i < namesAndValues.Length; i += 2)
            {
                xml += string.Format("<Key Name=\"{0}\">{1}</Key>", namesAndValues[i], namesAndValues[i + 1]);
            }
            adapter.Run2(LaunchInstance, xml + "</Context>", MrsContextId, "<Rect/>");
        }

        private static T WaitFor<T>(Func<T> value) where T : class
        {
            // 200 tries with 50 ms between them give about ten seconds before a TimeoutException.
            for (var i = 0; i < 200; i++)
            {
                var v = value();
                if (v != null)
                {
                    return v;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        // Starts the adapter and gives the form its UI thread built.
        private static Form Initialize(OafAdapter adapter)
        {
            adapter.Initialize("");
            // The form is built on the adapter's own thread, so the private field may still be
            // null or the handle not yet created when Initialize returns.
            var field = typeof(OafAdapter).GetField("_topForm", BindingFlags.NonPublic | BindingFlags.Instance);
            // Returns null until the field holds a Form whose handle exists, which keeps WaitFor
            // polling.
            return WaitFor(() => field.GetValue(adapter) is Form form && form.IsHandleCreated ? form : null);
        }

        [Fact]
        public void LaunchActivatesContextFromKeysAndShowsFormInViewportUntilClose()
        {
            using (var viewport = new Form { ClientSize = new Size(640, 480) })
            {
                var adapter = new OafAdapter();
                var form = Initialize(adapter);
                // The AppShell object is read once the adapter has been initialized. Its
                // ClinicalContext and Profile are what the assertions inspect.
                var appShell = FakeAppShell.Last;
                try
                {
                    // Two studies; only the first is also named by a study.uid.hrs key.
                    Launch(adapter, viewport, "dpintegration.application.0.studyuid.1.hrs", "1.2.5", "dpintegration.application.0.seriesuid.1.hrs", "1.2.5.6");

                    // ClinicalContext stays null until the launch has been processed, so it is
                    // polled before it is parsed.
                    var activated = JObject.Parse(WaitFor(() => appShell.ClinicalContext));
                    var expected = JObject.Parse(@"{'applications':[{'applicationId':'viewer','clinicalData':{'studies':[
                        {'studyInstanceUid':'1.2.3','series':[{'seriesInstanceUid':'1.2.3.4'}]},
                        {'studyInstanceUid':'1.2.5','series':[{'seriesInstanceUid':'1.2.5.6'}]}]}}]}");
                    // DeepEquals compares structure, not formatting. The actual JSON is the
                    // failure message, so a mismatch shows what was activated.
                    Assert.True(JToken.DeepEquals(expected, activated), activated.ToString());
                    Assert.Equal("default", appShell.Profile);
                    Assert.True(form.Visible);
                    // The form is sized to the viewport's client area, 640 by 480 here.
                    Assert.Equal(viewport.ClientSize, form.Size);

                    // A close with an empty context hides the form without quitting the adapter.
                    adapter.Run2(CloseInstance, "<Context/>", MrsContextId, "<Rect/>");
                    Assert.False(form.Visible);
                }
                finally
                {
                    // OnQuit runs in finally, so a failing assertion still shuts the adapter down
                    // before the next test in the collection.
                    adapter.OnQuit(MrsContextId);
                }
            }
        }

        [Fact]
        public void QueryRightAfterInitializeIsAnswered()
        {
            var adapter = new OafAdapter();
            // There is deliberately no wait for the form here, so the query arrives right after
            // Initialize returns.
            adapter.Initialize("");
            try
            {
                // Scope 0 is answered with an empty MenuItem.
                Assert.Equal("<MenuItem/>", adapter.QueryFunctionality2("<Context><Key Name=\"dpintegration.scopeofquery.hrs\">0</Key></Context>", MrsContextId));
            }
            finally
            {
                adapter.OnQuit(MrsContextId);
            }
        }

        [Fact]
        public void CurrentContextQueryListsApplicationStudiesAndSeriesOfTheActiveContext()
        {
            using (var viewport = new Form { ClientSize = new Size(640, 480) })
            {
                var adapter = new OafAdapter();
                Initialize(adapter);
                var appShell = FakeAppShell.Last;
                try
                {
                    Launch(adapter, viewport);
                    // The test waits for the activation so that the query below sees an active
                    // context.
                    WaitFor(() => appShell.ClinicalContext);

                    // Scope 1 lists the active context as one item per application with its study
                    // and series.
                    var menu = adapter.QueryFunctionality2("<Context><Key Name=\"dpintegration.scopeofquery.hrs\">1</Key></Context>", MrsContextId);

                    Assert.Equal("<MenuItem><MenuItem Name=\"viewer\" ApplicationID=\"viewer\" StudyUID=\"1.2.3\" SeriesUID=\"1.2.3.4\"/></MenuItem>", menu);
                }
                finally
                {
                    adapter.OnQuit(MrsContextId);
                }
            }
        }
    }
}
