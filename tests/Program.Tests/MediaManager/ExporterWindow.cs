using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JALRAVIO.MediaManager.MediaManager;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// The staged exporter as the host page opens it (MediaManagerImpl.ExportStagedMedia, on the window thread), driven
    /// through its controls on that thread, in the given culture (e.g. "ja-JP") or the thread's own. Disposing closes it and
    /// waits for ExportStagedMedia to return.
    /// </summary>
    internal sealed class ExporterWindow : HostedWindow<MediaExporterForm>
    {
        public ExporterWindow(string recipe, string cleanupUrl, string culture = null)
            : base(() =>
            {
                // The culture is changed only for this call and restored even if it throws, so
                // later windows on this thread keep the old one.
                CultureInfo before = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = culture == null ? before : new CultureInfo(culture);
                try
                {
                    new MediaManagerImpl().ExportStagedMedia(recipe, cleanupUrl, string.Empty);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = before;
                }
            })
        {
            // The exporter is busy while it initializes; tests start only once it is idle.
            WaitFor(() => OnUIThread(() => Form.IsBusy) ? null : Form);
        }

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
                // OnKeyPress is protected, so Enter is sent through reflection, as typing it
                // would.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
                ((Button)Control("_exportButton")).PerformClick();
                // OnUIThread needs a result; the returned box is not used.
                return box;
            });
            // On timeout the message carries the status label text.
            WaitFor(() => OnUIThread(() => Form.IsBusy) ? null : Form, () => "the status reads: " + Text("_exportStatusLabel"));
        }
    }
}
