/*
 * Lets the user create or edit an anonymization profile: a name, a type and a grid of DICOM tag
 * rows with per-tag flags. The constructor loads any given profile into the grid and binds a
 * second grid to a static table of dictionary tags, which three text boxes filter. Tags move from
 * the dictionary grid, or from a private-tag dialog, into the profile grid, skipping any group and
 * element pair already present. On OK the profile grid is written as XML and parsed back into a
 * new AnonymizationProfile in Profile, for the caller to read once the dialog returns.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using ClearCanvas.Dicom;
using System.Xml;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
    internal partial class ProfileEditForm : Form
    {
        /// <summary>
        /// Holds the profile passed in, then the one built on OK; it is set to null on Cancel and
        /// on an empty name.
        /// </summary>
        public AnonymizationProfile Profile;
        /// <summary>
        /// These translated strings serve as the shared table's column names and as the column
        /// references in row filter expressions, so all three must match between the two uses.
        /// </summary>
        private string TagNameHeader = "Dicom Tag Name".Tr();
        private string GroupHeader = "Dicom Group".Tr();
        private string ElementHeader = "Dicom Element".Tr();
        private string _currentNameFilter = "";
        private string _currentGroupFilter = "";
        private string _currentElementFilter = "";
        /// <summary>
        /// Static, so the dictionary table is built once and reused by every instance of the form,
        /// including its DefaultView filter.
        /// </summary>
        private static DataTable _dicomTagTable;

        /// <summary>
        /// Event handlers are attached only after InitFromProfile fills the name box, so that
        /// filling does not fire _nameBox_TextChanged; the check at the end sets the OK button's
        /// starting state instead.
        /// </summary>
        public ProfileEditForm(AnonymizationProfile profile = null)
        {
            InitializeComponent();
            TranslateText();
            Profile = profile;
            InitFromProfile();
            FillInDicomTags();
            _okBtn.Click += _okBtn_OnClick;
            _deleteTagBtn.Click += _deleteTagBtn_OnClick;
            _addTagBtn.Click += _addTagBtn_OnClick;
            _nameBox.TextChanged += _nameBox_TextChanged;
            _cancelBtn.Click += _cancelBtn_OnClick;
            _nameFilterBox.TextChanged += _nameFilterBox_OnTextChanged;
            _groupFilterBox.TextChanged += _groupFilterBox_OnTextChanged;
            _elementFilterBox.TextChanged += _elementFilterBox_OnTextChanged;
            _addPrivateButton.Click += _addPrivateButton_OnClick;
            CancelButton = _cancelBtn;

            if (string.IsNullOrEmpty(_nameBox.Text))
            {
                _okBtn.Enabled = false;
            }
        }

        private void TranslateText()
        {
            Text = "Profile Edit".Tr();
            _addTagBtn.Text = "Add Selected Tags".Tr();
            _cancelBtn.Text = "Cancel".Tr();
            _okBtn.Text = "OK".Tr();
            _deleteTagBtn.Text = "Delete".Tr();
            _nameLabel.Text = "Profile Name".Tr();
            _dicomLabel.Text = "Current Tags".Tr();
            _typeLabel.Text = "Profile Type".Tr();
            _addPrivateButton.Text = "Add Private Tag".Tr();
            _default.HeaderText = "Default".Tr();
            _element.HeaderText = "Element".Tr();
            _group.HeaderText = "Group".Tr();
            _nullable.HeaderText = "Nullable".Tr();
            _sysGen.HeaderText = "System Generated".Tr();
            _tagName.HeaderText = "Tag Name".Tr();
            _userEdit.HeaderText = "User Editable".Tr();
            _nameFilterLabel.Text = "Tag Name".Tr();
            _groupFilterLabel.Text = "Group".Tr();
            _elementFilterLabel.Text = "Element".Tr();

            _typeSelector.Items.Add("ANONYMIZATION".Tr());
            _typeSelector.Items.Add("EDIT".Tr());
            // Selects the first type; InitFromProfile may change this when a profile is supplied.
            _typeSelector.SelectedIndex = 0;
        }

        private void InitFromProfile()
        {
            if (Profile == null) { return; }
            // Drops the translated "_LOCAL" suffix that _okBtn_OnClick appends, so editing and
            // saving again does not add a second suffix.
            _nameBox.Text = Profile.Name.Replace("_LOCAL".Tr(), "");
            // FindString does a case-insensitive prefix match and returns -1 when no item matches,
            // which leaves no type selected.
            _typeSelector.SelectedIndex = _typeSelector.FindString(Profile.Type.Tr());

            foreach (var item in Profile.Items.Values)
            {
                string name = item.Name;
                string group = item.Group;
                string element = item.Element;
                string defaultValue = item.Default;
                // "YES" and "NO" are the TrueValue and FalseValue of the grid's check box columns,
                // so these strings show up as ticked or unticked boxes.
                string systemGenerated = item.SystemGenerated ? "YES" : "NO";
                string nullable = item.Nullable ? "YES" : "NO";
                string userEditable = item.UserEditable ? "YES" : "NO";
                string oldValue = item.OldValue;
                _profileTagView.Rows.Add(new Object[] { name, group, element, defaultValue, systemGenerated, nullable, userEditable, oldValue });
            }

        }

        private void FillInDicomTags()
        {
            if (_dicomTagTable == null)
            {
                _dicomTagTable = new DataTable("DicomTags");
                _dicomTagTable.Columns.Add(TagNameHeader);
                _dicomTagTable.Columns.Add(GroupHeader);
                _dicomTagTable.Columns.Add(ElementHeader);

                foreach (DicomTag tag in DicomTagDictionary.GetDicomTagList())
                {
                    string tagName = tag.VariableName;
                    // Tag numbers become upper-case hex padded to four digits; for example group
                    // 0x10 gives "10", then "0010".
                    string group = tag.Group.ToString("X");
                    group = group.PadLeft(4, '0');
                    string element = tag.Element.ToString("X");
                    element = element.PadLeft(4, '0');
                    _dicomTagTable.Rows.Add(new Object[] { tagName, group, element });
                }
            }

            // Clears any filter left on the shared DefaultView by an earlier instance before the
            // grid is bound to the table.
            _dicomTagTable.DefaultView.RowFilter = "";
            _dicomTagView.DataSource = _dicomTagTable;
        }

        private void ApplyFilters()
        {
            DataView view = _dicomTagTable.DefaultView;
            string nameFilter = "";
            string groupFilter = "";
            string elementFilter = "";

            // The square brackets let the column names contain spaces. An empty filter box gives
            // LIKE '%%', which matches every non-null value, so all three terms can always be
            // combined with AND.
            nameFilter = $"[{TagNameHeader}] LIKE '%{EscapeFilterText(_currentNameFilter)}%'";
            groupFilter = $"[{GroupHeader}] LIKE '%{EscapeFilterText(_currentGroupFilter)}%'";
            elementFilter = $"[{ElementHeader}] LIKE '%{EscapeFilterText(_currentElementFilter)}%'";

            string filter = nameFilter + " AND " + groupFilter + " AND " + elementFilter;
            view.RowFilter = filter;
        }

        /// <summary>
        /// Makes user text literal inside a LIKE pattern: the wildcard and bracket characters are
        /// wrapped in brackets, and a single quote is doubled so it does not end the string
        /// literal. For example "50%" becomes "50[%]" and "O'x" becomes "O''x".
        /// </summary>
        private string EscapeFilterText(string text)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        private void _nameBox_TextChanged(Object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_nameBox.Text))
            {
                _okBtn.Enabled = false;
                return;
            }

            _okBtn.Enabled = true;
        }

        /// <summary>
        /// Removes each row selected in the profile grid.
        /// </summary>
        private void _deleteTagBtn_OnClick(Object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _profileTagView.SelectedRows)
            {
                _profileTagView.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Works in two passes: it first collects the selected dictionary rows whose group and
        /// element are not already in the profile grid, then adds a row for each of them.
        /// </summary>
        private void _addTagBtn_OnClick(Object sender, EventArgs e)
        {
            List<DataGridViewRow> rowsToAdd = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in _dicomTagView.SelectedRows)
            {
                // Cell positions come from the column's position in the shared table, looked up by
                // its translated header name.
                string group = row.Cells[_dicomTagTable.Columns.IndexOf(GroupHeader)].Value.ToString();
                string element = row.Cells[_dicomTagTable.Columns.IndexOf(ElementHeader)].Value.ToString();
                // The key joins the two padded hex strings; for example group "0010" and element
                // "0020" give "00100020".
                string key = group + element;
                bool exists = false;
                foreach (DataGridViewRow profileRow in _profileTagView.Rows)
                {
                    if (string.Equals(key, profileRow.Cells[_group.Index].Value.ToString() + profileRow.Cells[_element.Index].Value.ToString()))
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    rowsToAdd.Add(row);
                }
            }

            foreach (DataGridViewRow row in rowsToAdd)
            {
                string tagName = row.Cells[_dicomTagTable.Columns.IndexOf(TagNameHeader)].Value.ToString();
                string group = row.Cells[_dicomTagTable.Columns.IndexOf(GroupHeader)].Value.ToString();
                string element = row.Cells[_dicomTagTable.Columns.IndexOf(ElementHeader)].Value.ToString();
                string defaultValue = "";
                // Dictionary tags start with no default value, not system generated, nullable and
                // user editable.
                string systemGenerated = "NO";
                string nullable = "YES";
                string userEditable = "YES";
                string oldValue = "";

                _profileTagView.Rows.Add(new Object[] { tagName, group, element, defaultValue, systemGenerated, nullable, userEditable, oldValue });
            }
        }

        private void _addPrivateButton_OnClick(Object sender, EventArgs e)
        {
            int selectedIndex = _typeSelector.SelectedIndex;
            // The check lower-cases the shown type text and looks for the translated "edit", so
            // any type whose text contains it is refused here.
            if (_typeSelector.Items[selectedIndex].ToString().ToLower().Contains("edit".Tr()))
            {
                MessageBox.Show("You can only add private tags to ANONYMIZATION profiles.".Tr(), "Alert".Tr());
                return;
            }
            PrivateTagForm pf = new PrivateTagForm();
            pf.UpdateSkin();
            if (pf.ShowDialog() == DialogResult.OK)
            {
                string tagName = pf.TagName;
                string group = pf.Group;
                string element = pf.Element;
                string defaultValue = "";
                string systemGenerated = "NO";
                string nullable = "YES";
                // Unlike dictionary tags, private tags are added as not user editable.
                string userEditable = "NO";
                string oldValue = "";

                // Uses the same group plus element key as _addTagBtn_OnClick, so a private tag
                // matching an existing row is quietly not added.
                string key = group + element;
                bool exists = false;
                foreach (DataGridViewRow profileRow in _profileTagView.Rows)
                {
                    if (string.Equals(key, profileRow.Cells[_group.Index].Value.ToString() + profileRow.Cells[_element.Index].Value.ToString()))
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    _profileTagView.Rows.Add(new Object[] { tagName, group, element, defaultValue, systemGenerated, nullable, userEditable, oldValue });
                }
            }
        }

        private void _cancelBtn_OnClick(Object sender, EventArgs e)
        {
            Profile = null;
            // Setting DialogResult on a form shown modally closes it.
            DialogResult = DialogResult.Cancel;
        }

        private void _okBtn_OnClick(Object sender, EventArgs e)
        {
            // Returns Abort with a null Profile, so the caller can tell this apart from Cancel.
            if (string.IsNullOrEmpty(_nameBox.Text))
            {
                Profile = null;
                DialogResult = DialogResult.Abort;
                return;
            }

            XmlDocument document = new XmlDocument();
            XmlElement profileElement = document.CreateElement("Profile");
            int selectedIndex = _typeSelector.SelectedIndex;
            // The shown, translated type text is stored as the profile's Type.
            string type = _typeSelector.Items[selectedIndex].ToString();

            // Appends the "_LOCAL" suffix that InitFromProfile removes when the profile is loaded
            // again.
            profileElement.SetAttribute("Name", _nameBox.Text + "_LOCAL".Tr());
            profileElement.SetAttribute("Type", type);

            document.AppendChild(profileElement);

            foreach (DataGridViewRow row in _profileTagView.Rows)
            {
                // Only the Default cell gets a null check, since it is the only editable text
                // column and may never have been given a value.
                object defaultValue = row.Cells[_default.Index].Value;
                string defaultText = "";
                if (defaultValue != null)
                {
                    defaultText = defaultValue.ToString();
                }

                XmlElement item = document.CreateElement("Item");
                item.SetAttribute("Group", row.Cells[_group.Index].Value.ToString());
                item.SetAttribute("Element", row.Cells[_element.Index].Value.ToString());
                item.SetAttribute("Name", row.Cells[_tagName.Index].Value.ToString());
                item.SetAttribute("Default", defaultText);
                // The check box cells hold the "YES" or "NO" strings, so these are written as the
                // attribute text.
                item.SetAttribute("SystemGenerated", row.Cells[_sysGen.Index].Value.ToString());
                item.SetAttribute("Nullable", row.Cells[_nullable.Index].Value.ToString());
                item.SetAttribute("UserEditable", row.Cells[_userEdit.Index].Value.ToString());
                item.SetAttribute("OldValue", row.Cells[_oldValues.Index].Value.ToString());

                profileElement.AppendChild(item);
            }

            // The built document is written to a string and read back as an XPathDocument, because
            // AnonymizationProfile is constructed from an XPathNavigator.
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

            document.WriteTo(xmlWriter);

            XPathDocument xpathDocument = new XPathDocument(new StringReader(stringWriter.ToString()));
            // Moves the navigator from the document root to the Profile element before it is
            // passed to the constructor.
            XPathNavigator navigator = xpathDocument.CreateNavigator(); navigator.MoveToFirstChild();

            Profile = new AnonymizationProfile(navigator);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each filter box stores its text and then rebuilds the whole filter, so the other two
        /// boxes' current values stay in force.
        /// </summary>
        private void _nameFilterBox_OnTextChanged(Object sender, EventArgs e)
        {
            _currentNameFilter = _nameFilterBox.Text;
            ApplyFilters();
        }

        private void _groupFilterBox_OnTextChanged(Object sender, EventArgs e)
        {
            _currentGroupFilter = _groupFilterBox.Text;
            ApplyFilters();
        }

        private void _elementFilterBox_OnTextChanged(Object sender, EventArgs e)
        {
            _currentElementFilter = _elementFilterBox.Text;
            ApplyFilters();
        }
    }
}
