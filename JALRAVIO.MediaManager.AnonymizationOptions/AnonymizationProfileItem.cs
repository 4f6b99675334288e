#region Using directives
using System.Xml;
using System.Xml.XPath;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	/// <summary>
	/// One DICOM field of an anonymization profile: an &lt;Item Group Element Name Default SystemGenerated Nullable UserEditable OldValue/&gt;.
	/// </summary>
	internal class AnonymizationProfileItem
	{
		/// <summary>
		/// A missing attribute reads as "". A missing or unrecognised flag reads as false.
		/// </summary>
		public AnonymizationProfileItem( XPathNavigator item )
		{
			Group = item.GetAttribute( "Group", "" );
			Element = item.GetAttribute( "Element", "" );
			Name = item.GetAttribute( "Name", "" );
			Default = item.GetAttribute( "Default", "" );
			OldValue = item.GetAttribute( "OldValue", "" );
			SystemGenerated = Globals.IsTrue( item.GetAttribute( "SystemGenerated", "" ), false );
			Nullable = Globals.IsTrue( item.GetAttribute( "Nullable", "" ), false );
			UserEditable = Globals.IsTrue( item.GetAttribute( "UserEditable", "" ), false );
		}

		public string Group { get; }

		public string Element { get; }

		public string Name { get; }

		/// <summary>
		/// The value the field gets; empty leaves the field as it is.
		/// </summary>
		public string Default { get; set; }

		/// <summary>
		/// The field's value in the study being edited ("" when not known).
		/// </summary>
		public string OldValue { get; set; }

		public bool SystemGenerated { get; }

		public bool Nullable { get; }

		public bool UserEditable { get; }

		public XmlElement ToXml( XmlDocument document )
		{
			XmlElement item = document.CreateElement( "Item" );
			item.SetAttribute( "Group", Group );
			item.SetAttribute( "Element", Element );
			item.SetAttribute( "Name", Name );
			item.SetAttribute( "Default", Default );
			// Flags are written as YES or NO, whatever text they were read from.
			item.SetAttribute( "SystemGenerated", SystemGenerated ? "YES" : "NO" );
			item.SetAttribute( "Nullable", Nullable ? "YES" : "NO" );
			item.SetAttribute( "UserEditable", UserEditable ? "YES" : "NO" );
			// An empty old value is left out. The constructor reads the missing attribute back as
			// "", so the value survives a round trip.
			if( OldValue.Length > 0 )
				item.SetAttribute( "OldValue", OldValue );
			return item;
		}
	}
}
