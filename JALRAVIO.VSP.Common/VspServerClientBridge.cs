/*
 * Keeps a process-wide cache of ticket results, keyed by ticket URL. ConsumeTicket POSTs to a
 * ticket URL once and caches the result when it carries a cookie. GetCookie later maps an API name
 * to its ticket URL through LaunchContext and returns the cached cookie. LaunchContext must be
 * set, and the ticket consumed, before GetCookie returns anything but empty.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using JALRAVIO.Logging;

namespace JALRAVIO.VSP.Common
{

    /// <summary>
    /// Interface between Service Layer and VSP Service Layer 
    /// Manage VSP Services and Service Response parsing and data conversion
    /// </summary>
    public static class VspServerClientBridge
    {
        /// <summary>
        /// Starts as the shared Globals logger; the Log property can replace it.
        /// </summary>
        private static ILog _log = Globals.Logger;
        private static Dictionary<String, VspTicket> _tickets = new Dictionary<String, VspTicket>();
        public static LaunchContextHelper LaunchContext { get; set; }

        /// <summary>
        /// Log
        /// </summary>
        public static ILog Log
        {
            get { return _log; }
            set { _log = value; }
        }

        public static VspTicket ConsumeTicket(string ticketUrl)
        {
            if (!_tickets.Keys.Contains(ticketUrl))
            {
                var ticket = GenerateCookieHeader(ticketUrl);
                if (!String.IsNullOrEmpty(ticket.Cookie))
                {
                    // Only tickets with a cookie are cached, so a failed consumption is retried
                    // with a fresh POST on the next call.
                    _tickets.Add(ticketUrl, ticket);
                }
                return ticket;
            }
            else
            {
                return _tickets[ticketUrl];
            }
        }

        /// <summary>
        /// gets Cookie from ticketUrl
        /// </summary>
        /// <param name="apiName">VisualizationServiceAPIName</param>
        public static String GetCookie(String apiName)
        {
            if (LaunchContext != null)
            {
                String ticketUrl = LaunchContext.GetTicketUrl(apiName);
                if (_tickets.ContainsKey(ticketUrl))
                {
                    return _tickets[ticketUrl].Cookie;
                }
            }
            return String.Empty;
        }

        /*
         * Generate cookie headers from tickets 
         * POST request to the vsp service
            POST /rendering/ticket/bce14796-6563-7eaa-a9aa-a0a0a0a0aa13 HTTP/1.1
            Host: hostname:port
            Content-Type: application/json
            Content-Length: 0
         * Response:
                * HTTP/1.1 201 Created
                * Set-Cookie: visualizationService-ticket=id; Path=context-root/; HttpOnly
                * Location: http://hostname:port/context-root/ping
        
                */

        private static VspTicket GenerateCookieHeader(string ticketUrl)
        {
            VspTicket ticket = new VspTicket();

            try
            {
                // An empty POST to the ticket URL; Proxy is null, so the system proxy is bypassed.
                WebRequest request = WebRequest.Create(ticketUrl);
                request.Proxy = null;
                request.Method = "POST";
                request.ContentLength = 0;

                // GetResponse throws WebException on error status codes; the catch logs it and
                // returns the ticket from the parameterless constructor.
                using (WebResponse response = request.GetResponse())
                {
                    // The raw Set-Cookie value becomes the ticket cookie and Location becomes its
                    // ping URL; either is null when its header is absent.
                    string cookie = response.Headers["Set-Cookie"];
                    string pingUrl = response.Headers["Location"];
                    ticket = new VspTicket(cookie, pingUrl);

                    Log.DebugFormat("Successfully consumed ticket from url:{0} PingUrl: {1}", ticketUrl, ticket.PingUrl);
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error consuming ticket from url:{0} Exception: {1}", ticketUrl, e.Message);
            }

            return ticket;
        }
    }

}
