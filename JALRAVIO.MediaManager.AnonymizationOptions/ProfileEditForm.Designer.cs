using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
    partial class ProfileEditForm
    {
        private Label _nameLabel;
        private Label _typeLabel;
        private TextBox _nameBox;
        private ComboBox _typeSelector;
        private Label _dicomLabel;
        private Button _addTagBtn;
        private Button _deleteTagBtn;
        private Button _cancelBtn;
        private Button _okBtn;
        private Label _nameFilterLabel;
        private TextBox _nameFilterBox;
        private Label _groupFilterLabel;
        private Label _elementFilterLabel;
        private TextBox _groupFilterBox;
        private TextBox _elementFilterBox;
        private DataGridView _dicomTagView;
        private DataGridView _profileTagView;
        private DataGridViewTextBoxColumn _tagName;
        private DataGridViewTextBoxColumn _group;
        private DataGridViewTextBoxColumn _element;
        private DataGridViewTextBoxColumn _default;
        private DataGridViewCheckBoxColumn _sysGen;
        private DataGridViewCheckBoxColumn _nullable;
        private DataGridViewCheckBoxColumn _userEdit;
        private DataGridViewTextBoxColumn _oldValues;
        private TableLayoutPanel _tagControlTable;
        private Panel _currentProfileLPanel;
        private TableLayoutPanel _filterTableLayout;
        private Panel _newTagsPanel;
        private Panel _filterPanel;
        private IContainer components = null;
        private Button _addPrivateButton;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileEditForm));
            _nameLabel = new System.Windows.Forms.Label();
            _typeLabel = new System.Windows.Forms.Label();
            _nameBox = new System.Windows.Forms.TextBox();
            _typeSelector = new System.Windows.Forms.ComboBox();
            _dicomLabel = new System.Windows.Forms.Label();
            _addTagBtn = new System.Windows.Forms.Button();
            _deleteTagBtn = new System.Windows.Forms.Button();
            _cancelBtn = new System.Windows.Forms.Button();
            _okBtn = new System.Windows.Forms.Button();
            _nameFilterLabel = new System.Windows.Forms.Label();
            _nameFilterBox = new System.Windows.Forms.TextBox();
            _groupFilterLabel = new System.Windows.Forms.Label();
            _elementFilterLabel = new System.Windows.Forms.Label();
            _groupFilterBox = new System.Windows.Forms.TextBox();
            _elementFilterBox = new System.Windows.Forms.TextBox();
            _dicomTagView = new System.Windows.Forms.DataGridView();
            _profileTagView = new System.Windows.Forms.DataGridView();
            _tagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _element = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _default = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _sysGen = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            _nullable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            _userEdit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            _oldValues = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _tagControlTable = new System.Windows.Forms.TableLayoutPanel();
            _currentProfileLPanel = new System.Windows.Forms.Panel();
            _filterTableLayout = new System.Windows.Forms.TableLayoutPanel();
            _newTagsPanel = new System.Windows.Forms.Panel();
            _filterPanel = new System.Windows.Forms.Panel();
            _addPrivateButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)_dicomTagView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_profileTagView).BeginInit();
            _tagControlTable.SuspendLayout();
            _currentProfileLPanel.SuspendLayout();
            _filterTableLayout.SuspendLayout();
            _newTagsPanel.SuspendLayout();
            _filterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _nameLabel
            // 
            _nameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _nameLabel.AutoSize = true;
            _nameLabel.Location = new Point(12, 9);
            _nameLabel.Name = "_nameLabel";
            _nameLabel.Size = new Size(67, 13);
            _nameLabel.TabIndex = 0;
            _nameLabel.Text = "Profile Name";
            // 
            // _typeLabel
            // 
            _typeLabel.AutoSize = true;
            _typeLabel.Location = new Point(12, 35);
            _typeLabel.Name = "_typeLabel";
            _typeLabel.Size = new Size(63, 13);
            _typeLabel.TabIndex = 1;
            _typeLabel.Text = "Profile Type";
            // 
            // _nameBox
            // 
            _nameBox.Location = new Point(85, 6);
            _nameBox.Name = "_nameBox";
            _nameBox.Size = new Size(218, 20);
            _nameBox.TabIndex = 2;
            // 
            // _typeSelector
            // 
            _typeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _typeSelector.FormattingEnabled = true;
            _typeSelector.Location = new Point(85, 32);
            _typeSelector.Name = "_typeSelector";
            _typeSelector.Size = new Size(218, 21);
            _typeSelector.TabIndex = 3;
            // 
            // _dicomLabel
            // 
            _dicomLabel.AutoSize = true;
            _dicomLabel.Location = new Point(0, 0);
            _dicomLabel.Name = "_dicomLabel";
            _dicomLabel.Size = new Size(68, 13);
            _dicomLabel.TabIndex = 5;
            _dicomLabel.Text = "Current Tags";
            // 
            // _addTagBtn
            // 
            _addTagBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _addTagBtn.Location = new Point(0, 75);
            _addTagBtn.Name = "_addTagBtn";
            _addTagBtn.Size = new Size(69, 50);
            _addTagBtn.TabIndex = 6;
            _addTagBtn.Text = "Add Selected Tags";
            _addTagBtn.UseVisualStyleBackColor = true;
            // 
            // _deleteTagBtn
            // 
            _deleteTagBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _deleteTagBtn.Location = new Point(0, 16);
            _deleteTagBtn.Name = "_deleteTagBtn";
            _deleteTagBtn.Size = new Size(69, 23);
            _deleteTagBtn.TabIndex = 7;
            _deleteTagBtn.Text = "Delete";
            _deleteTagBtn.UseVisualStyleBackColor = true;
            // 
            // _cancelBtn
            // 
            _cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _cancelBtn.Location = new Point(472, 327);
            _cancelBtn.Name = "_cancelBtn";
            _cancelBtn.Size = new Size(75, 23);
            _cancelBtn.TabIndex = 8;
            _cancelBtn.Text = "Cancel";
            _cancelBtn.UseVisualStyleBackColor = true;
            // 
            // _okBtn
            // 
            _okBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _okBtn.Location = new Point(391, 327);
            _okBtn.Name = "_okBtn";
            _okBtn.Size = new Size(75, 23);
            _okBtn.TabIndex = 9;
            _okBtn.Text = "OK";
            _okBtn.UseVisualStyleBackColor = true;
            // 
            // _nameFilterLabel
            // 
            _nameFilterLabel.AutoSize = true;
            _nameFilterLabel.Location = new Point(0, 0);
            _nameFilterLabel.Name = "_nameFilterLabel";
            _nameFilterLabel.Size = new Size(57, 13);
            _nameFilterLabel.TabIndex = 11;
            _nameFilterLabel.Text = "Tag Name";
            // 
            // _nameFilterBox
            // 
            _nameFilterBox.Location = new Point(63, -3);
            _nameFilterBox.MaximumSize = new Size(300, 20);
            _nameFilterBox.Name = "_nameFilterBox";
            _nameFilterBox.Size = new Size(147, 20);
            _nameFilterBox.TabIndex = 12;
            // 
            // _groupFilterLabel
            // 
            _groupFilterLabel.AutoSize = true;
            _groupFilterLabel.Location = new Point(216, 0);
            _groupFilterLabel.Name = "_groupFilterLabel";
            _groupFilterLabel.Size = new Size(36, 13);
            _groupFilterLabel.TabIndex = 13;
            _groupFilterLabel.Text = "Group";
            // 
            // _elementFilterLabel
            // 
            _elementFilterLabel.AutoSize = true;
            _elementFilterLabel.Location = new Point(332, 0);
            _elementFilterLabel.Name = "_elementFilterLabel";
            _elementFilterLabel.Size = new Size(45, 13);
            _elementFilterLabel.TabIndex = 14;
            _elementFilterLabel.Text = "Element";
            // 
            // _groupFilterBox
            // 
            _groupFilterBox.Location = new Point(258, -3);
            _groupFilterBox.Name = "_groupFilterBox";
            _groupFilterBox.Size = new Size(68, 20);
            _groupFilterBox.TabIndex = 15;
            // 
            // _elementFilterBox
            // 
            _elementFilterBox.Location = new Point(383, -3);
            _elementFilterBox.Name = "_elementFilterBox";
            _elementFilterBox.Size = new Size(68, 20);
            _elementFilterBox.TabIndex = 16;
            // 
            // _dicomTagView
            // 
            _dicomTagView.AllowUserToAddRows = false;
            _dicomTagView.AllowUserToDeleteRows = false;
            _dicomTagView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            _dicomTagView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dicomTagView.Dock = System.Windows.Forms.DockStyle.Fill;
            _dicomTagView.Location = new Point(3, 28);
            _dicomTagView.Name = "_dicomTagView";
            _dicomTagView.ReadOnly = true;
            _dicomTagView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _dicomTagView.Size = new Size(451, 100);
            _dicomTagView.TabIndex = 17;
            // 
            // _profileTagView
            // 
            _profileTagView.AllowUserToAddRows = false;
            _profileTagView.AllowUserToDeleteRows = false;
            _profileTagView.AllowUserToResizeRows = false;
            _profileTagView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            _profileTagView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _profileTagView.Columns.AddRange(new DataGridViewColumn[] { _tagName, _group, _element, _default, _sysGen, _nullable, _userEdit, _oldValues });
            _profileTagView.Dock = System.Windows.Forms.DockStyle.Fill;
            _profileTagView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            _profileTagView.Location = new Point(78, 3);
            _profileTagView.Name = "_profileTagView";
            _profileTagView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _profileTagView.Size = new Size(451, 125);
            _profileTagView.TabIndex = 4;
            // 
            // _tagName
            // 
            _tagName.HeaderText = "Tag Name";
            _tagName.Name = "_tagName";
            _tagName.ReadOnly = true;
            // 
            // _group
            // 
            _group.HeaderText = "Group";
            _group.Name = "_group";
            _group.ReadOnly = true;
            // 
            // _element
            // 
            _element.HeaderText = "Element";
            _element.Name = "_element";
            _element.ReadOnly = true;
            // 
            // _default
            // 
            _default.HeaderText = "Default";
            _default.Name = "_default";
            // 
            // _sysGen
            // 
            _sysGen.FalseValue = "NO";
            _sysGen.HeaderText = "System Generated";
            _sysGen.Name = "_sysGen";
            _sysGen.TrueValue = "YES";
            // 
            // _nullable
            // 
            _nullable.FalseValue = "NO";
            _nullable.HeaderText = "Nullable";
            _nullable.Name = "_nullable";
            _nullable.TrueValue = "YES";
            // 
            // _userEdit
            // 
            _userEdit.FalseValue = "NO";
            _userEdit.HeaderText = "User Editable";
            _userEdit.Name = "_userEdit";
            _userEdit.TrueValue = "YES";
            // 
            // _oldValues
            // 
            _oldValues.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            _oldValues.HeaderText = "Old Values";
            _oldValues.Name = "_oldValues";
            _oldValues.ReadOnly = true;
            _oldValues.Visible = false;
            // 
            // _tagControlTable
            // 
            _tagControlTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _tagControlTable.ColumnCount = 2;
            _tagControlTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75));
            _tagControlTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _tagControlTable.Controls.Add(_currentProfileLPanel, 0, 0);
            _tagControlTable.Controls.Add(_profileTagView, 1, 0);
            _tagControlTable.Controls.Add(_filterTableLayout, 1, 1);
            _tagControlTable.Controls.Add(_newTagsPanel, 0, 1);
            _tagControlTable.Location = new Point(15, 59);
            _tagControlTable.Name = "_tagControlTable";
            _tagControlTable.RowCount = 2;
            _tagControlTable.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            _tagControlTable.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            _tagControlTable.Size = new Size(532, 262);
            _tagControlTable.TabIndex = 18;
            // 
            // _currentProfileLPanel
            // 
            _currentProfileLPanel.Controls.Add(_addPrivateButton);
            _currentProfileLPanel.Controls.Add(_deleteTagBtn);
            _currentProfileLPanel.Controls.Add(_dicomLabel);
            _currentProfileLPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _currentProfileLPanel.Location = new Point(3, 3);
            _currentProfileLPanel.Name = "_currentProfileLPanel";
            _currentProfileLPanel.Size = new Size(69, 125);
            _currentProfileLPanel.TabIndex = 0;
            // 
            // _filterTableLayout
            // 
            _filterTableLayout.ColumnCount = 1;
            _filterTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _filterTableLayout.Controls.Add(_dicomTagView, 0, 1);
            _filterTableLayout.Controls.Add(_filterPanel, 0, 0);
            _filterTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            _filterTableLayout.Location = new Point(75, 131);
            _filterTableLayout.Margin = new System.Windows.Forms.Padding(0);
            _filterTableLayout.Name = "_filterTableLayout";
            _filterTableLayout.RowCount = 2;
            _filterTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
            _filterTableLayout.RowStyles.Add(new RowStyle());
            _filterTableLayout.Size = new Size(457, 131);
            _filterTableLayout.TabIndex = 5;
            // 
            // _newTagsPanel
            // 
            _newTagsPanel.Controls.Add(_addTagBtn);
            _newTagsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _newTagsPanel.Location = new Point(3, 134);
            _newTagsPanel.Name = "_newTagsPanel";
            _newTagsPanel.Size = new Size(69, 125);
            _newTagsPanel.TabIndex = 6;
            // 
            // _filterPanel
            // 
            _filterPanel.Controls.Add(_nameFilterLabel);
            _filterPanel.Controls.Add(_elementFilterBox);
            _filterPanel.Controls.Add(_nameFilterBox);
            _filterPanel.Controls.Add(_elementFilterLabel);
            _filterPanel.Controls.Add(_groupFilterLabel);
            _filterPanel.Controls.Add(_groupFilterBox);
            _filterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _filterPanel.Location = new Point(3, 3);
            _filterPanel.Name = "_filterPanel";
            _filterPanel.Size = new Size(451, 19);
            _filterPanel.TabIndex = 18;
            // 
            // _addPrivateButton
            // 
            _addPrivateButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _addPrivateButton.Location = new Point(0, 75);
            _addPrivateButton.Name = "_addPrivateButton";
            _addPrivateButton.Size = new Size(69, 50);
            _addPrivateButton.TabIndex = 8;
            _addPrivateButton.Text = "Add Private Tag";
            _addPrivateButton.UseVisualStyleBackColor = true;
            // 
            // ProfileEditForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(172, 184, 169);
            this.ClientSize = new Size(559, 362);
            this.Controls.Add(_tagControlTable);
            this.Controls.Add(_okBtn);
            this.Controls.Add(_cancelBtn);
            this.Controls.Add(_typeSelector);
            this.Controls.Add(_nameBox);
            this.Controls.Add(_typeLabel);
            this.Controls.Add(_nameLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(575, 400);
            this.Name = "ProfileEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profile Edit";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)_dicomTagView).EndInit();
            ((System.ComponentModel.ISupportInitialize)_profileTagView).EndInit();
            _tagControlTable.ResumeLayout(false);
            _currentProfileLPanel.ResumeLayout(false);
            _currentProfileLPanel.PerformLayout();
            _filterTableLayout.ResumeLayout(false);
            _newTagsPanel.ResumeLayout(false);
            _filterPanel.ResumeLayout(false);
            _filterPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
