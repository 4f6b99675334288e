/*
 * Dialog for picking, creating, editing and deleting the profiles held by a shared profile
 * manager, showing the chosen profile's fields in a list view. The combo box lists every manager
 * profile, then a divider, then a "new" entry, and its selection handler routes to switching,
 * creating or restoring the selection. Every switch copies the old values of the profile the
 * dialog was opened with onto the profile being shown. Only profiles whose name contains LOCAL can
 * be edited or deleted. On close, the LOCAL profiles are written to an XML file beside the
 * assembly.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	internal class SingleProfileAnonymizationOptionsForm : Form
	{
		/// <summary>
		/// Profile passed in at construction. Its old-values node is reapplied to whichever profile
		/// is shown, so it must stay set for the form's lifetime.
		/// </summary>
		AnonymizationProfile _originalProfile;
		/// <summary>
		/// Text of the last combo entry. Selecting an item whose text equals it starts profile
		/// creation.
		/// </summary>
		string kNewItem;
		private System.ComponentModel.IContainer components;
		private AnonymizationProfileListView _profileListView;
		private Button _okButton;
		private Button _cancelButton;
		private Label label3;
		private Label _descriptionLable;
		private CheckBox checkBox1;
		AnonymizationProfilesManager _profileManager = null;
		private Label _profileLabel;
		private ComboBox _profileSelector;
		private Button _editButton;
		private Button _deleteButton;
		/// <summary>
		/// Divider entry text. A profile whose display text equals it would be treated as the
		/// divider and never selected.
		/// </summary>
		private string kListBreak = "------------------------";

		/// <summary>
		/// The profile currently shown in the list view, which after edits or switches may be a
		/// different object from the one passed in.
		/// </summary>
		public AnonymizationProfile Profile { get { return _profileListView.Profile; } }

		public SingleProfileAnonymizationOptionsForm( AnonymizationProfile profile, AnonymizationProfilesManager manager )
        {
			InitializeComponent();
			this.FormClosing += new FormClosingEventHandler( Form_Closing );
			_profileManager = manager;
			_originalProfile = profile;

			// fill in translations
			this._editButton.Text = Translator.tr( "Edit_Btn" );
			this._editButton.Click += new EventHandler( _editButton_OnClick );
			this._deleteButton.Text = Translator.tr( "DeleteClrPoint" );
			this._deleteButton.Click += new EventHandler( _deleteButton_OnClick );
			this._okButton.Text = "OK".Tr();
			this._cancelButton.Text = "Cancel".Tr();
			this.label3.Text = "Configurable Fields".Tr();
			this.checkBox1.Text = "Strip Private Tags".Tr();
			this._profileLabel.Text = "DICOM Tag Profile".Tr();
			this.kNewItem = "New".Tr();

			// The index is set before the handler is attached, so the initial selection does not
			// run the selection logic. If the profile's text is not found, FindStringExact gives
			// -1 and the combo starts with nothing selected.
			FillInProfileSelector();
			int index = _profileSelector.FindStringExact( _originalProfile.ToString() );
			_profileSelector.SelectedIndex = index;
			_profileSelector.SelectedIndexChanged += new EventHandler( this._profileSelector_OnProfileSelected );

			if( Translator.isJapanese() )
				this.Font = new Font( "Meiryo", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0 );
			else
				this.Font = new Font( "Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0 );

			SwitchToProfile( _originalProfile );
			// Resets the static private-tag flag on every open, matching the check box's checked
			// start state.
			AnonymizationProfile.AnonymizePvtTags = true;
		}

		/// <summary>
		/// Rebuilds the combo from scratch: manager profiles in dictionary enumeration order, then
		/// the divider and the new entry last. With no manager the combo stays empty. Callers
		/// reselect afterwards because clearing drops the selection.
		/// </summary>
		private void FillInProfileSelector()
        {
			this._profileSelector.Items.Clear();

			if( _profileManager == null )
				return;

			foreach( AnonymizationProfile profile in _profileManager.Profiles.Values )
            {
				this._profileSelector.Items.Add( profile );
            }
			this._profileSelector.Items.Add( kListBreak );
			this._profileSelector.Items.Add( kNewItem );
        }

		/// <summary>
		/// Opens the edit dialog only for names containing LOCAL, a case-sensitive match. On OK the
		/// ref argument is replaced by the dialog's profile, so the caller may get back another
		/// object with another name.
		/// </summary>
		private void EditProfileTags( ref AnonymizationProfile profile )
		{
			if( profile.Name.Contains( "LOCAL" ) )
			{
				ProfileEditForm editProfileForm = new ProfileEditForm( profile );
				editProfileForm.UpdateSkin();
				if( editProfileForm.ShowDialog() == DialogResult.OK )
						profile = editProfileForm.Profile;
				editProfileForm.Dispose();
			}
			else
            {
				string msg = "You may only edit local profiles.".Tr();
				string cap = "Alert".Tr();
				MessageBoxButtons btn = MessageBoxButtons.OK;
				MessageBox.Show( msg, cap, btn );
			}
		}

		/// <summary>
		/// Removes a LOCAL profile by name, then selects and shows whichever profile the dictionary
		/// enumerates first. At least one profile must remain for that step.
		/// </summary>
		private void DeleteProfile( AnonymizationProfile profile )
        {
			if( profile.Name.Contains( "LOCAL" ) )
            {
				_profileManager.Profiles.Remove( profile.Name );
				var enumerator = _profileManager.Profiles.GetEnumerator();
				enumerator.MoveNext();
				var firstProfile = enumerator.Current.Value;
				FillInProfileSelector();
				SetSelectedProfile( firstProfile );
				SwitchToProfile( firstProfile );
			}
			else
            {
				string msg = "You may only delete local profiles.".Tr();
				string cap = "Alert".Tr();
				MessageBoxButtons btn = MessageBoxButtons.OK;
				MessageBox.Show( msg, cap, btn );
				// Even when the delete is refused, the combo is reset to the shown profile.
				SetSelectedProfile( profile );
			}
        }

		/// <summary>
		/// Returns null when the dialog is cancelled. On OK, the dialog's profile is serialized to
		/// XML and parsed into a new AnonymizationProfile, so the result is built from the XML, not
		/// from the dialog's object.
		/// </summary>
		private AnonymizationProfile CreateNewProfile()
        {
			AnonymizationProfile result = null;
			ProfileEditForm profileEditForm = new ProfileEditForm( null );
			profileEditForm.UpdateSkin();
			if( profileEditForm.ShowDialog() == DialogResult.OK )
            {
				XPathDocument localDoc = new XPathDocument( new StringReader( profileEditForm.Profile.ToXml() ) );
				XPathNavigator nav = localDoc.CreateNavigator();
				// Moves from the document root to the top element, which the profile constructor
				// reads.
				nav.MoveToFirstChild();
				result = new AnonymizationProfile( nav );
			}
			profileEditForm.Dispose();
			return result;
        }

		/// <summary>
		/// Title and description depend on an exact, case-sensitive match of profile.Type. Any
		/// other type throws, after the old values and the list view have already been set.
		/// </summary>
		private void SwitchToProfile( AnonymizationProfile profile )
        {
			// Carries the original profile's old values onto the target, so the old-value column
			// reflects the data the dialog was opened for, whichever profile is picked.
			profile.SetOldValues( _originalProfile.OldValuesNode, _originalProfile.OldValuesAppliedToDefault );
			this._profileListView.Profile = profile;
			if( profile.Type == "ANONYMIZATION" )
			{
				this.Text = "Anonymization Options".Tr();
				this._descriptionLable.Text = "The following options allow you to anonymize patient health information by editing specific fields.".Tr();
			}
			else if( profile.Type == "EDIT" )
			{
				this.Text = "Edit Options".Tr();
				this._descriptionLable.Text = "The following options allow you to edit patient health information by editing specific fields.".Tr();
			}
			else
				throw new ApplicationException( "Unsupported profile type: " + profile.Type + "." );
			UpdateListView();
		}

		private void _okButton_Click( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.OK;
		}

		private void _formResizeHandler( object sender, EventArgs e )
		{
			UpdateListView();
		}

		/// <summary>
		/// Splits the list view width evenly by integer division and sets the first three columns.
		/// With 434 pixels and three columns each gets 144, and 2 pixels go unassigned. It expects
		/// exactly three columns.
		/// </summary>
		private void UpdateListView()
		{
			int width = this._profileListView.Width / this._profileListView.Columns.Count;
			this._profileListView.Columns[0].Width = width;
			this._profileListView.Columns[1].Width = width;
			this._profileListView.Columns[2].Width = width;
		}

		/// <summary>
		/// The check box is hidden, so this runs only if it is shown or toggled in code. The flag
		/// is static and shared by every profile.
		/// </summary>
		private void checkBox1_CheckedChanged( object sender, EventArgs e )
		{
			if( checkBox1.Checked )
				AnonymizationProfile.AnonymizePvtTags = true;
			else
				AnonymizationProfile.AnonymizePvtTags = false;
		}

		/// <summary>
		/// Detaches the selection handler while setting the index, so a selection made in code does
		/// not re-enter the switch, create or divider logic. A display text that is not found gives
		/// index -1, which clears the selection.
		/// </summary>
		private void SetSelectedProfile( AnonymizationProfile profile )
        {
			this._profileSelector.SelectedIndexChanged -= this._profileSelector_OnProfileSelected;

			int index = _profileSelector.FindStringExact( profile.ToString() );
			this._profileSelector.SelectedIndex = index;

			this._profileSelector.SelectedIndexChanged += this._profileSelector_OnProfileSelected;
		}

		private void _editButton_OnClick( object sender, EventArgs e )
        {
			AnonymizationProfile profile = this._profileListView.Profile;
			string currentName = profile.Name;

			// Old values are cleared before the edit dialog sees the profile. SwitchToProfile
			// restores them afterwards from the original profile.
			profile.ClearOldValues();

			EditProfileTags( ref profile );
			// Rekeys the manager by name. An existing key is overwritten. Otherwise the old key is
			// replaced, so renaming A_LOCAL to B_LOCAL removes A_LOCAL and adds B_LOCAL.
			if( this._profileManager.Profiles.ContainsKey( profile.Name ) )
			{
				this._profileManager.Profiles[profile.Name] = profile;
			}
			else if( this._profileManager.Profiles.ContainsKey( currentName ) )
			{
				this._profileManager.Profiles.Remove( currentName ); // Remove the old key
				this._profileManager.Profiles.Add( profile.Name, profile ); // Add in the updated key & value
			}

			// Rebuilds the combo and reselects by display text before switching, so the combo
			// shows the edited entry.
			FillInProfileSelector();
			SetSelectedProfile( profile );
			SwitchToProfile( profile );
		}
		
		private void _deleteButton_OnClick( object sender, EventArgs e )
        {
			AnonymizationProfile profile = this._profileListView.Profile;
			DeleteProfile( profile );
		}

		private void _profileSelector_OnProfileSelected( object sender, EventArgs e )
        {
			int selectionIndex = _profileSelector.SelectedIndex;
			object selectedItem = _profileSelector.Items[selectionIndex];
			AnonymizationProfile newProfile = null;

			// possible values are a divider (just re-select the old value), the new button (prompt for new profile and slap it on) or any other index (just switch to profile)
			if( selectedItem.ToString().Equals( kListBreak ) )
            {
				SetSelectedProfile( this._profileListView.Profile );
				return;
			}
			else if( selectedItem.ToString().Equals( kNewItem ) )
            {
				newProfile = CreateNewProfile();
				if( newProfile == null )
                {
					SetSelectedProfile( this._profileListView.Profile );
					return;
				}
				else
                {
					// A new profile is added only under an unused name. A duplicate name shows an
					// alert, restores the previous selection and adds nothing.
					if( !this._profileManager.Profiles.ContainsKey( newProfile.Name ) )
					{
						this._profileManager.Profiles.Add( newProfile.Name, newProfile );
						this.FillInProfileSelector();
						this.SetSelectedProfile( newProfile );
					}
					else
                    {
						string msg = "The new profile's name must be unique.".Tr();
						string cap = "Alert".Tr();
						MessageBoxButtons btn = MessageBoxButtons.OK;
						MessageBox.Show( msg, cap, btn );
						SetSelectedProfile( this._profileListView.Profile );
						return;
					}
				}
			}
			else
            {
				try
                {
					newProfile = (AnonymizationProfile)selectedItem;
				}
				// the cast failed, just return now (even though this scenario should never occur)
				catch( Exception ) { return; }
            }
			// Both the new-profile path and the regular path end here, switching the list view to
			// the chosen profile.
			SwitchToProfile( newProfile );
        }

		/// <summary>
		/// Overwrites LocalProfiles.xml in the executing assembly's directory with a Profiles root.
		/// Each profile is copied through its own XML, and every Item element loses its OldValue
		/// attribute and gets an empty Default attribute. The finally block closes the writer even
		/// when writing fails.
		/// </summary>
		private void WriteLocalProfiles()
        {
			string directory = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location );
			string localProfilesLocation = Path.Combine( directory, "LocalProfiles.xml" );

			XmlTextWriter writer = null;
			try
            {
				var profiles = _profileManager.Profiles;
				var doc = new XmlDocument();

				// We have to make the LocalProfiles.xml file manually because the current
				// profile has the name attribute replaced with _OLD (because the profile
				// options dialog displays a _OLD column to display old values).
				// Also clear all _OLD attributes
				doc.AppendChild( doc.CreateElement( "Profiles" ) );
				foreach( AnonymizationProfile profile in profiles.Values )
                {
					var temp = new XmlDocument();
					temp.LoadXml( profile.ToXml() );
					var itemNodes = temp.GetElementsByTagName( "Item" );
					foreach( XmlElement itemNode in itemNodes )
                    {
						itemNode.RemoveAttribute( "OldValue" );
						itemNode.SetAttribute( "Default", "" );
					}
					// Every profile is processed, but only names containing LOCAL are imported
					// into the output.
					if( profile.Name.Contains( "LOCAL" ) )
						doc.DocumentElement.AppendChild( doc.ImportNode( temp.DocumentElement, true ) );
				}
				// write the profile
				writer = new XmlTextWriter( localProfilesLocation, null );
				writer.Formatting = Formatting.Indented;
				doc.WriteTo( writer );
				writer.Flush();
			}
			catch( Exception ) { } // don't particularly care if this works for now, it would be good if it did update the file though
			finally
			{
				if( writer != null )
					writer.Close();
			}
		}

		/// <summary>
		/// Runs on every close, including Cancel, so local profile changes are saved whatever the
		/// dialog result.
		/// </summary>
		private void Form_Closing( object sender, EventArgs e )
        {
			WriteLocalProfiles();
        }

		/// <summary>
		/// Builds the layout. Cancel closes with DialogResult.Cancel, the private-tags box starts
		/// checked but hidden, the form stays topmost and centred on its parent, and every resize
		/// rebalances the list view columns.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SingleProfileAnonymizationOptionsForm ) );
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this._descriptionLable = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this._profileLabel = new System.Windows.Forms.Label();
			this._profileSelector = new System.Windows.Forms.ComboBox();
			this._editButton = new System.Windows.Forms.Button();
			this._deleteButton = new System.Windows.Forms.Button();
			this._profileListView = new JALRAVIO.MediaManager.AnonymizationOptions.AnonymizationProfileListView();
			this.SuspendLayout();
			// 
			// _okButton
			// 
			this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._okButton.Location = new System.Drawing.Point( 290, 186 );
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size( 75, 23 );
			this._okButton.TabIndex = 23;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler( this._okButton_Click );
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancelButton.CausesValidation = false;
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point( 371, 186 );
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size( 75, 23 );
			this._cancelButton.TabIndex = 22;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 12, 64 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 96, 13 );
			this.label3.TabIndex = 21;
			this.label3.Text = "Configurable Fields";
			// 
			// _descriptionLable
			// 
			this._descriptionLable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._descriptionLable.Location = new System.Drawing.Point( 12, 9 );
			this._descriptionLable.Name = "_descriptionLable";
			this._descriptionLable.Size = new System.Drawing.Size( 434, 31 );
			this._descriptionLable.TabIndex = 18;
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point( 13, 193 );
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size( 110, 17 );
			this.checkBox1.TabIndex = 25;
			this.checkBox1.Text = "Strip Private Tags";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			this.checkBox1.CheckedChanged += new System.EventHandler( this.checkBox1_CheckedChanged );
			// 
			// _profileLabel
			// 
			this._profileLabel.AutoSize = true;
			this._profileLabel.Location = new System.Drawing.Point( 115, 44 );
			this._profileLabel.Name = "_profileLabel";
			this._profileLabel.Size = new System.Drawing.Size( 96, 13 );
			this._profileLabel.TabIndex = 26;
			this._profileLabel.Text = "DICOM Tag Profile";
			// 
			// _profileSelector
			// 
			this._profileSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._profileSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._profileSelector.FormattingEnabled = true;
			this._profileSelector.Location = new System.Drawing.Point( 118, 60 );
			this._profileSelector.Name = "_profileSelector";
			this._profileSelector.Size = new System.Drawing.Size( 213, 21 );
			this._profileSelector.TabIndex = 27;
			// 
			// _editButton
			// 
			this._editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._editButton.Location = new System.Drawing.Point( 337, 59 );
			this._editButton.Name = "_editButton";
			this._editButton.Size = new System.Drawing.Size( 52, 22 );
			this._editButton.TabIndex = 28;
			this._editButton.Text = "Edit";
			this._editButton.UseVisualStyleBackColor = true;
			// 
			// _deleteButton
			// 
			this._deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._deleteButton.Location = new System.Drawing.Point( 395, 59 );
			this._deleteButton.Name = "_deleteButton";
			this._deleteButton.Size = new System.Drawing.Size( 52, 22 );
			this._deleteButton.TabIndex = 29;
			this._deleteButton.Text = "Delete";
			this._deleteButton.UseVisualStyleBackColor = true;
			// 
			// _profileListView
			// 
			this._profileListView.AllowColumnReorder = true;
			this._profileListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._profileListView.FullRowSelect = true;
			this._profileListView.GridLines = true;
			this._profileListView.LabelEdit = true;
			this._profileListView.Location = new System.Drawing.Point( 12, 83 );
			this._profileListView.Name = "_profileListView";
			this._profileListView.Profile = null;
			this._profileListView.ShowItemToolTips = true;
			this._profileListView.Size = new System.Drawing.Size( 434, 97 );
			this._profileListView.TabIndex = 24;
			this._profileListView.UseCompatibleStateImageBehavior = false;
			this._profileListView.View = System.Windows.Forms.View.Details;
			// 
			// SingleProfileAnonymizationOptionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(184)))), ((int)(((byte)(169)))));
			this.ClientSize = new System.Drawing.Size( 458, 223 );
			this.Controls.Add( this._deleteButton );
			this.Controls.Add( this._editButton );
			this.Controls.Add( this._profileSelector );
			this.Controls.Add( this._profileLabel );
			this.Controls.Add( this.checkBox1 );
			this.Controls.Add( this._profileListView );
			this.Controls.Add( this._okButton );
			this.Controls.Add( this._cancelButton );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this._descriptionLable );
			this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
			this.MinimumSize = new System.Drawing.Size(474, 261);
			this.Name = "SingleProfileAnonymizationOptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.Resize += new System.EventHandler( this._formResizeHandler );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
