using System.Windows.Forms;

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// An error message box kept above the importer, which is a top-most window.
    /// </summary>
    public static class CustomizedMessageBox
    {
        public static DialogResult ShowDialog(string message)
        {
            // A temporary top-most owner keeps the box above top-most windows and is disposed once
            // the box closes.
            using (Form owner = new Form { TopMost = true })
            {
                return MessageBox.Show(owner, message, "Error".Tr(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
