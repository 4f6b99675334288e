#region Using directives
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using ClearCanvas.Dicom;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	/// <summary>
	/// An anonymization or edit profile: &lt;Profile Name Type&gt; with an optional &lt;RetainPrivateTags value/&gt; and its &lt;Item/&gt;s.
	/// </summary>
	internal class AnonymizationProfile
	{
		// The attributes of the old values node (<Profile Name="..." StudyDescription PatientName PatientID PatientDOB/>)
		// and the fields they hold.
		static readonly Dictionary<string, uint> _oldValueTags = new Dictionary<string, uint>
		{
			{ "StudyDescription", DicomTags.StudyDescription },
			{ "PatientName", DicomTags.PatientsName },
			{ "PatientID", DicomTags.PatientId },
			{ "PatientDOB", DicomTags.PatientsBirthDate }
		};

		/// <summary>
		/// True only when &lt;RetainPrivateTags value&gt; is present and reads as true.
		/// </summary>
		readonly bool _retainPrivateTags;

		/// <summary>
		/// False keeps private tags in every profile written by ToXml.
		/// </summary>
		public static bool AnonymizePvtTags { get; set; } = true;

		public AnonymizationProfile( XPathNavigator profile )
		{
			Name = profile.GetAttribute( "Name", "" );
			Type = profile.GetAttribute( "Type", "" );
			XPathNavigator retain = profile.SelectSingleNode( "RetainPrivateTags/@value" );
			_retainPrivateTags = retain != null && Globals.IsTrue( retain.Value, false );
			Items = new Dictionary<string, AnonymizationProfileItem>();
			foreach( XPathNavigator node in profile.Select( "Item" ) )
			{
				AnonymizationProfileItem item = new AnonymizationProfileItem( node );
				// Items are keyed by upper-case group plus element, e.g. "0010" and "0010" give
				// "00100010". A later item with the same tag replaces an earlier one.
				Items[( item.Group + item.Element ).ToUpperInvariant()] = item;
			}

			// a profile read back from its XML keeps the old values its items carry
			XmlElement oldValues = new XmlDocument().CreateElement( "Profile" );
			oldValues.SetAttribute( "Name", Name );
			foreach( KeyValuePair<string, uint> oldValueTag in _oldValueTags )
			{
				AnonymizationProfileItem item = FindItem( oldValueTag.Value );
				if( item != null && item.OldValue.Length > 0 )
					oldValues.SetAttribute( oldValueTag.Key, item.OldValue );
			}
			// Name is always set, so more than one attribute means at least one item had an old
			// value.
			if( oldValues.Attributes.Count > 1 )
				OldValuesNode = oldValues;
		}

		public string Name { get; }

		/// <summary>
		/// "ANONYMIZATION" or "EDIT".
		/// </summary>
		public string Type { get; }

		/// <summary>
		/// The items by group and element ("00100010").
		/// </summary>
		public Dictionary<string, AnonymizationProfileItem> Items { get; }

		public XmlNode OldValuesNode { get; private set; }

		public bool OldValuesAppliedToDefault { get; private set; }

		/// <summary>
		/// Gives the items the study's old values; with applyToDefault they become the items' defaults too.
		/// </summary>
		public void SetOldValues( XmlNode oldValues, bool applyToDefault )
		{
			// The node is stored even when null. A null node leaves the items' OldValue as it was.
			OldValuesNode = oldValues;
			OldValuesAppliedToDefault = applyToDefault;
			if( oldValues == null )
				return;

			foreach( KeyValuePair<string, uint> oldValueTag in _oldValueTags )
			{
				XmlAttribute attribute = oldValues.Attributes[oldValueTag.Key];
				AnonymizationProfileItem item = FindItem( oldValueTag.Value );
				// A tag missing from the node, or with no item in the profile, leaves that item
				// untouched.
				if( attribute == null || item == null )
					continue;
				item.OldValue = attribute.Value;
				if( applyToDefault )
					item.Default = attribute.Value;
			}
		}

		public void ClearOldValues()
		{
			foreach( AnonymizationProfileItem item in Items.Values )
				item.OldValue = "";
		}

		public string ToXml()
		{
			XmlDocument document = new XmlDocument();
			XmlElement profile = document.CreateElement( "Profile" );
			profile.SetAttribute( "Name", Name );
			profile.SetAttribute( "Type", Type );
			document.AppendChild( profile );
			// Either a retain flag read from the XML or a cleared AnonymizePvtTags writes the
			// element.
			if( _retainPrivateTags || !AnonymizePvtTags )
			{
				XmlElement retain = document.CreateElement( "RetainPrivateTags" );
				retain.SetAttribute( "value", "Yes" );
				profile.AppendChild( retain );
			}
			foreach( AnonymizationProfileItem item in Items.Values )
				profile.AppendChild( item.ToXml( document ) );
			return document.OuterXml;
		}

		public override string ToString()
		{
			return Name;
		}

		AnonymizationProfileItem FindItem( uint tag )
		{
			AnonymizationProfileItem item;
			// Builds the same key form as the constructor: tag 0x00100010 gives "0010" + "0010" =
			// "00100010".
			Items.TryGetValue( ( tag >> 16 ).ToString( "X4" ) + ( tag & 0xFFFF ).ToString( "X4" ), out item );
			return item;
		}
	}
}
