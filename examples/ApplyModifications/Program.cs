using System;
using System.IO;

namespace JALRAVIO.Dicom.Modify.Examples
{
    /// <summary>
    /// Example: applies the modification request in the JSON file given as the argument to the files it names.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ApplyModifications.exe <request.json>");
                return 2;
            }

            new Modifications(new SystemClock()).ApplyModifications(File.ReadAllText(args[0]));
            return 0;
        }
    }
}
