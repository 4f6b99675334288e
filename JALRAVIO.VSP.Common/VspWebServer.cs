using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using JALRAVIO.Logging;

namespace JALRAVIO.VSP.Common
{
    /// <summary>
    /// This class provides feature rich VSP endpoints that provide control/status services to client-side JavaScript applications.
    /// Here is a brief description of some of the available endpoints:
    ///     ping() : Tell the server that the client application is still using the endpoints.
    ///     kill() : Tell the application that the client application is finished using it.  This will involve running shutdown callbacks.
    /// </summary>
    public class WebServer
    {
        private int _port;
        private HttpListener _listener;

        /// <summary>
        /// Setting the port rebuilds BaseUrl, which has no trailing slash, and replaces the
        /// listener prefix with BaseUrl plus "/", since HttpListener prefixes must end with a
        /// slash.
        /// </summary>
        public Int32 Port
        {
            get { return _port; }
            set
            {
                _port = value;
                BaseUrl = string.Format("http://localhost:{0}", _port);
                _listener.Prefixes.Clear();
                _listener.Prefixes.Add(BaseUrl + "/");
            }
        }
        public String BaseUrl { get; private set; }

        public WebServer()
        {
            _listener = new HttpListener();
            this.Port = GetUnusedPort();
        }

        public virtual void Start()
        {
            _listener.Start();
        }

        public virtual void Stop()
        {
            _listener.Stop();
        }

