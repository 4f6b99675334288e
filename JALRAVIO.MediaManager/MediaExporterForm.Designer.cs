namespace JALRAVIO.MediaManager.MediaManager
{
    partial class MediaExporterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaExporterForm));
            this._exportProgressBar = new System.Windows.Forms.ProgressBar();
            this._exportStatusLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._exportCancelButton = new System.Windows.Forms.Button();
            this._exportButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._imapiErrorMessageLinkLabel = new System.Windows.Forms.LinkLabel();
            this._availableSpaceOnMediaLabel = new System.Windows.Forms.Label();
            this._estimatedSizeOnMediaLabel = new System.Windows.Forms.Label();
            this._browseTargetButton = new System.Windows.Forms.Button();
            this._targetTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _exportProgressBar
            // 
            this._exportProgressBar.Location = new System.Drawing.Point(29, 448);
            this._exportProgressBar.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._exportProgressBar.Name = "_exportProgressBar";
            this._exportProgressBar.Size = new System.Drawing.Size(816, 55);
            this._exportProgressBar.TabIndex = 23;
            this._exportProgressBar.Tag = "";
            // 
            // _exportStatusLabel
            // 
            this._exportStatusLabel.AutoSize = true;
            this._exportStatusLabel.Location = new System.Drawing.Point(29, 403);
            this._exportStatusLabel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this._exportStatusLabel.Name = "_exportStatusLabel";
            this._exportStatusLabel.Size = new System.Drawing.Size(0, 32);
            this._exportStatusLabel.TabIndex = 22;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(32, 367);
            this.label3.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(816, 5);
            this.label3.TabIndex = 21;
            // 
            // _exportCancelButton
            // 
            this._exportCancelButton.Enabled = false;
            this._exportCancelButton.Location = new System.Drawing.Point(624, 296);
            this._exportCancelButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._exportCancelButton.Name = "_exportCancelButton";
            this._exportCancelButton.Size = new System.Drawing.Size(200, 55);
            this._exportCancelButton.TabIndex = 20;
            this._exportCancelButton.Text = "Stop";
            this._exportCancelButton.UseVisualStyleBackColor = true;
            this._exportCancelButton.Click += new System.EventHandler(this._exportCancelButton_Click);
            // 
            // _exportButton
            // 
            this._exportButton.Location = new System.Drawing.Point(408, 296);
            this._exportButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._exportButton.Name = "_exportButton";
            this._exportButton.Size = new System.Drawing.Size(200, 55);
            this._exportButton.TabIndex = 19;
            this._exportButton.Text = "Export";
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Click += new System.EventHandler(this._exportButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._imapiErrorMessageLinkLabel);
            this.groupBox1.Controls.Add(this._availableSpaceOnMediaLabel);
            this.groupBox1.Controls.Add(this._estimatedSizeOnMediaLabel);
            this.groupBox1.Controls.Add(this._browseTargetButton);
            this.groupBox1.Controls.Add(this._targetTextBox);
            this.groupBox1.Location = new System.Drawing.Point(29, 29);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.groupBox1.Size = new System.Drawing.Size(811, 253);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Target";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 150);
            this.label2.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(353, 32);
            this.label2.TabIndex = 8;
            this.label2.Text = "Available Space on Media:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 110);
            this.label1.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(337, 32);
            this.label1.TabIndex = 7;
            this.label1.Text = "Estimated Size on Media:";
            // 
            // _imapiErrorMessageLinkLabel
            // 
            this._imapiErrorMessageLinkLabel.AutoSize = true;
            this._imapiErrorMessageLinkLabel.LinkColor = System.Drawing.Color.Red;
            this._imapiErrorMessageLinkLabel.Location = new System.Drawing.Point(24, 191);
            this._imapiErrorMessageLinkLabel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this._imapiErrorMessageLinkLabel.Name = "_imapiErrorMessageLinkLabel";
            this._imapiErrorMessageLinkLabel.Size = new System.Drawing.Size(773, 32);
            this._imapiErrorMessageLinkLabel.TabIndex = 5;
            this._imapiErrorMessageLinkLabel.TabStop = true;
            this._imapiErrorMessageLinkLabel.Text = "CD/DVD Burning is disabled because IMAPI is not available.";
            this._imapiErrorMessageLinkLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this._imapiErrorMessageLinkLabel.Visible = false;
            // 
            // _availableSpaceOnMediaLabel
            // 
            this._availableSpaceOnMediaLabel.AutoSize = true;
            this._availableSpaceOnMediaLabel.Location = new System.Drawing.Point(488, 150);
            this._availableSpaceOnMediaLabel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this._availableSpaceOnMediaLabel.Name = "_availableSpaceOnMediaLabel";
            this._availableSpaceOnMediaLabel.Size = new System.Drawing.Size(78, 32);
            this._availableSpaceOnMediaLabel.TabIndex = 3;
            this._availableSpaceOnMediaLabel.Text = "         ";
            // 
            // _estimatedSizeOnMediaLabel
            // 
            this._estimatedSizeOnMediaLabel.AutoSize = true;
            this._estimatedSizeOnMediaLabel.Location = new System.Drawing.Point(488, 110);
            this._estimatedSizeOnMediaLabel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this._estimatedSizeOnMediaLabel.Name = "_estimatedSizeOnMediaLabel";
            this._estimatedSizeOnMediaLabel.Size = new System.Drawing.Size(78, 32);
            this._estimatedSizeOnMediaLabel.TabIndex = 2;
            this._estimatedSizeOnMediaLabel.Text = "         ";
            // 
            // _browseTargetButton
            // 
            this._browseTargetButton.Location = new System.Drawing.Point(595, 41);
            this._browseTargetButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._browseTargetButton.Name = "_browseTargetButton";
            this._browseTargetButton.Size = new System.Drawing.Size(200, 55);
            this._browseTargetButton.TabIndex = 1;
            this._browseTargetButton.Text = "Browse";
            this._browseTargetButton.UseVisualStyleBackColor = true;
            this._browseTargetButton.Click += new System.EventHandler(this._browseTargetButton_Click);
            // 
            // _targetTextBox
            // 
            this._targetTextBox.Location = new System.Drawing.Point(19, 48);
            this._targetTextBox.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._targetTextBox.Name = "_targetTextBox";
            this._targetTextBox.Size = new System.Drawing.Size(553, 38);
            this._targetTextBox.TabIndex = 0;
            this._targetTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._targetTextBox_KeyPress);
            this._targetTextBox.Validated += new System.EventHandler(this._targetTextBox_Validated);
            // 
            // MediaExporterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(184)))), ((int)(((byte)(169)))));
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(869, 517);
            this.Controls.Add(this._exportProgressBar);
            this.Controls.Add(this._exportStatusLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._exportCancelButton);
            this.Controls.Add(this._exportButton);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MediaExporterForm";
            this.Text = "MediaExporterForm";
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar _exportProgressBar;
        private System.Windows.Forms.Label _exportStatusLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _exportCancelButton;
        private System.Windows.Forms.Button _exportButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label _availableSpaceOnMediaLabel;
        private System.Windows.Forms.Label _estimatedSizeOnMediaLabel;
        private System.Windows.Forms.Button _browseTargetButton;
        private System.Windows.Forms.TextBox _targetTextBox;
        private System.Windows.Forms.LinkLabel _imapiErrorMessageLinkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
