/*
 * Single shared tray menu holding one Exit item; COMServer attaches the quit handler to that item
 * and ProcessIcon shows the menu.
 */
using System.Windows.Forms;

namespace Dalrilio.Conduit.Client
{
    class TrayContextMenu : ContextMenuStrip
    {
        private static TrayContextMenu _instance = new TrayContextMenu();
        public static TrayContextMenu Instance { get { return _instance; } }

        public ToolStripMenuItem exitItem;

        public TrayContextMenu() : base()
        {

            exitItem = new ToolStripMenuItem();
            exitItem.Text = "Exit";

            this.Items.Add(exitItem);
        }
    }
}
