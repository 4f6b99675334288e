/*
 * Carries one flag, set in the constructor: whether the AppShell connect succeeded.
 */
using System;

namespace Dalrilio.Conduit.Framework
{
    public class ServerReadyEventArgs : EventArgs
    {
        public bool _connectedToVSP;

        public ServerReadyEventArgs(bool connectedToVSP)
        {
            _connectedToVSP = connectedToVSP;
        }
    }
}