        protected HttpListenerContext GetContext()
        {
            return _listener.GetContext();
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free ephemeral port. The probe listener is stopped
        /// right away so HttpListener can bind that port.
        /// </summary>
        private int GetUnusedPort()
        {
            // Let the OS assign the next available port.  Unless we cease operations, another socket will not be randomly assigned the same port.
            var l = new System.Net.Sockets.TcpListener(IPAddress.Any, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();

            return port;
        }
    }

    /// <summary>
    /// Reads the launch context from stdin, registers the default endpoints, consumes tickets,
    /// starts the keep-alive thread and an optional timeout thread, and prints its control
    /// endpoints to stdout.
    /// </summary>
    public class VspWebServer : WebServer
    {
        /// <summary>
        /// Thread pool cap used when the maxThreads setting is missing or cannot be parsed.
        /// </summary>
        private readonly int MAX_THREAD_COUNT = 20;
        /// <summary>
        /// The thread names are also passed to Stop, so a worker that stops the server does not
        /// interrupt itself.
        /// </summary>
        private readonly string KEEPALIVE_THREAD = "KeepAliveThread";
        private readonly string TIMEOUT_THREAD = "TimeoutThread";

        public delegate void KillCallback();
        public delegate void RequestHandler(HttpListenerRequest req, HttpListenerResponse res);

        private Dictionary<UriTemplate, RequestHandler> _getRequestHandlers;
        private Dictionary<UriTemplate, RequestHandler> _postRequestHandlers;
        private Dictionary<UriTemplate, RequestHandler> _deleteRequestHandlers;

        //Inactivity reset flag of a server
        private List<RequestHandler> _ignoreInactivityResetHandlers;

        /// <summary>
        /// Guards resets and reads of the inactivity stopwatch across pool threads and the timeout
        /// thread.
        /// </summary>
        private object _lockObject = new object();
        private List<KillCallback> _killCallbackList;
        /// <summary>
        /// Started in Start, and restarted after every request whose handler is not in the ignore
        /// list.
        /// </summary>
        private Stopwatch _inactivityTimer;
        private List<Thread> _threads = new List<Thread>();


        public LaunchContextHelper LaunchContext { get; private set; }
        public JALRAVIO.Logging.Log Log { get; private set; }

        public VspWebServer()
        {
            Log = new JALRAVIO.Logging.Log(typeof(VspWebServer));
            _getRequestHandlers = new Dictionary<UriTemplate,RequestHandler>();
            _postRequestHandlers = new Dictionary<UriTemplate, RequestHandler>();
            _deleteRequestHandlers = new Dictionary<UriTemplate, RequestHandler>();
            _ignoreInactivityResetHandlers = new List<RequestHandler>();
            _killCallbackList = new List<KillCallback>();
            _inactivityTimer = new Stopwatch();

            // ReadToEnd blocks until stdin is closed, so the launcher must close stdin after
            // writing the context or this constructor never returns.
            String launchContext = Console.In.ReadToEnd();
            try
            {
                // A failure is logged before file logging is set up, and then rethrown.
                this.LaunchContext = LaunchContextHelper.Construct(launchContext);
            }
            catch (Exception ex)
            {
                Log.Error("Could not read the launch context", ex);
                throw;
            }
     
            // Must come after the launch context is read, because the log directory comes from it.
            this.SetUpLogging();
            Log.InfoFormat("Successfully read launch context:\n {0}", launchContext);

            this.Initialize();
        }

        /// <summary>
        /// Blocks the caller in the accept loop until the listener stops. The handler is chosen on
        /// this thread, and the work runs on the thread pool.
        /// </summary>
        public override void Start()
        {
            base.Start();
            _inactivityTimer.Start();

            while (true)
            {
                try
                {
                    //get context
                    HttpListenerContext context = this.GetContext();
                    // The path is lowercased, and so are the templates in FindMatchingHandler, so
                    // routing ignores case. The query string is not part of the matched URL.
                    String url = this.BaseUrl + context.Request.Url.AbsolutePath.ToLower();
                            
                    RequestHandler handler = null;
                    switch (context.Request.HttpMethod)
                    {
                        case "GET":
                            handler = FindMatchingHandler(url, _getRequestHandlers);
                            break;
                        case "POST":
                            handler = FindMatchingHandler(url, _postRequestHandlers);
                            break;
                        case "DELETE":
                            handler = FindMatchingHandler(url, _deleteRequestHandlers);
                            break;
                        default:
                            // Methods other than GET, POST and DELETE always get 404.
                            handler = NotFoundHandler;
                            break;
                    }

                    ThreadPool.QueueUserWorkItem((o) =>
                    {
                        try
                        {
                            //make sure we add default VSP headers to the response object
                            this.AddDefaultResponseHeaders(context.Response);

                            //serve content
                            handler(context.Request, context.Response);

                            //reset the inactivity timer after each sucessful transaction (unless the serve didn't want us to).
                            if (!_ignoreInactivityResetHandlers.Contains(handler))
                            {
                                // Reset then Start restarts the count from zero. The lock keeps
                                // the timeout thread from reading the count in the middle of a
                                // restart.
                                lock (_lockObject)
                                {
                                    _inactivityTimer.Reset();
                                    _inactivityTimer.Start();
                                }
                            }
                        }
                        catch (HttpListenerException hlex)
                        {
                            Log.WarnFormat("HttpListenerException serving request: {0} ErrorCode: {1} NativeErrorCode: {2} Exception = {3}", url, hlex.ErrorCode, hlex.NativeErrorCode, hlex.Message);
                            if (hlex.Data.Count > 0)
                            {
                                Log.Warn("Exception details:");
                                foreach (DictionaryEntry entry in hlex.Data)
                                {
                                    Log.WarnFormat("    Key: {0,-20}      Value: {1}", "'" + entry.Key.ToString() + "'", entry.Value);
                                }
                            }
                            Log.WarnFormat("HttpListenerException Data: {0} ErrorCode: {1} Exception = {2}", url, hlex.ErrorCode, hlex.Message);
                            if (hlex.InnerException != null)
                            {
                                Log.WarnFormat("Inner exception: {0}", hlex.InnerException);
                            }
                        }
                        catch (InvalidOperationException)  //sometimes thrown by response.OutputStream
                        {
                        }
                        catch (Exception ex)
                        {
                            Log.WarnFormat("Error serving request: {0} Exception = {1}", url, ex.Message);
                        }
                    });
                }
                //This exception is thrown when StopTimeout thread calls _listener.Stop()
                catch (HttpListenerException) 
                {
                    return;
                }
                //This exception is thrown when Timeout thread calls _listener.Stop()
                catch (InvalidOperationException)
                {
                    return;
                }
                catch (Exception ex)
                {
                    Log.WarnFormat("Error serving request. Exception = {0}", ex.Message);
                    // Any unexpected exception here ends Start, and nothing restarts the accept
                    // loop.
                    return;
                }
            }
        }

        /// <summary>
        /// Stops HttpListener as well as all the threads created by WebServer and the threadName param is used as a flag to avoid calling Thread.Interrupt on the calling thread.
        /// Params:
        /// threadName - name of the thread/caller (should be one of KEEPALIVE_THREAD, TIMEOUT_THREAD, or "MainThread")   
        /// </summary>
        public void Stop(string threadName = "")
        {
            Log.InfoFormat("Stopping server from {0} thread.", threadName);
            base.Stop();

            // Only threads started by this server are interrupted. The caller's own thread is
            // skipped by name so it can return normally.
            foreach (Thread thread in this._threads)
            {
                // Both workers are named before they start, so Name is never null here.
                if (!thread.Name.Equals(threadName) && thread.IsAlive)
                {
                    thread.Interrupt();
                    Log.InfoFormat("Thread {0} stopped.", thread.Name);
                }
            }
        }

        /// <summary>
        /// Adds a GET handler for the specified URI.
        /// </summary>
        /// <param name="uri">uri path to handle</param>
        /// <param name="handler">function that will return the appropriate info for the uri</param>
        public void AddGetHandler(string uri, RequestHandler handler, bool resetInactivity = true)
        {
            UriTemplate template = new UriTemplate(uri);
            _getRequestHandlers.Add(template,handler);
            
       
            // The ignore list compares delegates by target and method. Registering the same method
            // under two URIs with different flags leaves it ignored for both.
            if (!resetInactivity)
            {
                _ignoreInactivityResetHandlers.Add(handler);
            }
        }

        /// <summary>
        /// Adds a POST handler for the specified URI.
        /// </summary>
        /// <param name="uri">uri path to handle</param>
        /// <param name="handler">function that will return the appropriate info for the uri</param>
        public void AddPostHandler(string uri, RequestHandler handler, bool resetInactivity = true)
        {
            UriTemplate template = new UriTemplate(uri);
            _postRequestHandlers.Add(template, handler);

      
            if (!resetInactivity)
            {
                _ignoreInactivityResetHandlers.Add(handler);
            }
        }

        /// <summary>
        /// Adds a DELETE handler for the specified URI.
        /// </summary>
        /// <param name="uri">uri path to handle</param>
        /// <param name="handler">function that will return the appropriate info for the uri</param>
        public void AddDeleteHandler(string uri, RequestHandler handler, bool resetInactivity = true)
        {
            UriTemplate template = new UriTemplate(uri);
            _deleteRequestHandlers.Add(template, handler);


            if (!resetInactivity)
            {
                _ignoreInactivityResetHandlers.Add(handler);
            }
        }

        /// <summary>
        /// Adds a function to call when the application is being killed
        /// </summary>
        /// <param name="killCallback">the function to call when the application is being killed</param>
        public void AddKillCallback(KillCallback killCallback)
        {
            // KillHandler runs the callbacks in registration order. An exception in one is logged,
            // and the rest still run.
            _killCallbackList.Add(killCallback);
        }

        /// <summary>
        /// Handles requests to kill the application
        /// Runs all kill callbacks and kills the application after.
        /// </summary>
        /// <param name="req">The request from the endpoint.</param>
        /// <param name="res">the response we are sending back to the endpoint.</param>
        private void KillHandler(HttpListenerRequest req, HttpListenerResponse res)
        {
            Log.Debug("Elapsed Time: "+GetElapsedTime());
            Log.Info("Processing Kill Request.");
            foreach (KillCallback callback in _killCallbackList)
            {
                try
                {
                    Log.InfoFormat("Executing kill callback: {0}", callback.Method.Name);
                    callback();
                }
                catch (Exception ex)
                {
                    Log.WarnFormat("Error when calling kill callback: {0} Exception: {1}", callback.Method.Name , ex.Message);
                }
            }

            Log.Info("VspWebServer shutting down...");
            // The response is closed before Stop, so the client gets its 200 before the listener
            // shuts down.
            res.StatusCode = (int)HttpStatusCode.OK;
            res.Close();

            // "MainThread" matches neither worker name, so the keep-alive and timeout threads are
            // both interrupted.
            this.Stop("MainThread");
        }

        /// <summary>
        /// Handles requests to our ping endpoint.
        /// </summary>
        /// <param name="req">The request from the endpoint.</param>
        /// <param name="res">the response we are sending back to the endpoint.</param>
        private void PingHandler(HttpListenerRequest req, HttpListenerResponse res)
        {
            // The body is the idle time in whole seconds, for example "125". Ping is in the ignore
            // list, so calling it does not reset that count.
            int elapsedTime = GetElapsedTime();
            try
            {
                byte[] buf = Encoding.UTF8.GetBytes(elapsedTime.ToString());
                res.StatusCode = (int)HttpStatusCode.OK;
                res.ContentType = "text/plain";
                res.ContentLength64 = buf.Length;
                using (var stream = res.OutputStream)
                {
                    stream.Write(buf, 0, buf.Length);
                    stream.Flush();
                }
            }
            catch (HttpListenerException)
            {
            }
            catch (InvalidOperationException ex)  //sometimes thrown by response.OutputStream
            {
                Log.Warn("Error serving ping request:", ex);
            }
            catch (Exception ex)
            {
                Log.Warn("Error serving ping request", ex);
                res.StatusCode = (int)HttpStatusCode.InternalServerError;
                res.StatusDescription = ex.Message;
            }
            finally
            {
                res.Close();
            }
        }

        /// <summary>
        /// Handles requests to the launch xml endpoint.
        /// </summary>
        /// <param name="req">The request from the endpoint.</param>
        /// <param name="res">the response we are sending back to the endpoint.</param>
        private void LaunchXmlHandler(HttpListenerRequest req, HttpListenerResponse res)
        {
            String launchContextStr = LaunchContext.ToString();
            try
            {
                res.StatusCode = (int)HttpStatusCode.OK;
                res.ContentType = "application/json";
                // The length is taken as a UTF-8 byte count. StreamWriter writes UTF-8 without a
                // BOM by default, so the bytes written match the declared length.
                res.ContentLength64 = Encoding.UTF8.GetByteCount(launchContextStr);
                using (var stream = res.OutputStream)
                {
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.Write(launchContextStr);
                        writer.Flush();
                    }
                }
            }
            catch (HttpListenerException)
            {
            }
            catch (InvalidOperationException)  //sometimes thrown by response.OutputStream
            {
            }
            catch (Exception ex)
            {
                Log.Warn("Error serving launch xml request", ex);
                res.StatusCode = (int)HttpStatusCode.InternalServerError;
                res.StatusDescription = ex.Message;
            }
            finally
            {
                res.Close();
            }
        }

        /// <summary>
        /// Handles requests to the diag endpoint.
        /// </summary>
        /// <param name="req">The request from the endpoint.</param>
        /// <param name="res">the response we are sending back to the endpoint.</param>
        private void DiagHandler(HttpListenerRequest req, HttpListenerResponse res)
        {
            // Every registered template tagged with its method, sorted and joined, for example
            // /diag[GET]<br/>/kill[GET].
            List<String> getEndpoints = _getRequestHandlers.Select(kvp => kvp.Key.ToString() + "[GET]").ToList();
            List<String> postEndpoints = _postRequestHandlers.Select(kvp => kvp.Key.ToString() + "[POST]").ToList();
            List<String> deleteEndpoints = _deleteRequestHandlers.Select(kvp => kvp.Key.ToString() + "[DELETE]").ToList();

            String[] endpoints = getEndpoints.Concat(postEndpoints).Concat(deleteEndpoints).ToArray();
            Array.Sort(endpoints);

            String response = String.Join("<br/>", endpoints);
            try
            {
                res.StatusCode = (int)HttpStatusCode.OK;
                res.ContentType = "text/html";
                res.ContentLength64 = Encoding.UTF8.GetByteCount(response);
                using (var stream = res.OutputStream)
                {
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.Write(response);
                        writer.Flush();
                    }
                }
            }
            catch (HttpListenerException)
            {
            }
            catch (InvalidOperationException)  //sometimes thrown by response.OutputStream
            {
            }
            catch (Exception ex)
            {
                Log.Warn("Error showing the endpoints", ex);
                res.StatusCode = (int)HttpStatusCode.InternalServerError;
                res.StatusDescription = ex.Message;
            }
            finally
            {
                res.Close();
            }
        }

