// Stand-in for the VIMS web server and the staging service, which cannot be had here. It listens on 127.0.0.1 at the
// given port (0 picks a free one) and answers, from the files of the given folder, the HTTP requests the MediaManager,
// the anonymisation options and VitalServerTraceListener make (see VimsRequestHandler). Every request it receives is
// appended to <folder>/requests.log as "<method> <path and query>" before it is answered.
// Usage: mono VimsStandIn.exe <port> <folder>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace VimsStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: VimsStandIn.exe <port> <folder>");
                return 2;
            }
            int port = int.Parse(args[0]);
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            VimsRequestHandler handler = new VimsRequestHandler(Path.GetFullPath(args[1]));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(state => handler.Handle(context));
            }
        }
    }
}
