/*
 * Runs one database connectivity check and prints its result, returning 0. On failure it prints
 * the exception type and message and returns 1.
 */
using System;
using JALRAVIO.Database.System;

namespace JALRAVIO.Database.Examples
{
    /// <summary>
    /// Example: prints the VIDicom connectivity check (name|version|date from usp_Versions_Get).
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            try
            {
                Console.WriteLine(ConnectionManager.CheckVIDicomConnectivity());
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions thrown in a static initializer arrive wrapped in
                // TypeInitializationException. Unwrapping shows the underlying cause instead of
                // the wrapper.
                Exception cause = ex is TypeInitializationException ? ex.InnerException : ex;
                Console.Error.WriteLine(cause.GetType().FullName + ": " + cause.Message);
                return 1;
            }
        }
    }
}
