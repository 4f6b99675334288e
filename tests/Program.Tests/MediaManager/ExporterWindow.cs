using System.Reflection;
using System.Windows.Forms;
using JALRAVIO.MediaManager.MediaManager;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// The staged exporter as the host page opens it (MediaManagerImpl.ExportStagedMedia, on the window thread), driven
    /// through its controls on that thread. Disposing closes it and waits for ExportStagedMedia to return.
    /// </summary>
    internal sealed class ExporterWindow : HostedWindow<MediaExporterForm>
    {
        public ExporterWindow(string recipe, string cleanupUrl)
            : base(() => new MediaManagerImpl().ExportStagedMedia(recipe, cleanupUrl, string.Empty))
        {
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
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
                ((Button)Control("_exportButton")).PerformClick();
                return box;
            });
            WaitFor(() => OnUIThread(() => Form.IsBusy) ? null : Form, () => "the status reads: " + Text("_exportStatusLabel"));
        }
    }
}
