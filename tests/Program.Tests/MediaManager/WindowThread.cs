using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// The one STA thread on which the tests open the MediaManager's windows, one after the other, as a host page's UI
    /// thread. Mono's WinForms posts every BackgroundWorker completion to one control (WindowsFormsSynchronizationContext's
    /// invoke_control) made on the first thread that had a window, which may be another test's thread that has gone: the
    /// thread makes that control its own and keeps handling its messages, so the completions reach the windows. It does
    /// so with DoEvents, not a message loop of its own: a window the host opens on it then runs its own loop, whose end
    /// raises Application.ApplicationExit (Mono raises it when the last loop ends), on which the exporter cleans up.
    /// </summary>
    internal static class WindowThread
    {
        private static readonly Control _control;

        static WindowThread()
        {
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Control control = null;
            Thread thread = new Thread(() =>
            {
                // Runs the class constructor first so it cannot later reset invoke_control to the
                // control set below.
                RuntimeHelpers.RunClassConstructor(typeof(WindowsFormsSynchronizationContext).TypeHandle);
                control = new Control();
                // Creating the handle here makes BeginInvoke to this control run on this thread.
                control.CreateControl();
                // Where the field does not exist, nothing is replaced.
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, control);
                ready.Set();
                // DoEvents every 20 ms instead of Application.Run, so a window opened here runs
                // the only loop and its end raises ApplicationExit.
                while (true)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            });
            // Background, so the endless loop does not keep the test process alive.
            thread.IsBackground = true;
            // The apartment state must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // _control is set before any Run can use it.
            ready.Wait();
            _control = control;
        }

        /// <summary>Runs the action on the thread; the task ends when it returns.</summary>
        public static Task Run(Action action)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            // Queued; it runs when DoEvents pumps, or inside the loop of a window open on the
            // thread.
            _control.BeginInvoke((MethodInvoker)(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    // The exception goes to the caller's task instead of ending the pumping
                    // thread.
                    done.SetException(ex);
                }
            }));
            return done.Task;
        }
    }
}
