// Stand-in for the VSP service (tickets, keep-alive pings, a REST API behind the ticket cookie) and the local
// service-info endpoint of a VSP node, which cannot be had here. It listens on http://127.0.0.1:<port>/ and
// http://localhost:<port>/ and answers from its own state:
//   POST /<ctx>/ticket/<id>                 201, Set-Cookie visualizationService-ticket=<id>, Location <base>/<ctx>/ping
//   GET  /<ctx>/ping                        200 with the cookie of a consumed ticket, else 401
//   POST /<ctx>/<collection>                with the cookie: stores the body, 201 with Location /<ctx>/<collection>/<n>
//   GET  /<ctx>/<collection>/<n>            with the cookie: the stored body, or 404
//   GET  /application/api/serviceInfo       {"managementServiceBaseUrl": "<base>/management"}
//   GET  /management/api/serviceInfo/services   the Management and Data services with their base URLs
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace VspServiceStandIn
{
    public class VspService : IDisposable
    {
        private const string COOKIE_NAME = "visualizationService-ticket";
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private readonly HashSet<string> _consumedTickets = new HashSet<string>();
        private readonly Dictionary<string, string> _resources = new Dictionary<string, string>();
        private readonly List<string> _pings = new List<string>();

        /// <summary>Port 0 picks a free port.</summary>
        public VspService(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Prefixes.Add("http://localhost:" + port + "/");
        }

        public string BaseUrl { get; private set; }

        /// <summary>The ticket ids of the pings received with a valid cookie, in order.</summary>
        public List<string> Pings
        {
            get { lock (_lock) { return new List<string>(_pings); } }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "VspService" }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        Answer(context);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("request {0} failed: {1}", context.Request.Url, e.Message);
                    }
                });
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var req = context.Request;
            var res = context.Response;
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var segments = req.Url.AbsolutePath.Trim('/').Split('/');
            var status = 404;
            var reply = "";
            lock (_lock)
            {
                var ticket = TicketOf(req.Headers["Cookie"]);
                if (req.HttpMethod == "GET" && req.Url.AbsolutePath == "/application/api/serviceInfo")
                {
                    status = 200;
                    reply = new JObject { ["managementServiceBaseUrl"] = BaseUrl + "/management" }.ToString();
                }
                else if (req.HttpMethod == "GET" && req.Url.AbsolutePath == "/management/api/serviceInfo/services")
                {
                    status = 200;
                    reply = new JArray
                    {
                        new JObject { ["type"] = "Management", ["baseUrl"] = BaseUrl + "/management" },
                        new JObject { ["type"] = "Data", ["baseUrl"] = BaseUrl + "/data" }
                    }.ToString();
                }
                else if (req.HttpMethod == "POST" && segments.Length == 3 && segments[1] == "ticket")
                {
                    _consumedTickets.Add(segments[2]);
                    status = 201;
                    res.AddHeader("Set-Cookie", String.Format("{0}={1}; Path=/{2}/; HttpOnly", COOKIE_NAME, segments[2], segments[0]));
                    res.AddHeader("Location", String.Format("{0}/{1}/ping", BaseUrl, segments[0]));
                    Console.WriteLine("ticket {0} consumed", segments[2]);
                }
                else if (ticket == null)
                {
                    status = 401;
                }
                else if (req.HttpMethod == "GET" && segments.Length == 2 && segments[1] == "ping")
                {
                    status = 200;
                    _pings.Add(ticket);
                    Console.WriteLine("ping with ticket {0}", ticket);
                }
                else if (req.HttpMethod == "POST" && segments.Length == 2)
                {
                    var path = String.Format("/{0}/{1}/{2}", segments[0], segments[1], _resources.Count + 1);
                    _resources[path] = body;
                    status = 201;
                    res.AddHeader("Location", BaseUrl + path);
                }
                else if (req.HttpMethod == "GET" && _resources.TryGetValue(req.Url.AbsolutePath, out reply))
                {
                    status = 200;
                    res.ContentType = "application/json";
                }
            }
            var data = Encoding.UTF8.GetBytes(reply ?? "");
            res.StatusCode = status;
            res.ContentLength64 = data.Length;
            res.OutputStream.Write(data, 0, data.Length);
            res.Close();
        }

        private string TicketOf(string cookieHeader)
        {
            foreach (var part in (cookieHeader ?? "").Split(';'))
            {
                var pair = part.Trim().Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0] == COOKIE_NAME && _consumedTickets.Contains(pair[1]))
                {
                    return pair[1];
                }
            }
            return null;
        }
    }
}