        /// <summary>
        /// Handles requests to an endpoint that we do not know.
        /// </summary>
        /// <param name="req">The request from the endpoint.</param>
        /// <param name="res">the response we are sending back to the endpoint.</param>
        private void NotFoundHandler(HttpListenerRequest req, HttpListenerResponse res)
        {
            res.StatusCode = (int)HttpStatusCode.NotFound;
            res.StatusDescription = "No matching handler found";
            res.Close();
        }

        /// <summary>
        /// Set up logging for the application with the specified logging directory.
        /// </summary>
        private void SetUpLogging()
        {
            String logDirectory = this.LaunchContext.Application.LogLocation;
            // A backslash is appended to LogLocation before it is handed to the listener.
            VitalTraceListener listener = new VitalTraceListener(logDirectory + "\\");
            Log.Source.Listeners.Add(listener);
            Log.MetricOutputDirectory = logDirectory;
        }

        /// <summary>
        /// Initialize the WebServer after the launch context has been set
        /// </summary>
        private void Initialize()
        {
            //Set maximum amount of threads WebServer can use at the same time
            SetMaxThreads();
          

            //add the default endpoints to our server
            this.AddGetHandler("/kill", KillHandler);
            this.AddGetHandler("/ping", PingHandler);
            this.AddGetHandler("/diag", DiagHandler);
            this.AddGetHandler("/diag/launchXml", LaunchXmlHandler);
            // Ping, diag and launchXml do not count as activity. Kill and every handler added
            // later do, unless registered otherwise.
            _ignoreInactivityResetHandlers.AddRange(new List<RequestHandler> { PingHandler, DiagHandler, LaunchXmlHandler });
            Log.Debug("Added default launch contract endpoints");

            //init Web Server Client Bridge class
            VspServerClientBridge.Log = this.Log;
            // The bridge's static state must be set before tickets are consumed or any
            // VspWebClient is built, so they get this logger and the source headers.
            VspServerClientBridge.LaunchContext = this.LaunchContext;
            

            //consume the launch context tickets and start the keep alive thread
            this.ConsumeTickets();

            // The stopwatch only starts in Start, so the timeout thread sees zero idle time until
            // then.
            StartTimeoutThread();

            DisplayUser();

            //write the endpoints for process
            this.WriteAppFeedback();
        }

