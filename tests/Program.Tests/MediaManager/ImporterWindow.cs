using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JALRAVIO.MediaManager.MediaManager;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// The importer as the host page opens it (MediaManagerImpl.ImportMedia, on the window thread, after SetSkin when a
    /// skin is given), driven through its controls on that thread. Disposing closes it and waits for ImportMedia to return.
    /// </summary>
    internal sealed class ImporterWindow : HostedWindow<MediaImporterForm>
    {
        /// <summary>
        /// The action runs on the window thread and returns only when ImportMedia does, so the
        /// importer and its manager are built there, as the host page builds them.
        /// </summary>
        public ImporterWindow(string importInfo, string skin = null)
            : base(() =>
            {
                IMediaManager mediaManager = new MediaManagerImpl();
                // SetSkin comes before ImportMedia and only when a skin is given, so the default
                // skin path is also exercised.
                if (skin != null)
                {
                    mediaManager.SetSkin(skin);
                }
                mediaManager.ImportMedia(importInfo);
            })
        {
        }

        public string Status
        {
            get { return OnUIThread(() => Control("_importStatusLabel").Text); }
        }

        public int Height(string control)
        {
            return OnUIThread(() => Control(control).Height);
        }

        /// <summary>The texts of the tree's nodes, depth first, indented by two spaces a level.</summary>
        public string[] Tree
        {
            get { return OnUIThread(() => Lines(((TreeView)Control("_dicomDirTreeView")).Nodes, "").ToArray()); }
        }

        /// <summary>Clicks the button and returns at once (it may open a modal dialog).</summary>
        public void Click(string button)
        {
            // BeginInvoke, not OnUIThread: a modal dialog opened by the click runs its own loop,
            // and a synchronous call would wait until that dialog closed.
            Form.BeginInvoke((MethodInvoker)(() => ((Button)Control(button)).PerformClick()));
        }

        public void Check(string checkBox)
        {
            OnUIThread(() => ((CheckBox)Control(checkBox)).Checked = true);
        }

        public void Type(string textBox, string text)
        {
            OnUIThread(() => Control(textBox).Text = text);
        }

        /// <summary>Waits for a dialog of the type the importer opened on its thread.</summary>
        public Form WaitForDialog(string type)
        {
            // InvokeRequired is false only for forms made on this thread, so a dialog left open by
            // another thread is never matched; null is yielded until one is shown.
            return WaitFor(() => OnUIThread(() => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && !form.InvokeRequired && form.GetType().Name == type)));
        }

        /// <summary>Waits until the status reads the text and the importer is idle again.</summary>
        public void WaitForStatus(string status)
        {
            // The label can read the text while the importer still works, so IsBusy must also be
            // false; the second lambda reports the last status on timeout.
            WaitFor(() => Status == status && !OnUIThread(() => Form.IsBusy) ? status : null, () => "the status reads: " + Status);
        }

        private static IEnumerable<string> Lines(TreeNodeCollection nodes, string indent)
        {
            foreach (TreeNode node in nodes)
            {
                // A root "A" with child "B" yields "A" then "  B".
                yield return indent + node.Text;
                foreach (string line in Lines(node.Nodes, indent + "  "))
                {
                    yield return line;
                }
            }
        }
    }
}
