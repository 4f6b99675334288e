// Stand-in for Microsoft SQL Server, which cannot be had here. It listens on 127.0.0.1 at the given port and
// speaks just enough TDS 7.4 for System.Data.SqlClient to log in (no encryption) and run the stored procedure
// usp_Versions_Get, whose output parameters are answered from a settings file of name=value lines
// (e.g. "name=VIDicom", "version=1.2.3", "date=2024-05-01 10:20:30"). Port 0 picks a free port.
// Usage: mono SqlServerStandIn.exe <port> <settings file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn.exe <port> <settings file>");
                return 2;
            }
            Dictionary<string, string> settings = ReadSettings(args[1]);
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, settings)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client, Dictionary<string, string> settings)
        {
            try
            {
                using (client)
                {
                    new TdsSession(client.GetStream(), settings).Run();
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("connection ended: " + ex.Message);
            }
        }

        private static Dictionary<string, string> ReadSettings(string path)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && !line.StartsWith("#"))
                {
                    settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return settings;
        }
    }
}
