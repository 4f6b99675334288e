/*
 * Holds the internal revision number, alone and with a text prefix.
 */
namespace JALRAVIO.Database.System
{
	internal static class InternalInformation
	{
		public static string revisionString = "Internal version revision 54535";
public static string revision = "54535";
        
    }
}
