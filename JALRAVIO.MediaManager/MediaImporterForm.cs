/*
 * A Windows Forms window that lets a user pick a folder of DICOM media, shows its directory as a
 * tri-state checkbox tree, and imports the checked instances to a DICOM server. The host calls
 * SetImportInfo with an XML string giving the server address, AE title, port, user, source path
 * and whether editing is offered; that fills the shared DicomServer and asks the current
 * ImporterState to refresh. Scanning, importing, cancelling and IsBusy are delegated to
 * ImporterState objects swapped in through SetState. UpdateDicomDirTree, SetStatus, SetState and
 * ShowErrorMessage make their UI changes through RunOnUIThread. When exactly one study is checked,
 * an edit profile built from that study's example file can be edited and is looked up by study
 * path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;
using System.IO;
using System.Xml;
using JALRAVIO.MediaManager.AnonymizationOptions;
using JALRAVIO.VW.MediaImporter;
using JALRAVIO.Dicom.Modify;
using ClearCanvas.Dicom.Utilities.Anonymization;
using ClearCanvas.Dicom.IOD.Modules;
using ClearCanvas.Dicom;
using Translator;
using System.Drawing;

namespace JALRAVIO.MediaManager.MediaManager
{
    public class MediaImporterForm : Form
    {
        /// <summary>
        /// Tag name searched for in the scan XML; only the first element with this name is handed
        /// to the tree filler.
        /// </summary>
        readonly string _directoryRootNode = "DICOMDIR";
        /// <summary>
        /// Profile name passed to AnonymizationOptionsImpl when each study's edit profile is built;
        /// GetDefaultValues writes the same text as a literal.
        /// </summary>
        readonly string _importAnonymizationProfileName = "IMPORT_EDIT";
        /// <summary>
        /// Current importer state; replaced only through SetState, which also refreshes the buttons
        /// to match its IsBusy.
        /// </summary>
        private ImporterState _state;
        /// <summary>
        /// Import target; SetImportInfo fills host, AE title and port, and the object is handed to
        /// the state on import.
        /// </summary>
        DicomServer _dicomServer = new DicomServer();
        string _userId = String.Empty;
        /// <summary>
        /// Profile XML per study path (the study node's Tag), rebuilt by GetProfiles on each tree
        /// update and replaced after Configure.
        /// </summary>
        Dictionary<string, string> _profiles = new Dictionary<string, string>();
        /// <summary>
        /// Remembers, per study path, whether edit-on-import was ticked, so checking that single
        /// study again restores the checkbox.
        /// </summary>
        Dictionary<string, bool> _editStates = new Dictionary<string, bool>();
        /// <summary>
        /// Set by SetImportInfo from the Source attribute; when false, GetProfiles passes a null
        /// server IP.
        /// </summary>
        bool _supportVims = false;
        /// <summary>
        /// Options-row height to use when the group is shown; computed once in the constructor and
        /// reused by SetImportInfo.
        /// </summary>
        float DefaultSpaceForOptionsGroup { get; set; }

        private IContainer components;
        private TriStateTreeView _dicomDirTreeView;
        private ProgressBar _importProgressBar;
        private Label _importStatusLabel;
        private Label label1;
        private Button _importCancelButton;
        private Button _importButton;
        private GroupBox groupBox4;
        private Button _browseSoucebutton;
        private TextBox _sourceTextBox;
        private Button _searchButton;
        private GroupBox Options;
        private Label _editStudyMessageLable;
        private Button _importOptionsButton;
        private CheckBox _editStudyOnImportCheckBox;
        private TableLayoutPanel _dicomDirTableLayoutPanel;
        private Label _editStudyOnImportLabel;

        public MediaImporterForm()
        {
            InitializeComponent();
            
            // the options row (169 of the panel's 641 designed px) scaled with the panel, as Windows scales absolute rows
            _dicomDirTableLayoutPanel.RowStyles[2].Height = _dicomDirTableLayoutPanel.Height * 169F / 641F;
            // Kept apart from the row itself because SetImportInfo may collapse the row to zero
            // and later needs the height back. Example: a panel laid out at 962 px gives 962 * 169
            // / 641 ≈ 253.6.
            DefaultSpaceForOptionsGroup = _dicomDirTableLayoutPanel.RowStyles[2].Height;

            _importCancelButton.Text = "Stop".Tr();
            _importButton.Text = "Import".Tr();
            groupBox4.Text = "Source".Tr();
            _browseSoucebutton.Text = "Browse".Tr();
            Options.Text = "Options".Tr();
            _editStudyMessageLable.Text = "Select single study to enable Edit Study.".Tr();
            _importOptionsButton.Text = "Configure".Tr();
            _editStudyOnImportLabel.Text = "Edit Study on Import".Tr();
            _searchButton.Text = "Refresh".Tr();

            if (Translator.isJapanese())
            {
                this.Font = new System.Drawing.Font("Meiryo", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                // The Japanese font adds one line of its own height to the options row.
                DefaultSpaceForOptionsGroup += this.Font.Height;
            }
            else
            {
                this.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }

            // Starting idle makes IsBusy and the button states defined before the host calls
            // SetImportInfo.
            SetState(new ImporterIdleState());
        }

        /// <summary>
        /// Reads attributes from the first child node of the given XML.
        /// CommunicationSettings.Protocol must already hold its value, since the HTTPS port is read
        /// only when it equals "https".
        /// </summary>
        public void SetImportInfo(string importInfo)
        {
            Globals.Log.Debug("Set import info: " + importInfo);
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(importInfo);
            XmlNode reference = xml.ChildNodes[0];
            CommunicationSettings.Instance.ServerIp = Globals.GetAttribute(reference, "ServerIP", true);
            if (CommunicationSettings.Instance.Protocol == "https")
            {
                var port = Globals.GetAttribute(reference, "HttpsPort", false);
                CommunicationSettings.Instance.HttpsPort = CommunicationSettings.ParseHttpsPort(port);
            }
            var sourceType = Globals.GetAttribute(reference, "Source", true);
            // Only these three exact Source values enable passing the server IP to profile
            // lookups.
            _supportVims = sourceType == "DalrilioCore" || sourceType == "DalrilioVIMS" || sourceType == "VIMS Informatics Provider";
            _dicomServer.Host = CommunicationSettings.Instance.ServerIp;
            _dicomServer.Aet = Globals.GetAttribute(reference, "AET", true);
            _dicomServer.Port = Globals.GetAttribute(reference, "Port", true);
            _userId = Globals.GetAttribute(reference, "UserId", false);
            _sourceTextBox.Text = Globals.GetAttribute(reference, "Path", false);

            Globals.InitializeDalrilioLogs();

            // Showing the group restores the saved row height; hiding it sets the row to zero so
            // the tree and refresh button get the space.
            if (Globals.IsTrue(Globals.GetAttribute(reference, "EnableAnonymization", false), true))
            {
                Options.Visible = true;
                _dicomDirTableLayoutPanel.RowStyles[2].Height = DefaultSpaceForOptionsGroup;
            }
            else
            {
                Options.Visible = false;
                _dicomDirTableLayoutPanel.RowStyles[2].Height = 0;
            }
            // The only Refresh call passing true; the user-triggered refreshes pass false.
            _state.Refresh(this, _sourceTextBox.Text, true);
        }

        public bool IsBusy
        {
            get { return _state.IsBusy; }
        }

        /// <summary>
        /// State swap and control update run together in one UI-thread action, so
        /// UpdateEditOnImportUI reads IsBusy from the new state. Configure is enabled only while
        /// the checkbox is ticked and nothing runs.
        /// </summary>
        public void SetState(ImporterState state)
        {
            this.RunOnUIThread(() =>
            {
                _state = state;

                UpdateEditOnImportUI();

                var isBusy = IsBusy;
                _searchButton.Enabled = !isBusy;
                _browseSoucebutton.Enabled = !isBusy;
                _importCancelButton.Enabled = isBusy;
                _importOptionsButton.Enabled = _editStudyOnImportCheckBox.Checked && !isBusy;
            });
        }

        public bool EnableAnonymization
        {
            get { return _editStudyOnImportCheckBox.Checked; }
        }

        /// <summary>
        /// An empty string clears the tree and reports no images. Otherwise the tree is refilled
        /// and profiles rebuilt; a profile failure is logged and shown in the status, and the
        /// filled tree is kept.
        /// </summary>
        public void UpdateDicomDirTree(string dicomDir)
        {
            this.RunOnUIThread(() => 
            {
                if (dicomDir.Length == 0)
                {
                    _importStatusLabel.Text = "No image found.".Tr();
                    _dicomDirTreeView.Nodes.Clear();
                    return;
                }

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(dicomDir);
                XmlNodeList reference = xml.GetElementsByTagName(_directoryRootNode);

                _profiles.Clear();
                DicomDirTreeViewHelper.FillDicomDirTree(_dicomDirTreeView, reference[0]);
                try
                {
                    GetProfiles();
                }
                catch (Exception ex)
                {
                    Globals.Log.Error("Failed to get profiles for anonymization.", ex);
                    SetStatus("Scan completed with errors.".Tr());
                }
            });
        }

        /// <summary>
        /// Returns the path of the single checked study, or an empty string after an error box when
        /// zero or several are checked. The result is passed out through a variable captured by the
        /// UI-thread lambda.
        /// </summary>
        private string VerifySelectedStudyForEditing()
        {
            var ret = String.Empty;
            this.RunOnUIThread(() =>
            {
                var studyPaths = GetSelectedStudies();
                if (studyPaths.Count > 1)
                {
                    MessageBox.Show("It is not allowed to edit multiple studies on import.".Tr(), "Error".Tr());
                    ret = String.Empty;
                    return;
                }

                if (studyPaths.Count == 0)
                {
                    MessageBox.Show("No study is selected.".Tr(), "Error".Tr());
                    ret = String.Empty;
                    return;
                }
                ret = studyPaths[0];
                return;
            });
            return ret;
        }

        /// <summary>
        /// PopulateInstances turns the checked nodes into instance and study strings for the state.
        /// Any exception is logged, the status cleared and a generic error shown.
        /// </summary>
        private void _importButton_Click(object sender, EventArgs e)
        {
            try
            {
                string instances, studies;
                DicomDirTreeViewHelper.PopulateInstances(_dicomDirTreeView, out instances, out studies);
                _importStatusLabel.Text = "Import in progress. This will take a few minutes.".Tr();
                _state.Import(this, instances, studies, _dicomServer);
            }
            catch (Exception ex)
            {
                Globals.Log.ErrorFormat("Error importing.  Ex = {0}", ex.ToString());
                _importStatusLabel.Text = String.Empty;
                MessageBox.Show("Error encountered during import, please check your configuration.".Tr(), "Error".Tr());
            }
        }

        /// <summary>
        /// Leaves the anonymizer's profile untouched unless the checkbox is ticked and exactly one
        /// study is checked. The dictionary indexer is used directly, so that path must have an
        /// entry from GetProfiles.
        /// </summary>
        public void SetupProfile(ClearCanvasAnony clearCanvasAnony)
        {
            if (_editStudyOnImportCheckBox.Checked)
            {
                var studyPath = VerifySelectedStudyForEditing();
                if (String.IsNullOrEmpty(studyPath))
                {
                    return;
                }
                clearCanvasAnony.Profile = _profiles[studyPath];
            }
        }

        /// <summary>
        /// Percentage is a fraction from 0 to 1; e.g. 0.425 gives 42 after truncation. Values
        /// outside the range, such as the -1 from the one-argument overload, change only the text.
        /// </summary>
        public void SetStatus(string status, double percentage)
        {
            this.RunOnUIThread(() =>
            {
                _importStatusLabel.Text = status;
                if (percentage >= 0.0 && percentage <= 1.0)
                {
                    _importProgressBar.Value = (int)(percentage * 100);
                }
            });
        }

        public void SetStatus(string status)
        {
            SetStatus(status, -1);
        }

        /// <summary>
        /// Builds one profile per example file, keyed by study path, from that file's patient and
        /// study values, and resets every remembered edit state to false. Exceptions reach
        /// UpdateDicomDirTree.
        /// </summary>
        private void GetProfiles()
        {
            _profiles.Clear();
            _editStates.Clear();

            var serverIp = _supportVims ? CommunicationSettings.Instance.ServerIp : null;
            var exampleFiles = DicomDirTreeViewHelper.GetExmapleFiles(_dicomDirTreeView);
            foreach (var exampleFile in exampleFiles)
            {
                var defaultValues = GetDefaultValues(exampleFile.Value);
                _profiles[exampleFile.Key] = AnonymizationOptionsImpl.GetProfileByName(CommunicationSettings.Instance.Protocol, serverIp, CommunicationSettings.Instance.Port, _importAnonymizationProfileName, defaultValues, true);
                _editStates[exampleFile.Key] = false;
            }
        }

        /// <summary>
        /// Returns null (the empty document has no element) when the checkbox is unticked, no
        /// single study is checked, or the study has no profile.
        /// </summary>
        public XmlNode GetCurrentProfile()
        {
            var xmlDocument = new XmlDocument();
            if (_editStudyOnImportCheckBox.Checked)
            {
                string studyPath = VerifySelectedStudyForEditing();
                if (_profiles.ContainsKey(studyPath))
                {
                    xmlDocument.LoadXml(_profiles[studyPath]);
                }
            }
            return xmlDocument.DocumentElement;
        }

        /// <summary>
        /// Reads one DICOM file up to its pixel data and returns an XML string of one Profile
        /// element holding the study description, patient name, patient ID and birth date.
        /// </summary>
        private static string GetDefaultValues(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path much be specified.", "path");
            }

            var dicomFile = new DicomFile(path);
            dicomFile.Load(DicomTagDictionary.GetDicomTag(DicomTags.PixelData), DicomReadOptions.Default);

            var xmlDocument = new XmlDocument();
            var nodeProfile = xmlDocument.CreateElement("Profile");
            nodeProfile.SetAttribute("Name", "IMPORT_EDIT");

            string originalCharSet = null;

            DicomAttribute dicomAttribute = dicomFile.DataSet[DicomTags.SpecificCharacterSet];
            if (dicomAttribute != null)
            {
                // Multi-valued character sets are joined with a backslash, the DICOM value
                // separator.
                originalCharSet = String.Join("\\", (string[])dicomAttribute.Values); 
            }

            var studyDescription = dicomFile.DataSet[DicomTags.StudyDescription].ToString();
            // Only the description and the patient name are decoded with the file's character set;
            // ID and birth date are copied as text.
            studyDescription = SpecificCharacterSetParserForAnonymization.Parse(studyDescription, originalCharSet);
            var patientName = dicomFile.DataSet[DicomTags.PatientsName].ToString();
            patientName = SpecificCharacterSetParserForAnonymization.Parse(patientName, originalCharSet); 


            nodeProfile.SetAttribute("StudyDescription", studyDescription);
            nodeProfile.SetAttribute("PatientName", patientName);
            nodeProfile.SetAttribute("PatientID", dicomFile.DataSet[DicomTags.PatientId].ToString());
            nodeProfile.SetAttribute("PatientDOB", dicomFile.DataSet[DicomTags.PatientsBirthDate].ToString());
            xmlDocument.AppendChild(nodeProfile);
            return xmlDocument.InnerXml;
        }

        /// <summary>
        /// Configure opens the profile editor for the single checked study and stores what it
        /// returns; with no single study or no profile, nothing happens.
        /// </summary>
        private void _importOptionsButton_Click(object sender, EventArgs e)
        {
            var studyPath = VerifySelectedStudyForEditing();
            if (String.IsNullOrEmpty(studyPath) || !_profiles.ContainsKey(studyPath))
            {
                return;
            }
            _profiles[studyPath] = AnonymizationOptionsImpl.EditProfile(_profiles[studyPath]);
        }

        /// <summary>
        /// A value is remembered only while exactly one study is checked and the box is enabled;
        /// when UpdateEditOnImportUI unticks it for zero or several studies, the stored value
        /// survives.
        /// </summary>
        private void _editStudyOnImportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _importOptionsButton.Enabled = _editStudyOnImportCheckBox.Checked;
            List<string> selectedStudies = this.GetSelectedStudies();
            if(selectedStudies.Count == 1 && _editStudyOnImportCheckBox.Enabled)
            {
                _editStates[selectedStudies[0]] = _editStudyOnImportCheckBox.Checked;
            }
        }

        /// <summary>
        /// Cancelling the dialog keeps the current path and starts no refresh.
        /// </summary>
        private void _browseSoucebutton_Click(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            _sourceTextBox.Text = folderBrowserDialog.SelectedPath;
            _state.Refresh(this, _sourceTextBox.Text, false);
        }

        /// <summary>
        /// Study nodes are recognised by text starting with the translated "Study:" prefix; other
        /// node checks don't change the edit controls.
        /// </summary>
        private void _dicomDirTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if(e.Node.Text.IndexOf("Study:".Tr()) == 0) // Edit on import is only allowed for single study
            {
                UpdateEditOnImportUI();
            }
        }

        /// <summary>
        /// Example: two checked studies disable the checkbox, show the hint and untick it; one
        /// study with a stored true ticks it again. Import needs at least one checked study and an
        /// idle state.
        /// </summary>
        private void UpdateEditOnImportUI()
        {
            List<string> selectedStudies = GetSelectedStudies();
            int studyCount = selectedStudies.Count;
            _editStudyOnImportCheckBox.Enabled = (studyCount == 1) && !this.IsBusy;
            _editStudyMessageLable.Visible = studyCount != 1;
            if(studyCount == 1 && _profiles.Count > 0 && _editStates.ContainsKey(selectedStudies[0]) && _editStudyOnImportCheckBox.Enabled)
            {
                _editStudyOnImportCheckBox.Checked = _editStates[selectedStudies[0]];
            }
            if(_editStudyOnImportCheckBox.Checked && studyCount != 1)
            {
                _editStudyOnImportCheckBox.Checked = false;
            }
            _importButton.Enabled = studyCount > 0 && !this.IsBusy;
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            _state.Cancel(this);
        }

        private void _searchButton_Click(object sender, EventArgs e)
        {
            _state.Refresh(this, _sourceTextBox.Text, false);
        }

        /// <summary>
        /// Walks every root node; the result holds the Tag strings of checked study nodes.
        /// </summary>
        private List<string> GetSelectedStudies()
        {
            List<string> selectedStudies = new List<string>();
            foreach (TreeNode treeNode in this._dicomDirTreeView.Nodes)
            {
                selectedStudies.AddRange(GetSelectedStudies(treeNode)) ;
            }
            return selectedStudies;
        }

        /// <summary>
        /// A study counts when fully or partly checked, anything but Unchecked; children of every
        /// node, studies included, are searched too.
        /// </summary>
        private List<string> GetSelectedStudies(TreeNode node)
        {
            List<string> selectedStudies = new List<string>();
            string strStudy = "Study:".Tr();
            if (node.Text.IndexOf(strStudy) == 0 && _dicomDirTreeView.GetChecked(node) != TriStateTreeView.CheckState.Unchecked)
            {
                selectedStudies.Add((string)node.Tag);
            }
            foreach(TreeNode childNode in node.Nodes)
            {
                selectedStudies.AddRange(GetSelectedStudies(childNode));
            }
            return selectedStudies;
        }

        /// <summary>
        /// Enter refreshes only while idle, because the text box stays enabled during work, unlike
        /// the buttons.
        /// </summary>
        private void _sourceTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                if (!IsBusy)
                    _state.Refresh(this, _sourceTextBox.Text, false);
            }
        }

        /// <summary>
        /// Keeps the label greyed exactly when the checkbox is.
        /// </summary>
        private void _editStudyOnImportCheckBox_EnabledChanged(object sender, EventArgs e)
        {
            _editStudyOnImportLabel.Enabled = _editStudyOnImportCheckBox.Enabled;
        }

        /// <summary>
        /// Shows the message from any thread by running the dialog on the UI thread.
        /// </summary>
        public void ShowErrorMessage(string message)
        {
            this.RunOnUIThread(() =>
            {
                CustomizedMessageBox.ShowDialog(message);
            });
        }

        /// <summary>
        /// Disposes the container holding the tooltip along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; the options row is created absolute at 169 px, the value the
        /// constructor rescales, and the form is TopMost with maximize disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MediaImporterForm));
            this._importProgressBar = new ProgressBar();
            this._importStatusLabel = new Label();
            this.label1 = new Label();
            this._importCancelButton = new Button();
            this._importButton = new Button();
            this.groupBox4 = new GroupBox();
            this._browseSoucebutton = new Button();
            this._sourceTextBox = new TextBox();
            this._searchButton = new Button();
            this._dicomDirTreeView = new TriStateTreeView();
            this.Options = new GroupBox();
            this._editStudyOnImportLabel = new Label();
            this._editStudyMessageLable = new Label();
            this._importOptionsButton = new Button();
            this._editStudyOnImportCheckBox = new CheckBox();
            this._dicomDirTableLayoutPanel = new TableLayoutPanel();
            ToolTip toolTip = new ToolTip(this.components);
            this.groupBox4.SuspendLayout();
            this.Options.SuspendLayout();
            this._dicomDirTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            toolTip.UseAnimation = false;
            toolTip.UseFading = false;
            // 
            // _importProgressBar
            // 
            this._importProgressBar.Location = new Point(27, 978);
            this._importProgressBar.Margin = new Padding(8, 7, 8, 7);
            this._importProgressBar.Name = "_importProgressBar";
            this._importProgressBar.Size = new Size(808, 55);
            this._importProgressBar.TabIndex = 23;
            // 
            // _importStatusLabel
            // 
            this._importStatusLabel.AutoSize = true;
            this._importStatusLabel.Location = new Point(27, 904);
            this._importStatusLabel.Margin = new Padding(8, 0, 8, 0);
            this._importStatusLabel.MaximumSize = new Size(733, 0);
            this._importStatusLabel.Name = "_importStatusLabel";
            this._importStatusLabel.Size = new Size(0, 32);
            this._importStatusLabel.TabIndex = 22;
            // 
            // label1
            // 
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.label1.Location = new Point(27, 878);
            this.label1.Margin = new Padding(8, 0, 8, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(805, 5);
            this.label1.TabIndex = 21;
            // 
            // _importCancelButton
            // 
            this._importCancelButton.Location = new Point(635, 816);
            this._importCancelButton.Margin = new Padding(8, 7, 8, 7);
            this._importCancelButton.Name = "_importCancelButton";
            this._importCancelButton.Size = new Size(200, 55);
            this._importCancelButton.TabIndex = 1;
            this._importCancelButton.Text = "Stop";
            this._importCancelButton.UseVisualStyleBackColor = true;
            this._importCancelButton.Click += new EventHandler(this._cancelButton_Click);
            // 
            // _importButton
            // 
            this._importButton.Location = new Point(419, 816);
            this._importButton.Margin = new Padding(8, 7, 8, 7);
            this._importButton.Name = "_importButton";
            this._importButton.Size = new Size(200, 55);
            this._importButton.TabIndex = 0;
            this._importButton.Text = "Import";
            this._importButton.UseVisualStyleBackColor = true;
            this._importButton.Click += new EventHandler(this._importButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this._browseSoucebutton);
            this.groupBox4.Controls.Add(this._sourceTextBox);
            this.groupBox4.Location = new Point(32, 29);
            this.groupBox4.Margin = new Padding(8, 7, 8, 7);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new Padding(8, 7, 8, 7);
            this.groupBox4.Size = new Size(805, 119);
            this.groupBox4.TabIndex = 17;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Source";
            // 
            // _browseSoucebutton
            // 
            this._browseSoucebutton.Location = new Point(589, 41);
            this._browseSoucebutton.Margin = new Padding(8, 7, 8, 7);
            this._browseSoucebutton.Name = "_browseSoucebutton";
            this._browseSoucebutton.Size = new Size(200, 55);
            this._browseSoucebutton.TabIndex = 1;
            this._browseSoucebutton.Text = "Browse";
            this._browseSoucebutton.UseVisualStyleBackColor = true;
            this._browseSoucebutton.Click += new EventHandler(this._browseSoucebutton_Click);
            // 
            // _sourceTextBox
            // 
            this._sourceTextBox.Location = new Point(16, 45);
            this._sourceTextBox.Margin = new Padding(8, 7, 8, 7);
            this._sourceTextBox.Name = "_sourceTextBox";
            this._sourceTextBox.Size = new Size(551, 38);
            this._sourceTextBox.TabIndex = 0;
            this._sourceTextBox.KeyPress += new KeyPressEventHandler(this._sourceTextBox_KeyPress);
            // 
            // _searchButton
            // 
            this._searchButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._searchButton.Location = new Point(595, 409);
            this._searchButton.Margin = new Padding(8, 7, 8, 7);
            this._searchButton.Name = "_searchButton";
            this._searchButton.Size = new Size(200, 55);
            this._searchButton.TabIndex = 2;
            this._searchButton.Text = "Refresh";
            this._searchButton.UseVisualStyleBackColor = true;
            this._searchButton.Click += new EventHandler(this._searchButton_Click);
            // 
            // _dicomDirTreeView
            // 
            this._dicomDirTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._dicomDirTreeView.ImageIndex = 1;
            this._dicomDirTreeView.Location = new Point(8, 7);
            this._dicomDirTreeView.Margin = new Padding(8, 7, 8, 7);
            this._dicomDirTreeView.Name = "_dicomDirTreeView";
            this._dicomDirTreeView.SelectedImageIndex = 1;
            this._dicomDirTreeView.Size = new Size(787, 388);
            this._dicomDirTreeView.TabIndex = 1;
            this._dicomDirTreeView.AfterCheck += new TreeViewEventHandler(this._dicomDirTreeView_AfterCheck);
            // 
            // Options
            // 
            this.Options.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Options.Controls.Add(this._editStudyOnImportLabel);
            this.Options.Controls.Add(this._editStudyMessageLable);
            this.Options.Controls.Add(this._importOptionsButton);
            this.Options.Controls.Add(this._editStudyOnImportCheckBox);
            this.Options.Location = new Point(8, 478);
            this.Options.Margin = new Padding(8, 7, 8, 7);
            this.Options.Name = "Options";
            this.Options.Padding = new Padding(8, 7, 8, 7);
            this.Options.Size = new Size(787, 156);
            this.Options.TabIndex = 25;
            this.Options.TabStop = false;
            this.Options.Text = "Options";
            // 
            // _editStudyOnImportLabel
            // 
            this._editStudyOnImportLabel.AutoSize = true;
            this._editStudyOnImportLabel.Location = new Point(77, 50);
            this._editStudyOnImportLabel.Margin = new Padding(8, 0, 8, 0);
            this._editStudyOnImportLabel.Name = "_editStudyOnImportLabel";
            this._editStudyOnImportLabel.Size = new Size(270, 32);
            this._editStudyOnImportLabel.TabIndex = 3;
            this._editStudyOnImportLabel.Text = "Edit Study on Import";
            // 
            // _editStudyMessageLable
            // 
            this._editStudyMessageLable.AutoSize = true;
            this._editStudyMessageLable.Location = new Point(16, 100);
            this._editStudyMessageLable.Margin = new Padding(8, 0, 8, 0);
            this._editStudyMessageLable.Name = "_editStudyMessageLable";
            this._editStudyMessageLable.Size = new Size(523, 32);
            this._editStudyMessageLable.TabIndex = 2;
            this._editStudyMessageLable.Text = "Select single study to enable Edit Study.";
            this._editStudyMessageLable.Visible = false;
            // 
            // _importOptionsButton
            // 
            this._importOptionsButton.Enabled = false;
            this._importOptionsButton.Location = new Point(520, 40);
            this._importOptionsButton.Margin = new Padding(8, 7, 8, 7);
            this._importOptionsButton.Name = "_importOptionsButton";
            this._importOptionsButton.Size = new Size(250, 55);
            this._importOptionsButton.TabIndex = 1;
            this._importOptionsButton.Text = "Configure";
            this._importOptionsButton.UseVisualStyleBackColor = true;
            this._importOptionsButton.Click += new EventHandler(this._importOptionsButton_Click);
            // 
            // _editStudyOnImportCheckBox
            // 
            this._editStudyOnImportCheckBox.AutoSize = true;
            this._editStudyOnImportCheckBox.Location = new Point(21, 50);
            this._editStudyOnImportCheckBox.Margin = new Padding(8, 7, 8, 7);
            this._editStudyOnImportCheckBox.Name = "_editStudyOnImportCheckBox";
            this._editStudyOnImportCheckBox.Size = new Size(34, 33);
            this._editStudyOnImportCheckBox.TabIndex = 0;
            this._editStudyOnImportCheckBox.UseVisualStyleBackColor = true;
            this._editStudyOnImportCheckBox.CheckedChanged += new EventHandler(this._editStudyOnImportCheckBox_CheckedChanged);
            this._editStudyOnImportCheckBox.EnabledChanged += new EventHandler(this._editStudyOnImportCheckBox_EnabledChanged);
            // 
            // _dicomDirTableLayoutPanel
            // 
            this._dicomDirTableLayoutPanel.ColumnCount = 1;
            this._dicomDirTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._dicomDirTableLayoutPanel.Controls.Add(this._dicomDirTreeView, 0, 0);
            this._dicomDirTableLayoutPanel.Controls.Add(this._searchButton, 0, 1);
            this._dicomDirTableLayoutPanel.Controls.Add(this.Options, 0, 2);
            this._dicomDirTableLayoutPanel.Location = new Point(32, 162);
            this._dicomDirTableLayoutPanel.Margin = new Padding(8, 7, 8, 7);
            this._dicomDirTableLayoutPanel.Name = "_dicomDirTableLayoutPanel";
            this._dicomDirTableLayoutPanel.RowCount = 3;
            this._dicomDirTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 85.27919F));
            this._dicomDirTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.72081F));
            this._dicomDirTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 169F));
            this._dicomDirTableLayoutPanel.Size = new Size(803, 641);
            this._dicomDirTableLayoutPanel.TabIndex = 30;
            // 
            // MediaImporterForm
            // 
            this.AutoScaleDimensions = new SizeF(16F, 31F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(172, 184, 169);
            this.ClientSize = new Size(869, 1023);
            this.Controls.Add(this._dicomDirTableLayoutPanel);
            this.Controls.Add(this._importProgressBar);
            this.Controls.Add(this._importStatusLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._importCancelButton);
            this.Controls.Add(this._importButton);
            this.Controls.Add(this.groupBox4);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(8, 7, 8, 7);
            this.MaximizeBox = false;
            this.Name = "MediaImporterForm";
            this.Text = "Media Importer";
            this.TopMost = true;
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.Options.ResumeLayout(false);
            this.Options.PerformLayout();
            this._dicomDirTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
