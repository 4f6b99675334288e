/*
 * Builds a name-to-profile dictionary from a VIMS server's profile list when a host is given, and
 * then from LocalProfiles.xml beside the executing assembly if that file exists. Both sources go
 * through Add, so a local profile replaces a server profile of the same name.
 */
#region Using directives
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml.XPath;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	/// <summary>
	/// The profiles to choose from by name: the VIMS server's (when a server is given) and the local ones that the options
	/// form writes to LocalProfiles.xml beside this assembly.
	/// </summary>
	internal class AnonymizationProfilesManager
	{
		const string ProfilesPath = "/vital/anonymization/profiles";

		/// <summary>
		/// Loads local profiles only.
		/// </summary>
		public AnonymizationProfilesManager()
			: this( null, null, 0 )
		{
		}

		public AnonymizationProfilesManager( string protocol, string vimsHostName, int port )
		{
			Profiles = new Dictionary<string, AnonymizationProfile>();
			if( !string.IsNullOrEmpty( vimsHostName ) )
			{
				string url = string.Format( "{0}://{1}:{2}{3}", protocol, vimsHostName, port, ProfilesPath );
				Globals.Log.Debug( "Get anonymization profiles from " + url );
				using( WebClient webClient = new WebClient() )
				{
					webClient.UseDefaultCredentials = true;
					webClient.Encoding = Encoding.UTF8;
					Add( new XPathDocument( new StringReader( webClient.DownloadString( url ) ) ) );
				}
			}

			string localProfiles = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "LocalProfiles.xml" );
			if( File.Exists( localProfiles ) )
				Add( new XPathDocument( localProfiles ) );
		}

		public Dictionary<string, AnonymizationProfile> Profiles { get; }

		void Add( XPathDocument profiles )
		{
			foreach( XPathNavigator node in profiles.CreateNavigator().Select( "/Profiles/Profile" ) )
			{
				AnonymizationProfile profile = new AnonymizationProfile( node );
				// Within one document, a later Profile with a repeated Name replaces the earlier
				// one.
				Profiles[profile.Name] = profile;
			}
		}
	}
}
