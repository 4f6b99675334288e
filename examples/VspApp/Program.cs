using System;
using System.Net;
using System.Text;
using JALRAVIO.VSP.Common;

namespace VspApp
{
    /// <summary>
    /// Example VSP app: reads its launch context on stdin, prints the APP_FEEDBACK lines, then serves GET /hello/{name}
    /// beside the built-in /kill, /ping, /diag and /diag/launchXml until /kill.
    /// </summary>
    public static class Program
    {
        private static VspWebServer _server;

        public static void Main()
        {
            _server = new VspWebServer();
            _server.AddGetHandler("/hello/{name}", HelloHandler);
            _server.AddKillCallback(() => _server.Log.Info("VspApp killed"));
            _server.Start();
        }

        private static void HelloHandler(HttpListenerRequest req, HttpListenerResponse res)
        {
            var name = req.Url.Segments[req.Url.Segments.Length - 1];
            var text = String.Format("Hello {0}, study {1}", name, _server.LaunchContext.GetLaunchData().StudyInstanceUID);
            var data = Encoding.UTF8.GetBytes(text);
            res.ContentType = "text/plain";
            res.ContentLength64 = data.Length;
            res.OutputStream.Write(data, 0, data.Length);
            res.Close();
        }
    }
}
