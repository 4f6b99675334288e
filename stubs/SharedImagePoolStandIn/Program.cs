// Stand-in for the shared image pool service (the C++ Dalrilio.UniversalBridge named-pipe server and the DalrilioLoader
// processes whose pools it manages), which cannot be had here. Each argument names a loader and the folder of Part-10
// files its pool holds; the service answers on the pipes until killed (see PoolService.cs).
// Usage: mono SharedImagePoolStandIn.exe <loaderPath>=<folder> [<loaderPath>=<folder> ...]
using System;
using System.Collections.Generic;
using System.Threading;

namespace SharedImagePoolStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var loaders = new Dictionary<string, string>();
            foreach (var arg in args)
            {
                var pair = arg.Split(new[] { '=' }, 2);
                loaders[pair[0]] = pair[1];
            }
            new PoolService(loaders).Start();
            Console.WriteLine("SharedImagePoolStandIn serving {0} loader(s) on pipe {1}", loaders.Count, PoolService.BRIDGE_PIPE);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
