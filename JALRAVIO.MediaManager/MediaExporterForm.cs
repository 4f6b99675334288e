/*
 * A Windows Forms view for exporting a staged recipe, kept passive. Each property setter the
 * presenter calls is marshalled onto the UI thread through RunOnUIThread, and each user action is
 * forwarded to the presenter. The presenter exists only after SetStagedExportInfo, so that call
 * must come before the form takes input; until then IsBusy reports false. The same method hooks
 * application exit so the presenter can clean up the staged data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JALRAVIO.IMAPIv2Wrapper;
using JALRAVIO.MediaManager.AnonymizationOptions;
using Translator;

namespace JALRAVIO.MediaManager.MediaManager
{
    public partial class MediaExporterForm : Form, IMediaExporterView
    {
        IMediaExporterPresenter _presenter;

        public string Target
        {
            get { return _targetTextBox.Text; }
            set
            {
                this.RunOnUIThread(() =>
                {
                    _targetTextBox.Text = value;
                });
            }
        }

        public string EstimatedSizeOnMedia
        {
            set
            {
                this.RunOnUIThread(() =>
                {
                    _estimatedSizeOnMediaLabel.Text = value;
                });
            }
        }

        public string AvailableSapceOnTarget
        {
            set
            {
                this.RunOnUIThread(() =>
                {
                    _availableSpaceOnMediaLabel.Text = value;
                });
            }
        }

        public bool EnableBrowse
        {
            set
            {
                this.RunOnUIThread(() =>
                {
                    _browseTargetButton.Enabled = value;
                });
            }
        }

        public bool EnableExport
        {
            set
            {
                this.RunOnUIThread(() =>
                {
                    _exportButton.Enabled = value;
                });
            }
        }

        public bool EnableStop
        {
            set
            {
                this.RunOnUIThread(() =>
                {
                    _exportCancelButton.Enabled = value;
                });
            }
        }

        public string Status
        {
            set
            {
                this.RunOnUIThread(() =>
                {
                    _exportStatusLabel.Text = value;
                });
            }
        }

        /// <summary>
        /// The setter expects a fraction and scales it by 100, so 0.5 shows as 50, while the getter
        /// returns the bar's raw 0 to 100 value. A fraction above 1 exceeds the bar's default
        /// maximum of 100, and the assignment throws.
        /// </summary>
        public double Percentage
        {
            get
            {
                return _exportProgressBar.Value;
            }
            set
            {
                this.RunOnUIThread(() =>
                {
                    _exportProgressBar.Value = (int)(value * 100);
                });
            }
        }

        /// <summary>
        /// Null-safe, so it can be queried before SetStagedExportInfo has created the presenter.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _presenter == null ? false : _presenter.IsBusy;
            }
        }

        public MediaExporterForm()
        {
            InitializeComponent();

            //Localization
            this._exportCancelButton.Text = "Stop".Tr();
            this._exportButton.Text = "Export".Tr();
            this.groupBox1.Text = "Target".Tr();
            this.label2.Text = "Available Space on Media:".Tr();
            this.label1.Text = "Estimated Size on Media:".Tr();
            this._browseTargetButton.Text = "Browse".Tr();
            // Japanese UI gets Meiryo and any other language Arial, both at 8.25 point.
            if (Translator.isJapanese())
                this.Font = new System.Drawing.Font("Meiryo", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            else
                this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));


            UpdateImapiErrorLables();
        }

        public void SetStagedExportInfo(string recipe, string cleanupURL, bool isJapan)
        {
            // Each call adds another exit handler.
            Application.ApplicationExit += OnExit;
            CreateHandle(); // the initializing worker reaches the controls on this thread, not while it builds them
            _presenter = new MediaExporterPresenter(this);
            _presenter.InitializeStaged(recipe, cleanupURL, isJapan);
        }

        private void OnExit(object sender, EventArgs e)
        {
            _presenter.CleanUpStaged();
        }

        private void _browseTargetButton_Click(object sender, EventArgs e)
        {
            _presenter.Browse();
        }

        private void _exportButton_Click(object sender, EventArgs e)
        {
            _presenter.Export();
        }

        private void _exportCancelButton_Click(object sender, EventArgs e)
        {
            _presenter.Stop();
        }

        /// <summary>
        /// Shows the red link label only when IMAPI is unavailable, replacing its designer text
        /// with the translated reason and logging that reason as a warning.
        /// </summary>
        private void UpdateImapiErrorLables()
        {
            _imapiErrorMessageLinkLabel.Visible = !ImapiUtil.IsImapiAvailable;

            if (!ImapiUtil.IsImapiAvailable)
            {
                _imapiErrorMessageLinkLabel.Text = ImapiUtil.ErrorDescription.Tr();
                Globals.Log.Warn(_imapiErrorMessageLinkLabel.Text);
            }
        }

        /// <summary>
        /// Enter commits the typed target to the presenter at once, without waiting for focus to
        /// leave the box.
        /// </summary>
        private void _targetTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                _presenter.Target = _targetTextBox.Text;
            }
        }

        /// <summary>
        /// Leaving the box also commits the target, but not while the form is hidden.
        /// </summary>
        private void _targetTextBox_Validated(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                _presenter.Target = _targetTextBox.Text;
            }
        }
    }
}
