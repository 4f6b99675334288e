/*
 * Reads the client's kill-on-quit settings from the deployment configuration named
 * Dalrilio.Conduit.Client. Each property falls back to a default when unset: no process list, a
 * 5000 ms exit wait, no kill on the quit verb, and a 1000 ms wait after quit.
 */
using VI.Common;

namespace Dalrilio.Conduit.Client
{
    public class Config
    {
        private static DeploymentConfigurationManager _configManager = new DeploymentConfigurationManager("Dalrilio.Conduit.Client");

        public static string ClientKillOnQuitProcesses
        {
            get { return _configManager.GetPropertyOrDefault<string>("ClientKillOnQuitProcesses", ""); }
        }

        public static int ClientKillWaitForExitMS
        {
            get { return _configManager.GetPropertyOrDefault<int>("ClientKillWaitForExitMS", 5000); }
        }

        public static bool DoClientKillOnQuitVerb
        {
            get { return _configManager.GetPropertyOrDefault<bool>("DoClientKillOnQuitVerb", false); }
        }

        public static int ClientKillWaitAfterQuitMS
        {
            get { return _configManager.GetPropertyOrDefault<int>("ClientKillWaitAfterQuitMS", 1000); }
        }
    }
}
