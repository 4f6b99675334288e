/*
 * Window that opens on the remembered screen, sized to that screen's working area and then
 * maximized. When the window moves to another monitor it records that screen through ScreenHelper.
 * Closing only hides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalrilio.Conduit.Client
{
    public class TopForm : Form
    {
        private Screen _currentScreen;
        private System.ComponentModel.IContainer components = null;

        public TopForm()
        {
            _currentScreen = ScreenHelper.GetStartupScreen();
            this.Location = _currentScreen.WorkingArea.Location;

            InitializeComponent();

            // Subtracts the caption height so the title bar plus the client area fit inside the
            // working area.
            int adjustedClientAreaHeight = _currentScreen.WorkingArea.Height - SystemInformation.CaptionHeight;
            this.ClientSize = new System.Drawing.Size(_currentScreen.WorkingArea.Width, adjustedClientAreaHeight);

            this.WindowState = FormWindowState.Maximized;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Attached at Load, so moves made while the constructor positions the form are not
            // recorded.
            this.Move += new EventHandler(OnMove);
        }

        private void OnMove(object sender, EventArgs e)
        {
            Screen newScreen = Screen.FromControl(this);
            // Saves only when the device changes, not on every Move event.
            if (newScreen.DeviceName != _currentScreen.DeviceName)
            {
                ScreenHelper.SetStartupScreen(newScreen);
                _currentScreen = newScreen;
            }
        }

        private void OnClosing(object sender, FormClosingEventArgs args)
        {
            this.Hide();
            // Cancelling keeps the form object alive so it can be shown again after the user
            // closes it.
            args.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopForm));
            this.SuspendLayout();
            // 
            // TopForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TopForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new FormClosingEventHandler(OnClosing);
            this.Load += new EventHandler(OnLoad);
            this.ResumeLayout(false);
        }
    }
}
