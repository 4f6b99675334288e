/*
 * Wraps one AppShell host for a session. The constructor creates the AppShellWrapper, and
 * SetDockingWindows hands it window handles. ConnectToServerViaAppShell logs on to the management
 * host and reports through ServerReadyAndConfigReceived, raised once by whichever comes first: the
 * logon callback or a one-shot timeout timer. Server functions are called synchronously through
 * CallServer, and Dispose releases the timer and the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Interop.AppShellIntegration;
using JALRAVIO.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dalrilio.Conduit.Framework
{
    /// <summary>
    /// A client's Dalrilio session: the AppShell host (through AppShellWrapper), the logon to the management host through it,
    /// and the Cerebellum server functions that take clinical contexts and answer what they hold.
    /// </summary>
    public class Cerebellum : IDisposable
    {
        private static readonly ILog _log = new Log(typeof(Cerebellum));

        // Timeout for the answers of server functions
        private const int ServerCallTimeoutMS = 30 * 1000;

        private readonly string _managementHost;
        private readonly int _initTimeoutMs;
        private readonly bool _applyVisibilityMask;
        private AppShellWrapper _appShellWrapper;
        private System.Threading.Timer _connectTimer;

        public event EventHandler<ServerReadyEventArgs> ServerReadyAndConfigReceived;

        public Cerebellum(string managementHost, bool tabBarVisible, GlobalHeaderBarItem headerBarItems, int initTimeoutMs, bool applyVisibilityMask)
        {
            _managementHost = managementHost;
            _initTimeoutMs = initTimeoutMs;
            _applyVisibilityMask = applyVisibilityMask;
            _appShellWrapper = new AppShellWrapper(tabBarVisible, headerBarItems);
        }

        public void SetDockingWindows(Control[] windows)
        {
            // Handles are narrowed to 32-bit ints for AppShell, and only the first window's size
            // is passed on.
            var handles = windows.Select(w => w.Handle.ToInt32()).ToList();
            _appShellWrapper.SetDockingWindows(handles, (uint)windows[0].Width, (uint)windows[0].Height);
        }

        /// <summary>
        /// Logs on to the management host through AppShell. ServerReadyAndConfigReceived tells the outcome, false when AppShell
        /// has not answered within the init timeout.
        /// </summary>
        public void ConnectToServerViaAppShell()
        {
            // Shared by the timer and the logon callback: Interlocked.Exchange lets only the first
            // one through, so a logon answer that arrives after the timeout is ignored.
            int raised = 0;
            Action<bool> complete = connected =>
            {
                if (Interlocked.Exchange(ref raised, 1) == 0)
                {
                    _log.InfoFormat("Connection to '{0}' via AppShell: {1}", _managementHost, connected);
                    if (connected && _applyVisibilityMask)
                    {
                        // The mask is applied only on a successful connect, and only when the
                        // constructor asked for it.
                        _appShellWrapper.ApplyVisibiltyMask();
                    }
                    ServerReadyAndConfigReceived?.Invoke(this, new ServerReadyEventArgs(connected));
                }
            };
            // Disposes a timer left from an earlier connect attempt, so its stale timeout cannot
            // raise a false result for this attempt.
            _connectTimer?.Dispose();
            // One-shot: it is due after the init timeout with an Infinite period, and it fires on
            // a thread-pool thread.
            _connectTimer = new System.Threading.Timer(state => complete(false), null, _initTimeoutMs, Timeout.Infinite);
            _appShellWrapper.LogonWithVspTicketAsync(_managementHost, complete);
        }

        public void ActivateClinicalContext(string profile, ClinicalContext clinicalContext)
        {
            // Empty children are stripped before the context is sent as compact JSON.
            var json = JsonHelper.RemoveEmptyChildren(JObject.FromObject(clinicalContext)).ToString(Formatting.None);
            CallServer("ActivateClinicalContext", profile, json);
        }

        public IEnumerable<ProvisionedApplication> GetApplicationsInCurrentClinicalContext()
        {
            // This function takes no parameters; its answer is a JSON array deserialized into the
            // application list.
            return JsonConvert.DeserializeObject<List<ProvisionedApplication>>(CallServer("GetApplicationsInCurrentClinicalContext", null, null));
        }

        private string CallServer(string command, string param1, string param2)
        {
            string result = null;
            var asyncToken = _appShellWrapper.InvokeCerebellumOnServerAsync(command, param1, param2);
            // Both a timeout of 30 s and the literal answer FAIL become an exception; the calling
            // thread blocks for up to that long.
            if (!_appShellWrapper.WaitForCerebellumOnServerResult(asyncToken, ServerCallTimeoutMS, ref result) || result == "FAIL")
            {
                throw new InvalidOperationException(string.Format("Server function '{0}' failed or did not answer", command));
            }
            return result;
        }

        public void Dispose()
        {
            // The timer is disposed first so a pending timeout is cancelled before the wrapper
            // goes away.
            _connectTimer?.Dispose();
            _appShellWrapper?.Dispose();
            _appShellWrapper = null;
        }
    }
}