        /// <summary>
        /// Sets or defaults maximum amount of threads WebServer can use at the same time.
        /// </summary>
        private void SetMaxThreads()
        {
            String maxThreadsStr = this.LaunchContext.GetSetting("maxThreads");
            if (!String.IsNullOrEmpty(maxThreadsStr))
            {
                try
                {
                    // A parse failure falls through to the default cap. Worker and I/O limits are
                    // set to the same value. SetMaxThreads rejects values below the processor
                    // count or the pool minimum.
                    int maxThreads = Int32.Parse(maxThreadsStr);
                    ThreadPool.SetMaxThreads(maxThreads, maxThreads);
                    Log.DebugFormat("Set maxThreads to: {0} from launch Context setting.", maxThreads);
                    return;
                }
                catch (Exception ex)
                {
                    Log.WarnFormat("Could not parse maxThreads setting, defaulting to: {0} Error: {1}", MAX_THREAD_COUNT, ex.Message);
                }
            }
            else
            {
                Log.WarnFormat("maxThreads setting not found, using default of: {0}", MAX_THREAD_COUNT);
            }
            ThreadPool.SetMaxThreads(MAX_THREAD_COUNT, MAX_THREAD_COUNT);
        }
  

        /// <summary>
        /// Consumes all tickets in the launch context, and starts a ping thread for our provisions.
        /// </summary>
        private void ConsumeTickets()
        {
            List<VspTicket> tickets = new List<VspTicket>();
            // One entry per user ticket, in order. Tickets whose cookie came back empty are still
            // pinged.
            foreach (Ticket ticket in this.LaunchContext.User.Tickets)
            {
                VspTicket vspTicket = VspServerClientBridge.ConsumeTicket(ticket.URL);
                tickets.Add(vspTicket);
            }
            this.StartKeepAliveThread(tickets);
        }

