/*
 * Cleans string values for DICOM elements by removing characters matched by regex rules, keyed
 * first by tag and then by value representation. The static constructor fills both rule tables
 * once. The Patient ID rule is added only if the app setting asks for it at that moment.
 * SanitizeString tries the tag rule, falls back to the VR rule, and returns a SanitizedDicomValue
 * whose description is empty when nothing changed.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Text.RegularExpressions;

using ClearCanvas.Dicom;
#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	internal class VerifyDicomValue
	{
		struct Validator
		{
			private string _pattern;
			private string _description;

			public string Pattern { get { return _pattern; } }

			public string Description { get { return _description; } }

			public Validator( string patter, string description )
			{
				_pattern = patter;
				_description = description;
			}
		}

		static Dictionary<DicomVr, Validator> _invalidCharactersForDicomVr = new Dictionary<DicomVr, Validator>();
		static Dictionary<UInt32, Validator> _invalidCharactersForDicomTag = new Dictionary<UInt32, Validator>();

		static VerifyDicomValue()
		{
			// LO and PN values lose backslashes, line feeds, form feeds and carriage returns, all
			// of which are stripped rather than rejected.
			_invalidCharactersForDicomVr.Add( DicomVr.LOvr, new Validator( "(\\\\)|(\\n)|(\\f)|(\\r)", "DICOM value contains invalid characters. The invalid characters will be removed." ) );
			_invalidCharactersForDicomVr.Add( DicomVr.PNvr, new Validator( "(\\\\)|(\\n)|(\\f)|(\\r)", "DICOM value contains invalid characters. The invalid characters will be removed." ) );

			// Read once per process, when the class is first used. Later setting changes do not
			// alter the table.
			if( VerifyDicomValue.RejectNonAsciiCharactersForPatientId )
				_invalidCharactersForDicomTag.Add( DicomTags.PatientId, new Validator( @"[^\u0000-\u007F]", "Please use ASCII characters only in the Patient ID field." ) );
		}

		public static SanitizedDicomValue SanitizeString( DicomTag tag, string input )

		{
			// A tag rule wins only if it changes the input. Otherwise control falls to the VR
			// rule, so an all-ASCII Patient ID such as "AB\C" still goes to its LO rule and comes
			// back as "ABC" with the invalid-characters message.
			if( _invalidCharactersForDicomTag.ContainsKey( tag.TagValue ) )
					{
							if( _invalidCharactersForDicomTag[tag.TagValue].Pattern.Length > 0 )
									{
									string pattern = _invalidCharactersForDicomTag[tag.TagValue].Pattern;
									string sanitizedValue = Regex.Replace( input, pattern, string.Empty );

									if( string.Compare( sanitizedValue, input ) != 0 )
											return new SanitizedDicomValue( input, sanitizedValue, _invalidCharactersForDicomTag[tag.TagValue].Description );
							}
					}

			return SanitizeString( tag.VR, input );
		}

			private static SanitizedDicomValue SanitizeString( DicomVr vr, string input )
		{
			if( _invalidCharactersForDicomVr.ContainsKey( vr ) )
			{
				if( _invalidCharactersForDicomVr[vr].Pattern.Length > 0 )
				{
					string pattern = _invalidCharactersForDicomVr[vr].Pattern;
					string sanitizedValue = Regex.Replace( input, pattern, string.Empty );

					if( string.Compare( input, sanitizedValue ) != 0 )
						return new SanitizedDicomValue( input, sanitizedValue, _invalidCharactersForDicomVr[vr].Description );
				}
			}

			// No rule applied or nothing removed, so the input comes back unchanged with an empty
			// description.
			return new SanitizedDicomValue( input, input, string.Empty );
		}

		/// <summary>
		/// Refreshes appSettings so the config file is reread. Returns true only when the key is
		/// present and Globals.IsTrue reads it as a yes value; a missing or unrecognised value
		/// gives false.
		/// </summary>
		static bool RejectNonAsciiCharactersForPatientId
		{
			get
			{
				ConfigurationManager.RefreshSection( "appSettings" );

				NameValueCollection appSettings = ConfigurationManager.AppSettings;

				return appSettings != null && appSettings["RejectNonAsciiCharactersForPatientId"] != null && Globals.IsTrue( appSettings["RejectNonAsciiCharactersForPatientId"], false );
			}
		}
	}
}
