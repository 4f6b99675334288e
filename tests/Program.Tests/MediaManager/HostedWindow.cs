using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// A MediaManager window as the host page opens it (on the window thread), driven through its controls on that thread.
    /// Disposing closes it and waits for the host's call that opened it to return.
    /// </summary>
    internal abstract class HostedWindow<TForm> : IDisposable where TForm : Form
    {
        private readonly Task _host;

        protected HostedWindow(Action open)
        {
            // open runs on the window thread and returns only when the window closes, so the form
            // is looked up among the open forms.
            _host = WindowThread.Run(open);
            // A form without a handle or already disposed is skipped.
            Form = WaitFor(() => Application.OpenForms.OfType<TForm>().FirstOrDefault(form => form.IsHandleCreated && !form.IsDisposed));
        }

        public TForm Form { get; }

        public void Dispose()
        {
            // Close must run on the form's own thread. The wait then lets the host call return
            // before the next test.
            Form.Invoke((MethodInvoker)(() => Form.Close()));
            _host.Wait();
        }

        public static T WaitFor<T>(Func<T> get, Func<string> state = null) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            T value;
            while ((value = get()) == null)
            {
                // Gives up after 20 s, polling every 100 ms. state is evaluated only to build the
                // timeout message.
                if (watch.Elapsed > TimeSpan.FromSeconds(20))
                {
                    throw new TimeoutException(state == null ? null : state());
                }
                Thread.Sleep(100);
            }
            return value;
        }

        protected T OnUIThread<T>(Func<T> get)
        {
            // Invoke blocks until get has run on the form's thread.
            return (T)Form.Invoke(get);
        }

        protected Control Control(string name)
        {
            // The name must match exactly one control anywhere in the form.
            return Form.Controls.Find(name, true).Single();
        }
    }
}