        /// <summary>
        /// Creates a thread that will ping each of id:s with the cookies provided.
        /// </summary>
        /// <param name="tickets">List of tickets</param>
        private void StartKeepAliveThread(List<VspTicket> tickets)
        {
            VspWebServer webServer = this;
            // Every 60 seconds, pings each ticket's URL with its cookie. Any failure, such as a
            // null PingUrl or an error status, stops the whole server.
            Thread keepAliveThread = new Thread(() =>
            {
                    while (true)
                    {
                        try
                        {
                            foreach(VspTicket vspTicket in tickets)
                            {
                                HttpWebRequest request = WebRequest.CreateHttp(vspTicket.PingUrl);
                                request.Headers["Cookie"] = vspTicket.Cookie;
                                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                                {
                                    Log.DebugFormat("Ping url: {0} Response: {1}", vspTicket.PingUrl, (int)response.StatusCode);
                                }
                            }

                            // Stop's Interrupt lands in this wait as a ThreadInterruptedException.
                            Task.Delay(60*1000).Wait();
                        }
                        catch (ThreadInterruptedException tex)
                        {
                            Log.Info("KeepAlive thread interrupted: " + tex.Message);
                            return;
                        }
                        catch (Exception ex)
                        {
                            Log.Error("KeepAlive thread encountered an error: " + ex.Message);
                            webServer.Stop(KEEPALIVE_THREAD);
                            return;
                        }
                    }
            });

            keepAliveThread.Name = KEEPALIVE_THREAD;
            keepAliveThread.Start();
            this._threads.Add(keepAliveThread);
            Log.Debug("KeepAlive thread started...");
        }

