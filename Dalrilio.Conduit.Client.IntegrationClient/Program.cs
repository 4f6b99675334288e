/*
 * Entry point that runs the COM server and its tray message loop until quit.
 */
using Microsoft.Win32;

namespace Dalrilio.Conduit.Client
{
    class Program
    {
        static void Main(string[] args)
        {
            COMServer.Instance.Run();
        }
    }
}
