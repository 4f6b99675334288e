#region Using directives
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using ClearCanvas.Dicom;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	/// <summary>
	/// Shows the user-editable fields of a profile: the new value (edited in place, as the item's label), the field's name
	/// and its old value. An edited value is sanitised for the field's VR and becomes the field's default.
	/// </summary>
	internal class AnonymizationProfileListView : ListView
	{
		AnonymizationProfile _profile;

		public AnonymizationProfileListView()
		{
			Columns.Add( "New Value".Tr() );
			Columns.Add( "Field".Tr() );
			Columns.Add( "Old Value".Tr() );
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AnonymizationProfile Profile
		{
			get { return _profile; }
			set
			{
				_profile = value;
				Items.Clear();
				// A null profile leaves the list empty.
				if( value == null )
					return;

				foreach( AnonymizationProfileItem item in value.Items.Values )
				{
					// Only user-editable items get a row; the rest keep their Default as it is.
					if( !item.UserEditable )
						continue;
					// The row's Tag holds the item, so an edit writes straight back to the
					// profile.
					ListViewItem row = new ListViewItem( item.Default ) { Tag = item, ToolTipText = item.Group + "," + item.Element };
					row.SubItems.Add( item.Name );
					row.SubItems.Add( item.OldValue );
					Items.Add( row );
				}
			}
		}

		protected override void OnAfterLabelEdit( LabelEditEventArgs e )
		{
			base.OnAfterLabelEdit( e );
			// Nothing changes when the edit was cancelled or has no new text.
			if( e.CancelEdit || e.Label == null )
				return;

			AnonymizationProfileItem item = (AnonymizationProfileItem)Items[e.Item].Tag;
			string value = e.Label;
			ushort group, element;
			// When group or element is not hex, or the tag is unknown, the value is stored as
			// typed, unsanitised.
			if( ushort.TryParse( item.Group, NumberStyles.HexNumber, null, out group ) && ushort.TryParse( item.Element, NumberStyles.HexNumber, null, out element ) )
			{
				DicomTag tag = DicomTagDictionary.GetDicomTag( group, element );
				if( tag != null )
				{
					SanitizedDicomValue sanitized = VerifyDicomValue.SanitizeString( tag, value );
					// When sanitising found a problem, the user is told, the typed label is
					// discarded and the sanitised text shown instead.
					if( sanitized.Description.Length > 0 )
					{
						MessageBox.Show( sanitized.Description.Tr(), "Alert".Tr() );
						e.CancelEdit = true;
						Items[e.Item].Text = sanitized.Value;
					}
					// The sanitised value is stored even when no problem was reported.
					value = sanitized.Value;
				}
			}
			item.Default = value;
		}
	}
}
