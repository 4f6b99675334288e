// Stand-in for the VSP service and the local service-info endpoint, which cannot be had here (see VspService.cs).
// It prints what it serves and runs until killed. Usage: mono VspServiceStandIn.exe [port] (default 8710, the port
// JALRAVIO.VSP.Common.Utils asks on localhost; 0 picks a free port).
using System;
using System.Threading;

namespace VspServiceStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var port = args.Length > 0 ? Int32.Parse(args[0]) : 8710;
            var service = new VspService(port);
            service.Start();
            Console.WriteLine("VspServiceStandIn listening on {0}", service.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
