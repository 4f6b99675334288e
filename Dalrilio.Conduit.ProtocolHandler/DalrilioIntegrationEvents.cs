using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using JALRAVIO.Logging;

namespace Dalrilio.Conduit.ProtocolHandler
{
    /// <summary>
    /// This class detects if the event is of interest using the client id and verb, or throws it away.
    ///
    /// It also implements the class the C++ expects to see, having the correct prog id and signature in the dispatch interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("88FEFF46-BD7C-4980-B0AD-159E532EC000")]
    public class DalrilioIntegrationEvents
    {
        private string _verbOfInterest;
        private Action<string, string, string> _action;
        private ILog _log;

        public string ClientId { get; set; }

        /// <summary>
        /// COM creates this class through a public parameterless constructor.
        /// </summary>
        public DalrilioIntegrationEvents()
        {
            _log = new Log(typeof(DalrilioIntegrationEvents));
        }

        /// <summary>
        /// Only one binding is kept, so a later call replaces the earlier verb and action.
        /// </summary>
        public void BindEvent(string verbOfInterest, Action<string, string, string> action)
        {
            _verbOfInterest = verbOfInterest;
            _action = action;
        }

        /// <summary>
        /// This function is called when the events are raised.  This is part of the COM interface and dynamically
        /// detected by C++, so dont go changing its name.
        /// </summary>
        /// <param name="eventDetailsJson">JSON of the event</param>
        public void EventResponse(string eventDetailsJson)
        {
            var jObject = JObject.Parse(eventDetailsJson);

            // All four keys must be present, because a missing key yields null from the indexer
            // and ToString then throws before any filtering runs.
            var clientId  = jObject["clientId"].ToString();
            var verb      = jObject["verb"].ToString();
            var eventId   = jObject["eventId"].ToString();
            var response  = jObject["response"].ToString();

            // Ordinal comparison; if ClientId is never set, every event is logged as belonging to
            // another client.
            if (clientId == ClientId)
            {
                // Until BindEvent is called the verb of interest is null, which never equals a
                // parsed verb, so the unset action is never invoked.
                if (verb == _verbOfInterest)
                {
                    _action(verb, eventId, response);
                }
                else
                {
                    _log.WarnFormat("Received event for verb={0} with response={1} that noone is subscribed to.", verb, response);
                }
            }
            else
            {
                _log.InfoFormat("Received event related to another client, ignoring event.  Our ClientId={0}   Destination ClientId={1}", ClientId, clientId);
            }
        }
    }
}
