using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using JALRAVIO.MediaManager.MediaManager;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// The staged exporter as the host page opens it (MediaManagerImpl.ExportStagedMedia, on the window thread), driven
    /// through its controls on that thread. Disposing closes it and waits for ExportStagedMedia to return.
    /// </summary>
    internal sealed class ExporterWindow : IDisposable
    {
        private readonly Task _host;

        public ExporterWindow(string recipe, string cleanupUrl)
        {
            _host = WindowThread.Run(() => new MediaManagerImpl().ExportStagedMedia(recipe, cleanupUrl, string.Empty));
            Form = WaitFor(() => Application.OpenForms.OfType<MediaExporterForm>().FirstOrDefault(form => form.IsHandleCreated));
            WaitFor(() => OnUIThread(() => Form.IsBusy) ? null : Form);
        }

        public MediaExporterForm Form { get; }

        public string Text(string control)
        {
            return OnUIThread(() => Control(control).Text);
        }

        /// <summary>Types the target folder and Enter, clicks Export and waits until the exporter is idle again.</summary>
        public void ExportTo(string target)
        {
            OnUIThread(() =>
            {
                Control box = Control("_targetTextBox");
                box.Text = target;
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
                ((Button)Control("_exportButton")).PerformClick();
                return box;
            });
            WaitFor(() => OnUIThread(() => Form.IsBusy) ? null : Form, () => "the status reads: " + Text("_exportStatusLabel"));
        }

        public void Dispose()
        {
            Form.Invoke((MethodInvoker)(() => Form.Close()));
            _host.Wait();
        }

        private static T WaitFor<T>(Func<T> get, Func<string> state = null) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            T value;
            while ((value = get()) == null)
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(20))
                {
                    throw new TimeoutException(state == null ? null : state());
                }
                Thread.Sleep(100);
            }
            return value;
        }

        private T OnUIThread<T>(Func<T> get)
        {
            return (T)Form.Invoke(get);
        }

        private Control Control(string name)
        {
            return Form.Controls.Find(name, true).Single();
        }
    }
}