        /// <summary>
        /// Starts a thread which will continously inspect if the elapsed time since the activity stopwatch is reseted is greater than or equal to app's inactivityTimeout setting.
        /// If it is, we stop both the server side and client side JS.
        /// </summary>
        private void StartTimeoutThread()
        {
            // The timeout thread is only started when inactivityTimeout is present. There is no
            // default value.
            if(!this.LaunchContext.Application.Settings.ContainsKey("inactivityTimeout")) { return; }  //Only turn on shutDownTimer functionality when inactivityTimeout setting exists (no default for this. Purely optional setting to ensure backwards compatibility)

            String inactivityTimeoutStr = this.LaunchContext.Application.Settings["inactivityTimeout"];
            // The value is in seconds. A value that cannot be parsed throws out of the
            // constructor.
            int timeoutInSeconds = Int32.Parse(inactivityTimeoutStr);
            VspWebServer webServer = this;
            Thread timeoutThread = new Thread(() =>
            {
                while (true)
                {
                    try
                    {
                        int totalElapsedSeconds = GetElapsedTime();

                        // Idle time is checked once a minute, so shutdown can come up to 60
                        // seconds late. For example, a 300 second timeout may stop the server at
                        // about 360 seconds.
                        if(totalElapsedSeconds >= timeoutInSeconds)
                        {
                            Log.InfoFormat("Timeout reached. Elapsed Time = {0}. Stopping Server...", totalElapsedSeconds);
                            webServer.Stop(TIMEOUT_THREAD);
                            return;
                        }
                        Task.Delay(60 * 1000).Wait();
                    }
                    catch (ThreadInterruptedException tex)
                    {
                        Log.Info("Timeout thread interrupted: " + tex.Message);
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Timeout thread encountered an error: " + ex.Message);
                        webServer.Stop(TIMEOUT_THREAD);
                        return;
                    }

                }
            });

            timeoutThread.Name = TIMEOUT_THREAD;
            timeoutThread.Start();
            this._threads.Add(timeoutThread);
            Log.DebugFormat("StartTimeout thread started...{0} will shutdown if stayed inactive for {1} seconds", this.LaunchContext.Application.Name, timeoutInSeconds);
        }

