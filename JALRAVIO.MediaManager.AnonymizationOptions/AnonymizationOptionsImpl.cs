#region Using directives
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	/// <summary>
	/// The anonymization options (COM/ActiveX IAnonymizationOptions). The MediaManager importer calls the static methods.
	/// Profiles go in and out as XML (&lt;Profile Name Type&gt;&lt;Item .../&gt;...&lt;/Profile&gt;).
	/// </summary>
	[ComVisible( true )]
	[Guid( "A209F01F-8649-4D7D-AC02-8F6013245FB6" )]
	[ClassInterface( ClassInterfaceType.None )]
	public class AnonymizationOptionsImpl : IAnonymizationOptions, IObjectSafety
	{
		/// <summary>
		/// IObjectSafety option bits.
		/// </summary>
		const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
		const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
		/// <summary>
		/// HRESULT returned to refuse a safety setting.
		/// </summary>
		const int E_FAIL = unchecked( (int)0x80004005 );

		/// <summary>
		/// Returns the profile named profileName, from the VIMS server at vimsHostName (null: local profiles only), with the
		/// old values (&lt;Profile StudyDescription PatientName PatientID PatientDOB/&gt;) set on its items, and made their
		/// defaults too when applyOldValueToDefault is true.
		/// </summary>
		public static string GetProfileByName( string protocol, string vimsHostName, int port, string profileName, string oldValues, bool applyOldValueToDefault )
		{
			// The local profiles are added after the server's, so a local profile with the same
			// name replaces the server one.
			AnonymizationProfilesManager manager = new AnonymizationProfilesManager( protocol, vimsHostName, port );
			AnonymizationProfile profile;
			// An unknown name throws instead of returning an empty profile.
			if( !manager.Profiles.TryGetValue( profileName, out profile ) )
				throw new ArgumentException( "No anonymization profile named " + profileName + ".", "profileName" );

			// Without old values, the items keep the OldValue their XML carried.
			if( !string.IsNullOrEmpty( oldValues ) )
			{
				XmlDocument oldValuesDocument = new XmlDocument();
				oldValuesDocument.LoadXml( oldValues );
				profile.SetOldValues( oldValuesDocument.DocumentElement, applyOldValueToDefault );
			}
			return profile.ToXml();
		}

		/// <summary>
		/// Lets the user edit the profile, or choose or make another, in the options form; returns the resulting profile,
		/// or the given one when the form is cancelled.
		/// </summary>
		public static string EditProfile( string value )
		{
			// MoveToFirstChild steps from the document root to the <Profile> element that the
			// constructor reads.
			XPathNavigator navigator = new XPathDocument( new StringReader( value ) ).CreateNavigator();
			navigator.MoveToFirstChild();
			AnonymizationProfile profile = new AnonymizationProfile( navigator );
			// Without a server, the manager holds only the local profiles. The edited profile is
			// added under its name, replacing a local one of that name, so the form can offer it.
			AnonymizationProfilesManager manager = new AnonymizationProfilesManager();
			manager.Profiles[profile.Name] = profile;

			using( SingleProfileAnonymizationOptionsForm form = new SingleProfileAnonymizationOptionsForm( profile, manager ) )
			{
				form.UpdateSkin();
				if( form.ShowDialog() == DialogResult.OK )
					return form.Profile.ToXml();
			}
			// On cancel the caller gets back exactly the XML it passed in, not a re-serialised
			// copy.
			return value;
		}

		string IAnonymizationOptions.EditProfileByName( string protocol, string vimsHostName, int port, string profileName, string profile, string oldValues )
		{
			// An empty profile is fetched by name, with the old values made the items' defaults.
			return EditProfile( string.IsNullOrEmpty( profile ) ? GetProfileByName( protocol, vimsHostName, port, profileName, oldValues, true ) : profile );
		}

		string IAnonymizationOptions.GetProfileByName( string protocol, string vimsHostName, int port, string profileName, string oldValues, bool applyOldValueToDefault )
		{
			return GetProfileByName( protocol, vimsHostName, port, profileName, oldValues, applyOldValueToDefault );
		}

		string IAnonymizationOptions.EditProfile( string value )
		{
			return EditProfile( value );
		}

		int IObjectSafety.GetInterfaceSafetyOptions( ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions )
		{
			// not safe for untrusted callers or data: a page could have it reach any host and parse any XML
			pdwSupportedOptions = 0;
			// Nothing is supported, so nothing is enabled.
			pdwEnabledOptions = pdwSupportedOptions;
			return 0;
		}

		int IObjectSafety.SetInterfaceSafetyOptions( ref Guid riid, int dwOptionSetMask, int dwEnabledOptions )
		{
			// Succeeds only when neither untrusted-caller nor untrusted-data is asked to be
			// enabled; any request to enable either gets E_FAIL.
			return ( dwOptionSetMask & dwEnabledOptions & ( INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA ) ) == 0 ? 0 : E_FAIL;
		}
	}
}
