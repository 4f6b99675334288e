/*
 * Provides a shared logger for this namespace and a helper that turns a loose yes/no setting
 * string into a bool, falling back to a default the caller picks.
 */
#region Using directives
using System;

using JALRAVIO.Logging;

#endregion

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
	internal static class Globals
	{
		private static ILog _log = LogManager.GetLogger(typeof(Globals));
		internal static ILog Log { get { return Globals._log; } }

		/// <summary>
		/// Compares case-insensitively against the yes list first, then the no list. For example
		/// "T" gives true, "0" gives false, and "maybe" or null gives valueOnInvalid.
		/// </summary>
		public static bool IsTrue( string str, bool valueOnInvalid )
		{
					// yes - no
					// y - n
					// true - false
					// t - f
					// 1 - 0
					string[] kYesStrings = new string[] { "yes", "y", "true", "t", "1" };
					string[] kNoStrings = new string[] { "no", "n", "false", "f", "0" };

					foreach( string val in kYesStrings )
						{
								if( String.Compare( val, str, true ) == 0 )
										return true;
						}

				foreach( string val in kNoStrings )
						{
								if( String.Compare( val, str, true ) == 0 )
										return false;
						}

			return valueOnInvalid;
		}
	}
}
