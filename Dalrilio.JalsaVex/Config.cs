/*
 * Exposes static deployment settings, read on each access through one shared configuration manager
 * bound to a fixed deployment name; most of them fall back to defaults.
 */
using VI.Common;

namespace Dalrilio.JalsaVex
{
    public class Config
    {
        private static DeploymentConfigurationManager _configManager = new DeploymentConfigurationManager("Dalrilio.GARVIVEXRadiologyIntegration");
        public static int InitTimeoutLimitMS
        {
            get
            {
                return _configManager.GetPropertyOrDefault<int>("InitTimeoutLimitMS", 20000);
            }
        }
        public static string DalrilioManagementHost
        {
            get { 
                // No default is supplied here, unlike the other three settings.
                return _configManager.GetProperty<string>("DalrilioManagementHost");
            }
        }

        public static string IntegrationProfile
        {
            get
            {
                return _configManager.GetPropertyOrDefault<string>("IntegrationProfile", "default");
            }
        }
        
        public static string ClinicalApplicationId
        {
            get
            {
                // A null default lets callers detect an unset value.
                return _configManager.GetPropertyOrDefault<string>("ClinicalApplicationId", null);
            }
        }
    }


}
