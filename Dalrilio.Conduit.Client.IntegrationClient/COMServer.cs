/*
 * Runs the process as an out-of-process COM server. Run registers the factory for the integration
 * client in suspended mode, resumes it once registration succeeds, shows the tray icon and then
 * blocks in a Windows Forms message loop on the calling thread. The ID of that thread is saved so
 * Quit, which can be called from any thread, can revoke the class object and post WM_QUIT to end
 * the loop. A shared lock and the _running flag make repeated Run calls return at once, and let
 * Quit act only after Run has started. ForceKillClientComponents separately ends configured helper
 * processes in the current session.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using JALRAVIO.Logging;
using System.Diagnostics;
using System.Collections.Generic;

namespace Dalrilio.Conduit.Client
{
    sealed class COMServer
    {
        /// <summary>
        /// Created eagerly during static initialization. The private constructor leaves this as the
        /// only instance.
        /// </summary>
        private static COMServer _instance = new COMServer();

        public static COMServer Instance
        {
            get { return _instance; }
        }

        private bool _running = false;
        /// <summary>
        /// Cookie returned by CoRegisterClassObject and later handed to CoRevokeClassObject. The !=
        /// 0 checks treat zero as nothing registered.
        /// </summary>
        private uint _cookieDalrilioIntegrationProxy;
        /// <summary>
        /// Thread that ran PreRun, which is the same thread that then enters Application.Run. Quit
        /// posts WM_QUIT to this thread.
        /// </summary>
        private uint _mainThreadID;

        # region implementation

        private COMServer() {}

        private void PreRun()
        {
            Guid CLSID_DalrilioIntegrationProxy = new Guid(DalrilioIntegrationClient.classID);
            // SUSPENDED keeps COM from handing out objects until CoResumeClassObjects is called.
            // MULTIPLEUSE lets this one factory serve every activation request.
            int hr = COMNative.CoRegisterClassObject( ref CLSID_DalrilioIntegrationProxy, new DalrilioIntegrationClientFactory(), CLSCTX.LOCAL_SERVER, REGCLS.MULTIPLEUSE | REGCLS.SUSPENDED, out _cookieDalrilioIntegrationProxy );
            if ( hr != 0 )
                throw new System.ApplicationException( "CoRegisterClassObject failed w/err 0x" + hr.ToString( "X" ) );

            // If resuming fails, the registration is revoked before throwing, so no registered but
            // unusable factory is left behind.
            hr = COMNative.CoResumeClassObjects();
            if ( hr != 0 )
            {
                if ( _cookieDalrilioIntegrationProxy != 0 )
                    COMNative.CoRevokeClassObject( _cookieDalrilioIntegrationProxy );
                throw new System.ApplicationException( "CoResumeClassObjects failed w/err 0x" + hr.ToString( "X" ) );
            }
            // Must be captured on the thread that later pumps messages, or the WM_QUIT posted by
            // Quit would reach the wrong thread.
            _mainThreadID = GetCurrentThreadId();
        }

        internal const Int32 WM_QUIT = 0x0012;

        #endregion

        #region public interface

        [DllImport("user32.dll", EntryPoint = "PostThreadMessage")]
        internal static extern bool PostThreadMessage(uint idThread, uint Msg, UIntPtr wParam, IntPtr lParam);

        public void Run()
        {
            lock (_lockSync)
            {
                // A second or later caller returns here without registering again.
                if (_running) { return; }
                _running = true;
            }

            PreRun();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (ProcessIcon pi= new ProcessIcon())
            {
                pi.Display();
                // Exit is bound to a fresh client instance, so choosing it runs the same "quit"
                // verb path a COM caller would use.
                TrayContextMenu.Instance.exitItem.Click += new DalrilioIntegrationClient().TrayItemExit;
                // Runs the message loop with no main form. It returns only after Quit posts
                // WM_QUIT, and the using block then disposes the tray icon.
                Application.Run();
            }
        }

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
        internal static extern uint GetCurrentThreadId();

        private object _lockSync = new object();
        public void Quit()
        {
            lock (_lockSync)
            {
                if (_running)
                {
                    PostRun();
                    // Posting to the saved thread ID ends the message loop even when Quit runs on
                    // a different thread.
                    PostThreadMessage(_mainThreadID, WM_QUIT, UIntPtr.Zero, IntPtr.Zero);
                }
            }
        }

        private void PostRun()
        {
            if (_cookieDalrilioIntegrationProxy != 0)
                COMNative.CoRevokeClassObject(_cookieDalrilioIntegrationProxy);
        }


        /// <summary>
        /// Names come from config separated by semicolons, e.g. "a;b" kills processes named a and
        /// b. A null or empty setting does nothing.
        /// </summary>
        internal void ForceKillClientComponents()
        {
            string processNames = Config.ClientKillOnQuitProcesses;
            if (String.IsNullOrEmpty(processNames))
            {
                return;
            }

            var processesToKill = new List<Process>();

            // Enumerate the processes and make a list of processes we need to kill.  We do the kill in a separate loop
            // so we don't disrupt the iterator by invalidating the Process instances we have.
            // We use session IDs to only kill processes related to our session.
            string[] names = processNames.Split(';');
            // Only processes in this process's session are chosen, so the same names in other
            // sessions are left alone.
            int currentSessionId = Process.GetCurrentProcess().SessionId;
            foreach (var name in names)
            {
                foreach (var proc in Process.GetProcessesByName(name))
                {
                    if (proc.SessionId == currentSessionId)
                    {
                        processesToKill.Add(proc);
                    }
                }
            }

            // Kill the processes we've chosen to kill
            foreach (var proc in processesToKill)
            {
                try
                {
                    proc.Kill();
                    // Waits up to the configured milliseconds for each exit. An already exited
                    // process raises InvalidOperationException, which is ignored. The finally
                    // block still releases that Process handle.
                    proc.WaitForExit(Config.ClientKillWaitForExitMS);
                }
                catch (InvalidOperationException)
                {
                    // It has exited already
                }
                finally
                {
                    proc.Close();
                }
            }
        }

        #endregion
    }
}
