using System;
using System.Drawing;
using System.Windows.Forms;

using Dalrilio.Conduit.Client.Properties;

namespace Dalrilio.Conduit.Client
{
	/// <summary>
	/// ProcessIcon represents a managed Notification Area icon.
	/// </summary>
	class ProcessIcon : IDisposable
	{
		/// <summary>
		/// The NotifyIcon object.
		/// </summary>
		NotifyIcon ni;

		/// <summary>
		/// Constructor for ProcessIcon.
		/// </summary>
		public ProcessIcon()
		{
			ni = new NotifyIcon();
		}

		/// <summary>
		/// Displays the icon in the system tray.
		/// </summary>
		public void Display()
		{
			// Put the icon in the system tray and allow it react to mouse clicks.			
            ni.MouseClick += new MouseEventHandler(ni_MouseClick);
			// The icon comes from the resources and the hover text is fixed here.
			ni.Icon = Resources.IntegrationClientIcon;
			ni.Text = "Dalrilio Integration Client";
			ni.Visible = true;
            // Every ProcessIcon shares this one TrayContextMenu instance, so they all show the
            // same items.
            ni.ContextMenuStrip = TrayContextMenu.Instance;
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public void Dispose()
		{		
			// Clean up any components being used.
			ni.Dispose();
		}

        private void ni_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
	}
}
