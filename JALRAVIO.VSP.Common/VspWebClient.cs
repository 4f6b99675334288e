/*
 * Sends HTTP requests to a service base URL with one kind of authentication chosen by constructor:
 * Windows credentials (the process's own or an explicit username and password), a Basic
 * Authorization header, or a cookie from a consumed service ticket. Constructors only fill
 * _headers and _networkCredential; ConstructWebRequest copies both onto each request it builds,
 * and GetResponse issues a GET.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using JALRAVIO.Common;
using JALRAVIO.Logging;

namespace JALRAVIO.VSP.Common
{
    /// <summary>
    /// This class encapsulates interacting with an endpoint protected with WindowsIntegratedSecurity, BasicAuth, or QS service ticket.
    /// </summary>
    public class VspWebClient : JALRAVIO.Common.WebClient
    {
        public ILog Log { get; private set; }
        public string PingUrl { get; private set; }

        private Dictionary<string, string> _headers = new Dictionary<string, string>();
        /// <summary>
        /// Stays null unless a Windows credential applies, so such requests send no Credentials and
        /// rely on headers alone.
        /// </summary>
        private NetworkCredential _networkCredential = null;

        public VspWebClient(string baseServiceUrl, ILog log) : base(baseServiceUrl)
        {
            Log = log;
            _networkCredential = CredentialCache.DefaultNetworkCredentials;
        }

        public VspWebClient(string baseServiceUrl, string username, string password) : this(baseServiceUrl, username, password, Globals.Logger, CredentialType.BASIC)
        {
        }

        public VspWebClient(string baseServiceUrl, string username, string password, ILog log, CredentialType type = CredentialType.BASIC) : base(baseServiceUrl)
        {
            Log = log;
            if (type == CredentialType.BASIC)
            {
                // Example: username "u" and password "p" give the text "u:p", whose Base64 form
                // follows "Basic ".
                _headers["Authorization"] = string.Format("Basic {0}", Convert.ToBase64String(Encoding.Default.GetBytes(username + ":" + password)));
            }
            if (type == CredentialType.WINDOWS)
            {
                _networkCredential = new NetworkCredential(username, password);
            }
        }

        public VspWebClient(string baseServiceUrl, string ticketUrl) : this(baseServiceUrl, ticketUrl, Globals.Logger)
        {
            Log = Globals.Logger;
        }

        public VspWebClient(string baseServiceUrl, string ticketUrl, ILog log) : base(baseServiceUrl)
        {
            Log = log;

            Log.DebugFormat("Getting cookies for baseurl:{0}", baseServiceUrl);
            if (!string.IsNullOrEmpty(ticketUrl))
            {
                // Consuming the ticket yields the cookie sent on every request and the ping URL
                // exposed through PingUrl; with an empty ticketUrl neither is set and PingUrl
                // stays null.
                VspTicket ticket = VspServerClientBridge.ConsumeTicket(ticketUrl);
                _headers["Cookie"] = ticket.Cookie;
                PingUrl = ticket.PingUrl;
            }
            
            // The bridge's launch context is set by VspWebServer during initialization;
            // ApplicationID falls back to the scratch folder name when there is no provision id.
            if (VspServerClientBridge.LaunchContext != null)
            {
                _headers["X-Dalrilio-SourceName"]  = VspServerClientBridge.LaunchContext.Application.Name;
                _headers["X-Dalrilio-SourceId"] = VspServerClientBridge.LaunchContext.ApplicationID();
            }
        }

        protected override WebRequest ConstructWebRequest(string requestUrl)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
            // Indexer assignment replaces any same-named header instead of adding a duplicate.
            foreach (var kvp in _headers)
            {
                request.Headers[kvp.Key] = kvp.Value;
            }
            if (_networkCredential != null)
            {
                request.Credentials = _networkCredential;
            }
            return request;
        }

        /// <summary>
        /// Gets the response of provided endpoint url.
        /// </summary>
        /// <param name="url">endpoint url</param>
        /// <returns>The response of provided endpoint url.</returns>
        public string GetResponse(string url)
        {
            return Request(url, RequestMethod.GET);
        }

        public enum CredentialType
        {
            BASIC,
            WINDOWS
        }
    }
}
