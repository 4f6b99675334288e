using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks a method the compiler calls when the test assembly is loaded (net48 does not declare it).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// Mono's WinForms runs every BackgroundWorker completion, whichever window started the worker, on the thread that
    /// first made a WinForms synchronisation context, and only while that thread handles its messages. Before any test
    /// opens a window, this thread makes that context and then handles its messages for as long as the tests run, so
    /// the windows the tests open one after the other on threads of their own all hear their workers finish. It does
    /// so with DoEvents rather than a message loop of its own: Application.ApplicationExit is raised when the last
    /// message loop ends, and the windows' loops must stay the last.
    /// </summary>
    internal static class FormsContextThread
    {
        [ModuleInitializer]
        internal static void Start()
        {
            ManualResetEvent made = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                new WindowsFormsSynchronizationContext();
                made.Set();
                while (true)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            made.WaitOne();
        }
    }
}
