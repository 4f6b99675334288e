/*
 * Carries out the verbs a COM client sends against one shared Cerebellum session docked into a
 * single TopForm. Each verb goes through Run, which executes the work on the TopForm's thread,
 * reports "completed" or "failed" to the handler registered for the calling client id, and
 * rethrows any failure. Initialize must come before a launch: it builds the session, connects
 * through AppShell and pumps messages until the connect event arrives. Close ends the session but
 * keeps the process; Quit also stops the COM server.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Dalrilio.Conduit.Framework;
using Interop.AppShellIntegration;
using JALRAVIO;
using JALRAVIO.Logging;
using Newtonsoft.Json.Linq;

namespace Dalrilio.Conduit.Client
{
    /// <summary>
    /// The verbs of every client, carried out on one Dalrilio session: Cerebellum on the AppShell host, docked into TopForm.
    /// COM calls may arrive on any thread; the work runs on the thread that created this object, which runs the message loop.
    /// </summary>
    public class InternalIntegrationClient
    {
        /// <summary>
        /// Passed to Cerebellum as its init timeout: after 20 s with no AppShell answer the connect
        /// event reports false, which ends Initialize's wait.
        /// </summary>
        private const int InitTimeoutLimitMS = 20000;

        private readonly ILog _log = new Log(typeof(InternalIntegrationClient));
        /// <summary>
        /// Holds one handler per client id, so a second AddEventHandler for the same id replaces
        /// the first. It has its own lock because different clients can reach it on different
        /// threads.
        /// </summary>
        private readonly Dictionary<Guid, Action<string, string, string, string>> _eventHandlers = new Dictionary<Guid, Action<string, string, string, string>>();
        private readonly TopForm _topForm;
        private Cerebellum _cerebellum;
        private string _managementHost;
        private string _profile;

        public InternalIntegrationClient()
        {
            _topForm = new TopForm();
            // Reading Handle creates the window handle on this thread, so later Invoke and
            // BeginInvoke calls have a target thread before the form is ever shown.
            IntPtr handle = _topForm.Handle;
        }

        public void AddEventHandler(Guid clientId, Action<string, string, string, string> handler)
        {
            lock (_eventHandlers)
            {
                _eventHandlers[clientId] = handler;
            }
        }

        public void RemoveEventHandler(Guid clientId)
        {
            lock (_eventHandlers)
            {
                _eventHandlers.Remove(clientId);
            }
        }

        public void Initialize(Guid clientId, string json)
        {
            // The json is parsed on the caller's thread, so malformed input throws before Run, and
            // no event is sent.
            var env = JObject.Parse(json)["env"];
            var managementHost = (string)env?["managementHost"];
            Run(clientId, "initialize", () =>
            {
                _profile = (string)env?["profile"];
                // Initializing again against the same management host keeps the live session and
                // only updates the profile; two initializes with host A connect once.
                if (_cerebellum != null && _managementHost == managementHost)
                {
                    return;
                }
                _cerebellum?.Dispose();
                _managementHost = managementHost;
                try
                {
                    _cerebellum = new Cerebellum(managementHost, true, GlobalHeaderBarItem.Radiology, InitTimeoutLimitMS, true);
                    _cerebellum.SetDockingWindows(new Control[] { _topForm });
                    bool? connected = null;
                    // The handler may run on the timer's thread-pool thread or in the AppShell
                    // callback; the loop below only reads the captured flag.
                    _cerebellum.ServerReadyAndConfigReceived += (sender, e) => connected = e._connectedToVSP;
                    _cerebellum.ConnectToServerViaAppShell();
                    // A close or quit that arrives meanwhile ends the session and so the wait
                    while (connected == null && _cerebellum != null)
                    {
                        // DoEvents keeps this thread's message loop running, so AppShell callbacks
                        // and verbs invoked from other threads can run during the wait.
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    // A null here means the loop ended because the session was cleared, and that
                    // also counts as a failure.
                    if (connected != true)
                    {
                        throw new InvalidOperationException(string.Format("Could not connect to {0} via AppShell", managementHost));
                    }
                }
                catch (Exception)
                {
                    // Clears the half-built session, so a later initialize connects anew instead
                    // of matching the cached host and returning early.
                    _cerebellum?.Dispose();
                    _cerebellum = null;
                    throw;
                }
            });
        }

        public void Launch(Guid clientId, string json)
        {
            Run(clientId, "launch", () => Activate(Utility.PrepareClinicalContextForLaunch(JObject.Parse(json)["context"])));
        }

        public void LaunchDirect(Guid clientId, string json)
        {
            Run(clientId, "launchdirect", () => Activate(Utility.PrepareClinicalContextForDirectLaunch(JObject.Parse(json)["context"])));
        }

        public void Show(Guid clientId)
        {
            Run(clientId, "show", ShowTopForm);
        }

        public void Hide(Guid clientId)
        {
            Run(clientId, "hide", _topForm.Hide);
        }

        public void Close(Guid clientId)
        {
            Run(clientId, "close", () =>
            {
                _topForm.Hide();
                _cerebellum?.Dispose();
                _cerebellum = null;
            });
        }

        public void Quit(Guid clientId)
        {
            Run(clientId, "quit", () =>
            {
                // The session is disposed before the COM server is asked to quit, so AppShell is
                // released first.
                _cerebellum?.Dispose();
                _cerebellum = null;
                COMServer.Instance.Quit();
            });
        }

        public void RecordConduitRequest(Guid clientId, string json)
        {
            var request = JObject.Parse(json);
            // Only logs: no verb runs and no event goes to the client; the full json appears only
            // at debug level.
            _log.InfoFormat("Conduit request {0} from client {1}: verb={2}", request["requestKey"], clientId, request["launchVerb"]);
            _log.DebugFormat("Conduit request {0}: {1}", request["requestKey"], json);
        }

        public void DisplayAndLogError(Guid clientId, string json)
        {
            var error = JObject.Parse(json);
            _log.ErrorFormat("Error for request {0} from client {1}: {2} {3}", error["requestKey"], clientId, error["userMessage"], error["logMessage"]);
            // BeginInvoke returns at once, so the calling COM thread is not held while the form is
            // built on the TopForm's thread.
            _topForm.BeginInvoke((Action)(() =>
            {
                // Not modal: the verbs that follow, quit among them, keep running on the message loop
                var errorForm = new Form { Text = "Error".Tr(), Width = 480, Height = 160, TopMost = true };
                errorForm.Controls.Add(new Label { Text = (string)error["userMessage"], Dock = DockStyle.Fill });
                errorForm.Show();
            }));
        }

        private void Activate(ClinicalContext clinicalContext)
        {
            // Launch verbs need a session from Initialize; after close, quit or a failed
            // initialize this throws, and Run reports "failed".
            if (_cerebellum == null)
            {
                throw new InvalidOperationException("Launch before initialize");
            }
            _cerebellum.ActivateClinicalContext(_profile, clinicalContext);
            _log.DebugFormat("Activated clinical context: {0}", Newtonsoft.Json.JsonConvert.SerializeObject(clinicalContext));
            ShowTopForm();
        }

        private void ShowTopForm()
        {
            _topForm.Show();
            _topForm.Activate();
        }

        private void Run(Guid clientId, string verb, Action work)
        {
            try
            {
                // Invoke blocks the caller until the work has run on the TopForm's thread and
                // rethrows its exception here; on that thread itself the work runs directly.
                _topForm.Invoke(work);
                // The event is raised on the caller's thread after the work has finished, not on
                // the TopForm's thread.
                Notify(clientId, verb, "completed", string.Empty);
            }
            catch (Exception e)
            {
                _log.Error(string.Format("Verb {0} failed for client {1}", verb, clientId), e);
                Notify(clientId, verb, "failed", e.Message);
                // Rethrows so the COM caller also sees the failure, after the client's handler has
                // been told.
                throw;
            }
        }

        private void Notify(Guid clientId, string verb, string eventId, string response)
        {
            Action<string, string, string, string> handler;
            lock (_eventHandlers)
            {
                // The handler is fetched under the lock but invoked outside it, so it may add or
                // remove handlers; an unknown client id sends nothing.
                _eventHandlers.TryGetValue(clientId, out handler);
            }
            handler?.Invoke(clientId.ToString(), verb, eventId, response);
        }
    }
}