        private void DisplayUser()
        {
            // Log whether we are running under the administrator mode or not.
            WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            if (wp.IsInRole(WindowsBuiltInRole.Administrator))
            {
                Log.DebugFormat("Great!! Running as administrator user = {0}.", wp.Identity.Name);
            }
            else
            {
                Log.DebugFormat("Running as user = {0}. Need administrator previleges.", wp.Identity.Name);
            }
        }

        /// <summary>
        /// Writes the launchcontract out to console for the launch process to read.
        /// </summary>
        private void WriteAppFeedback()
        {
            // Each line carries the APP_FEEDBACK prefix, followed by a key and a value for the
            // launching process: the base URL, the kill and ping URLs, and the IDLE state.
            string s1 = "APP_FEEDBACK vsp.ctrl.proxy " + this.BaseUrl;
            string s2 = "APP_FEEDBACK vsp.ctrl.kill " + this.BaseUrl + "/kill";
            string s3 = "APP_FEEDBACK vsp.ctrl.ping " + this.BaseUrl + "/ping";
            string s4 = "APP_FEEDBACK vsp.ctrl.state IDLE";

            Console.WriteLine(s1);
            Console.WriteLine(s2);
            Console.WriteLine(s3);
            Console.WriteLine(s4);

            Log.Info(s1);
            Log.Info(s2);
            Log.Info(s3);
            Log.Info(s4);
        }

        /// <summary>
        /// Returns the first handler in the given dictionary for which we find a match in the given url.
        /// </summary>
        /// <param name="url">uri we are searching for a match</param>
        /// <param name="dictionary">dictionary containing uris as keys and handlers for uris as values</param>
        /// <returns>the first handler in the dictionary for which we find a matching url, otherwise NotFoundHandler</returns>
        private RequestHandler FindMatchingHandler(string url, Dictionary<UriTemplate, RequestHandler> dictionary)
        {
            Uri prefix = new Uri(BaseUrl);
            Uri uri = new Uri(url);
            // Template keys are lowercased to match the lowercased request path. The first match
            // in dictionary enumeration order wins, and anything unmatched gets NotFoundHandler.
            var matches = dictionary.Where(x => new UriTemplate(x.Key.ToString().ToLower()).Match(prefix, uri) != null);

            return matches.Any() ? matches.First().Value : NotFoundHandler;  
        }

        /// <summary>
        /// Add the default no-cache headers to all responses.
        /// </summary>
        /// <param name="res"></param>
        private void AddDefaultResponseHeaders(HttpListenerResponse res)
        {
            res.AddHeader("Expires", "0");
            res.AddHeader("Cache-Control", "no-store, no-cache, must-revalidate");
            res.AddHeader("Pragma", "no-cache");
        }

        /// <summary>
        /// Returns elapsed time of the stopwatch in seconds
        /// </summary>
        private int GetElapsedTime()
        {
            int totalElapsedSec = 0;
            lock (_lockObject)
            {
                // Adds hours, minutes and seconds of the elapsed span. For example, 1 hour 2
                // minutes 5 seconds gives 3725.
                totalElapsedSec = _inactivityTimer.Elapsed.Seconds + _inactivityTimer.Elapsed.Minutes * 60 + _inactivityTimer.Elapsed.Hours * 60 * 60;
            }
            return totalElapsedSec;
        }
    }
}
