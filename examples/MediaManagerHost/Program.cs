/*
 * Turns command-line arguments into one call on the MediaManager object. An optional leading "skin
 * NAME" pair comes first, then either import with one argument or export with two or three. It
 * returns 0 after the call, or prints the usage text and returns 2.
 */
using System;
using System.IO;
using JALRAVIO.MediaManager.MediaManager;

namespace MediaManagerHost
{
    /// <summary>
    /// Does the host page's part: creates the MediaManager object and calls it as the page's script would.
    /// </summary>
    public static class Program
    {
        private const string Usage = "usage: MediaManagerHost.exe [skin NAME] import IMPORT-INFO-XML\n" +
                                     "       MediaManagerHost.exe [skin NAME] export RECIPE-JSON-FILE CLEANUP-URL [LAUNCH-PARAMS]";

        [STAThread]
        public static int Main(string[] args)
        {
            IMediaManager mediaManager = new MediaManagerImpl();
            int next = 0;
            // Requiring more than two arguments means a command must follow the skin pair. "skin
            // NAME" alone falls through to the usage text.
            if (args.Length > 2 && args[0] == "skin")
            {
                mediaManager.SetSkin(args[1]);
                next = 2;
            }

            int count = args.Length - next;
            if (count == 2 && args[next] == "import")
            {
                mediaManager.ImportMedia(args[next + 1]);
                return 0;
            }
            if ((count == 3 || count == 4) && args[next] == "export")
            {
                // The export receives the recipe file's contents rather than its path. A missing
                // LAUNCH-PARAMS argument becomes an empty string.
                mediaManager.ExportStagedMedia(File.ReadAllText(args[next + 1]), args[next + 2], count == 4 ? args[next + 3] : string.Empty);
                return 0;
            }
            Console.Error.WriteLine(Usage);
            return 2;
        }
    }
}
