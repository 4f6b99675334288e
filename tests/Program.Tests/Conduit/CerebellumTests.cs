using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dalrilio.Conduit.Framework;
using Interop.AppShellIntegration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests.Conduit
{
    // Cerebellum on the AppShell stand-in, which App.config's AppShellType selects. Tests that steer FakeAppShell.Last share this collection.
    [Collection("AppShell")]
    public class CerebellumTests
    {
        private static bool? Connect(Cerebellum cerebellum)
        {
            // Stays null if the event is never raised within the wait, and xUnit's Assert.True and
            // Assert.False both fail on null.
            bool? connected = null;
            var raised = new ManualResetEvent(false);
            // Subscribes before connecting, so an event raised during ConnectToServerViaAppShell
            // is not missed.
            cerebellum.ServerReadyAndConfigReceived += (sender, e) => { connected = e._connectedToVSP; raised.Set(); };
            cerebellum.ConnectToServerViaAppShell();
            raised.WaitOne(10000);
            return connected;
        }

        [Fact]
        public void ConnectToManagementHostOfUrlWithDockedWindowRaisesServerReady()
        {
            // Item2 is JSON that holds the URL's query parameters under env.
            var env = Utility.ParseUrlQueryString("dalrilio://show?managementHost=127.0.0.1").Item2;
            var managementHost = (string)JObject.Parse(env)["env"]["managementHost"];
            using (var form = new Form())
            using (var cerebellum = new Cerebellum(managementHost, true, GlobalHeaderBarItem.Radiology, 5000, true))
            {
                // The form's handle is compared below as an Int32.
                cerebellum.SetDockingWindows(new Control[] { form });

                Assert.True(Connect(cerebellum));
                Assert.Equal("127.0.0.1", FakeAppShell.Last.VspTicketUrl);
                var windowManager = (FakeWindowManager)FakeAppShell.Last.WindowManager;
                Assert.Equal(new[] { form.Handle.ToInt32() }, windowManager.DockingWindows);
                Assert.True(windowManager.Visible);
            }
        }

        [Fact]
        public void ActivatedClinicalContextComesBackAsApplications()
        {
            using (var cerebellum = new Cerebellum("127.0.0.1", true, GlobalHeaderBarItem.Radiology, 5000, true))
            {
                Assert.True(Connect(cerebellum));
                var study = new ExplicitClinicalStudy { StudyInstanceUid = "1.2.840.1" };
                study.Series.Add(new ExplicitClinicalSeries { SeriesInstanceUid = "1.2.840.1.7" });
                var data = new ExplicitClinicalData();
                data.Studies.Add(study);
                var context = new ClinicalContext();
                context.Applications.Add(new ClinicalApplication { ApplicationId = "viewer", ClinicalData = data });

                // The context is activated and then read back, so the test covers its conversion
                // to application records and back.
                cerebellum.ActivateClinicalContext("default", context);
                var application = cerebellum.GetApplicationsInCurrentClinicalContext().Single();

                Assert.Equal("viewer", application.applicationName);
                Assert.Equal("1.2.840.1", application.studies.Single().studyInstanceUid);
                Assert.Equal(new[] { "1.2.840.1.7" }, application.studies.Single().seriesInstanceUids);
            }
        }

        [Fact]
        public void HostThatNeverAnswersLogonGivesFalseAfterTimeout()
        {
            using (var cerebellum = new Cerebellum("127.0.0.1", true, GlobalHeaderBarItem.Radiology, 500, true))
            {
                // Set after construction and before connecting, so it acts on the shell this
                // cerebellum created, which is then FakeAppShell.Last.
                FakeAppShell.Last.AnswerLogon = false;
                var watch = Stopwatch.StartNew();

                Assert.False(Connect(cerebellum));
                // At least 450 ms shows that the 500 ms timeout ran, allowing for timer slack.
                // Under 9000 ms shows that the event reported false, rather than Connect's
                // 10-second wait running out.
                Assert.InRange(watch.ElapsedMilliseconds, 450, 9000);
            }
        }
    }
}
