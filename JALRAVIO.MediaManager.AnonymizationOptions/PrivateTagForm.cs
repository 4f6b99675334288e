/*
 * A fixed-size dialog, built in code, with name, group and element boxes and OK and Cancel
 * buttons. OK stays disabled until all three boxes hold non-blank text. The caller reads TagName,
 * Group and Element after ShowDialog returns OK.
 */
#region Using directives
using System;
using System.Windows.Forms;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	/// <summary>
	/// Asks for the name, group and element (hex) of a private tag to add to a profile.
	/// </summary>
	internal class PrivateTagForm : Form
	{
		readonly TextBox _nameBox = new TextBox { Name = "_nameBox", Dock = DockStyle.Fill };
		readonly TextBox _groupBox = new TextBox { Name = "_groupBox", Dock = DockStyle.Fill };
		readonly TextBox _elementBox = new TextBox { Name = "_elementBox", Dock = DockStyle.Fill };
		/// <summary>
		/// Starts disabled because all boxes start empty; the DialogResult set on each button
		/// closes the modal form with that result.
		/// </summary>
		readonly Button _okButton = new Button { Name = "_okButton", DialogResult = DialogResult.OK, Enabled = false };
		readonly Button _cancelButton = new Button { Name = "_cancelButton", DialogResult = DialogResult.Cancel };

		public PrivateTagForm()
		{
			Text = "Add Private Tag".Tr();
			_okButton.Text = "OK".Tr();
			_cancelButton.Text = "Cancel".Tr();

			TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding( 8 ) };
			layout.ColumnStyles.Add( new ColumnStyle( SizeType.AutoSize ) );
			layout.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100 ) );
			// Each AddRow fills the next two free cells, so the three calls take rows 0 to 2 and
			// leave row 3 for the buttons.
			AddRow( layout, "Tag Name".Tr(), _nameBox );
			AddRow( layout, "Group".Tr(), _groupBox );
			AddRow( layout, "Element".Tr(), _elementBox );
			// Right-to-left flow puts Cancel, which is added first, at the right edge with OK to
			// its left.
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.Add( _cancelButton );
			buttons.Controls.Add( _okButton );
			layout.Controls.Add( buttons, 0, 3 );
			layout.SetColumnSpan( buttons, 2 );
			Controls.Add( layout );

			foreach( TextBox box in new[] { _nameBox, _groupBox, _elementBox } )
				box.TextChanged += _textBox_TextChanged;
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
			ClientSize = new System.Drawing.Size( 300, 130 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public string TagName { get { return _nameBox.Text.Trim(); } }

		/// <summary>
		/// Input is trimmed and upper-cased, so " 0029 " gives "0029" and "abcd" gives "ABCD"; this
		/// form does not check that the text is hex.
		/// </summary>
		public string Group { get { return _groupBox.Text.Trim().ToUpperInvariant(); } }

		public string Element { get { return _elementBox.Text.Trim().ToUpperInvariant(); } }

		static void AddRow( TableLayoutPanel layout, string label, TextBox box )
		{
			layout.Controls.Add( new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left } );
			layout.Controls.Add( box );
		}

		void _textBox_TextChanged( object sender, EventArgs e )
		{
			// Uses the trimmed values, so a box holding only whitespace keeps OK disabled.
			_okButton.Enabled = TagName.Length > 0 && Group.Length > 0 && Element.Length > 0;
		}
	}
}
