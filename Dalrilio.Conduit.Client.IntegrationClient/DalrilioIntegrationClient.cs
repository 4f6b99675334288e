/*
 * Provides the COM-visible client object that callers get from the factory. Every instance takes a
 * new GUID and registers a notification callback with one InternalIntegrationClient that all
 * instances share. Execute maps string verbs onto calls to that shared client, tagged with the
 * instance GUID. Notifications come back through the callback, are packed into a JSON string and
 * passed by reflection to the listener object and method name the caller attached. Dispose removes
 * the callback and clears the listener. The file also holds the registration hooks and the
 * IObjectSafety answers.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using JALRAVIO.Logging;
using System.Threading;
using System.Timers;

namespace Dalrilio.Conduit.Client {
    /** 
     *  This is the ActiveX control that represents the Dalrilio MPI. It exposes the methods documented currently in the MPI.
     */
    [Guid(classID), ComVisible(true)]
    public class DalrilioIntegrationClient : Dalrilio.Conduit.Client.Interface.Interop.IDalrilioIntegrationClient, IObjectSafety, IDisposable
    {
        /// <summary>
        /// Used for the [Guid] attribute, for the factory's interface ID check and for the
        /// CoRegisterClassObject call, so all three stay in step.
        /// </summary>
        internal const string classID = "F79D8B35-71D7-48FE-8B03-113677FD1C21";

        /// <summary>
        /// Shared by all instances and created once in the static constructor. Each instance tells
        /// its calls apart by _clientGuid.
        /// </summary>
        private static InternalIntegrationClient _internalIntegrationClient;
        private static ILog _log;
        private Guid _clientGuid;

        private object _listenerObject;     // Object to inform about incomming messages from our InternalIntegrationClient.
        private string _listenerMethodName; // Objects method name to call

        /// <summary>
        /// Runs during COM registration of the type. Errors are printed and rethrown so
        /// registration fails rather than finishing partly.
        /// </summary>
        [ComRegisterFunction]
        public static void Register(Type t)
        {
            try
            {
                COMHelper.RegasmRegisterLocalServer(t);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        [ComUnregisterFunction]
        public static void Unregister(Type t)
        {
            try
            {
                COMHelper.RegasmUnregisterLocalServer(t);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// The log is created before the internal client so it already exists for anything logged
        /// afterwards.
        /// </summary>
        static DalrilioIntegrationClient()
        {
            _log = new Log(typeof(DalrilioIntegrationClient));
            _log.Info("Log created.");
            _internalIntegrationClient = new InternalIntegrationClient();
        }

        public DalrilioIntegrationClient()
        {
            _clientGuid = Guid.NewGuid();
            _log.InfoFormat("Creating new DalrilioIntegrationClient with clientId: {0}", _clientGuid);
            // The callback stays registered under this GUID until Dispose(true) removes it.
            _internalIntegrationClient.AddEventHandler(_clientGuid, InternalIntegrationClient_Notification);
        }

        /// <summary>
        /// Hides the tray menu, then takes the same "quit" path as a caller's Execute.
        /// </summary>
        internal void TrayItemExit(object sender, EventArgs e)
        {
            TrayContextMenu.Instance.Hide();
            Execute("quit", "");
        }

        /// <summary>
        /// Verbs must match exactly, including case. An unknown verb is logged and raised as a
        /// COMException carrying a failure HRESULT. The JSON itself is written only at debug level.
        /// </summary>
        public void Execute(string verb, string verbContextJson)
        {
            _log.DebugFormat("Execute {0} with JSON: {1}", verb, verbContextJson);
            _log.InfoFormat("Execute {0} with JSON data. (JSON omitted due to potential PHI)", verb);

            switch (verb)
            {
                case "launchdirect":
                    _internalIntegrationClient.LaunchDirect(_clientGuid, verbContextJson);
                    break;
                case "launch":
                    _internalIntegrationClient.Launch(_clientGuid, verbContextJson);
                    break;
                case "show":
                    _internalIntegrationClient.Show(_clientGuid);
                    break;
                case "hide":
                    _internalIntegrationClient.Hide(_clientGuid);
                    break;
                case "initialize":
                    _internalIntegrationClient.Initialize(_clientGuid, verbContextJson);
                    break;
                case "quit":
                    // When enabled, a one-shot timer (AutoReset false) fires once,
                    // ClientKillWaitAfterQuitMS after this point, on a pool thread and force-kills
                    // the configured processes. It is started before Quit is forwarded.
                    if (Config.DoClientKillOnQuitVerb)
                    {
                        System.Timers.Timer timer = new System.Timers.Timer(Config.ClientKillWaitAfterQuitMS);
                        timer.AutoReset = false;
                        timer.Elapsed += (source, e) =>
                        {
                            COMServer.Instance.ForceKillClientComponents();
                        };
                        timer.Enabled = true;
                    }
                    _internalIntegrationClient.Quit(_clientGuid);
                    break;
                case "close":
                    _internalIntegrationClient.Close(_clientGuid);
                    break;
                default:
                    throw LogAndCreateCOMException(String.Format("Cannot invoke unknown verb: {0}", verb), unchecked((int)0x80070057));
            }
        }

        public void RecordConduitRequest(string conduitRequest)
        {
            _internalIntegrationClient.RecordConduitRequest(_clientGuid, conduitRequest);
        }

        public void DisplayAndLogError(string errorDetail)
        {
            _internalIntegrationClient.DisplayAndLogError(_clientGuid, errorDetail);
        }

        /// <summary>
        /// Only one listener is kept per instance; a second call replaces the first. The returned
        /// string is this instance's GUID.
        /// </summary>
        public string AttachEventListener(object listenerObject, string listenerMethodName)
        {
            _listenerObject = listenerObject;
            _listenerMethodName = listenerMethodName;
            return _clientGuid.ToString();
        }

        public void DetachEventListener()
        {
            _log.InfoFormat("Detaching EventHandler with GUID: {0}", _clientGuid);
            _listenerObject = null;
            _listenerMethodName = null;
        }

        // MPI V1, section 3.2
        private void InternalIntegrationClient_Notification(string clientGuid, string verb, string eventId, string response)
        {
            // With no listener attached, the notification is dropped. Otherwise the four values
            // become one JSON object with the keys clientId, verb, eventId and response.
            if (_listenerObject != null && _listenerMethodName != null)
            {
                Type type = _listenerObject.GetType();
                if (type != null)
                {
                    string notification = new Newtonsoft.Json.Linq.JObject {
                        { "clientId", clientGuid }, { "verb", verb }, { "eventId", eventId }, { "response", response } }.ToString();

                    object[] notifications = new object[] { notification };

                    try
                    {
                        // Late-bound call by method name with the JSON string as its only
                        // argument. Any failure, such as a missing method, is logged and not
                        // passed back to the internal client.
                        type.InvokeMember(_listenerMethodName, BindingFlags.InvokeMethod, null, _listenerObject, notifications);
                    }
                    catch (Exception e)
                    {
                        _log.Error(e);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so callers write throw at the call site.
        /// </summary>
        private COMException LogAndCreateCOMException(String errorMessage, Int32 hresult)
        {
            if (_log != null) { _log.Error(errorMessage); }
            return new COMException(errorMessage, hresult);
        }

        /// <summary>
        /// Always reports 3 as the supported options and 0 as enabled, and returns 0.
        /// </summary>
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            _log.Info("ActiveX: querying interface for initialization and scripting safety");
            pdwSupportedOptions = 3;
            pdwEnabledOptions = 0;
            return 0;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            _log.Info("ActiveX: asked to mark interface for initialization and scripting safety (not claimed)");
            // Succeeds only when the request enables none of the masked options. For example, mask
            // 3 with enabled 0 gives 0 and returns 0; mask 3 with enabled 1 gives 1 and returns
            // the failure HRESULT.
            return (dwOptionSetMask & dwEnabledOptions) == 0 ? 0 : unchecked((int)0x80004005);
        }

        #region  IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// With disposing false the shared client's callback is not removed. The listener is
        /// cleared in both cases, and the flag makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _internalIntegrationClient.RemoveEventHandler(_clientGuid);
                }

                DetachEventListener();
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion
    }
}
