using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Interop.AppShellIntegration;

namespace Dalrilio.JalsaVex.Examples
{
    /// <summary>
    /// Plays the GARVIVEX OAF radiology host's part for the JalsaVex adapter: it has a viewport window, creates the adapter,
    /// launches Dalrilio into the viewport for a study, asks for the launch menu, closes and quits. The AppShell stand-in
    /// (selected in App.config) is the Conduit side.
    /// </summary>
    public static class Program
    {
        private const string LaunchInstance = "{3EB22A6C-D0ED-4957-9EF3-406E99326EE1}";
        private const string CloseInstance = "{57C563AA-85E5-4DD2-A114-0BDA888DA9F8}";
        private const string MrsContextId = "{D65A3042-233F-4BD9-AADC-9CFED7FCDACB}";

        [STAThread]
        public static void Main()
        {
            var viewport = new Form { Text = "OAF viewport", ClientSize = new System.Drawing.Size(800, 600) };
            var launchContext = "<Context>"
                + Key("dpintegration.winhandle.hrs", viewport.Handle.ToInt32().ToString("X"))
                + Key("dpintegration.application.0.applicationid.hrs", "viewer")
                + Key("dpintegration.application.0.studyuid.0.hrs", "1.2.840.113619.2.55.3.1")
                + Key("dpintegration.application.0.seriesuid.0.hrs", "1.2.840.113619.2.55.3.1.2")
                + Key("study.uid.hrs", "1.2.840.113619.2.55.3.1")
                + Key("study.selectedimages.uid.hrs", "1.2.840.113619.2.55.3.1.2.3")
                + "</Context>";

            GARVIVEX.IOAFAdapter2 adapter = new OafAdapter();
            adapter.Initialize("");
            // The adapter builds its form on its own UI thread; a host calls it later, on the user's actions.
            var form = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != viewport));

            adapter.Run2(LaunchInstance, launchContext, MrsContextId, "<Rect/>");
            WaitFor(() => FakeAppShell.Last.ClinicalContext);
            Console.WriteLine("AppShell stand-in, profile '{0}': {1}", FakeAppShell.Last.Profile, FakeAppShell.Last.ClinicalContext);
            Console.WriteLine("Adapter form visible: {0}, bounds {1}", form.Visible, form.Bounds);

            var queryContext = "<Context>" + Key("dpintegration.scopeofquery.hrs", "1") + "</Context>";
            Console.WriteLine("Menu: {0}", adapter.QueryFunctionality2(queryContext, MrsContextId));

            adapter.Run2(CloseInstance, "<Context/>", MrsContextId, "<Rect/>");
            Console.WriteLine("Adapter form visible: {0}", form.Visible);

            adapter.OnQuit(MrsContextId);
        }

        private static string Key(string name, string value)
        {
            return string.Format("<Key Name=\"{0}\">{1}</Key>", name, value);
        }

        private static T WaitFor<T>(Func<T> value) where T : class
        {
            for (var i = 0; i < 300; i++)
            {
                var v = value();
                if (v != null)
                {
                    return v;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }
    }
}
