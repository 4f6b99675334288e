using System.IO;
using Newtonsoft.Json;
using JALRAVIO.Logging;

namespace JALRAVIO.VSP.Common
{
    /// <summary>
    /// This class deserializes the LaunchContext json and provide common methods to access application/user configuration
    /// </summary>
    public class LaunchContextHelper : LaunchContext
    {
        private static ILog _log = Globals.Logger;

        /// <summary>
        /// Constructs the launch context helper from json string and returns the usable launch context
        /// </summary>
        /// <param name="jsonLaunchContext">launch context in json format</param>
        public static LaunchContextHelper Construct(string jsonLaunchContext)
        {
            // Invalid JSON makes JsonConvert throw, and the JSON literal null yields null.
            return JsonConvert.DeserializeObject<LaunchContextHelper>(jsonLaunchContext);
        }

        /// <summary>
        /// Converts the deserialized launch context object to launch context json string
        /// </summary>
        public override string ToString()
        {
            // The output is JSON that Construct reads back.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Retrieves the API Baseurl from the launch context for the given api name
        /// </summary>
        /// <param name="apiName">api name of desired api</param>
        /// <returns>the API Baseurl from the launch context for the given api name</returns>
        public string GetAPIBaseUrl(string apiName)
        {
            if (string.IsNullOrEmpty(apiName))
            {
                return string.Empty;
            }

            // Names compare case-sensitively and the first match wins. An unknown name is only
            // logged at info level and gives string.Empty.
            API api = APIs.Find(r => r.Name == apiName);
            if (api == null)
            {
                _log.Info("Could not find api: " + apiName);
                return string.Empty;
            }

            return api.BaseURL;
        }

        /// <summary>
        /// Retrieves the value for the given setting name from the launch context
        /// </summary>
        /// <param name="settingName">setting we want setting value for</param>
        /// <returns>the value for the given setting name from the launch context</returns>
        public string GetSetting(string settingName)
        {
            var settingValue = string.Empty;

            if (this.Application == null || this.Application.Settings == null)
            {
                _log.Error("Launch Context does not have any settings");
                return settingValue;
            }
            // TryGetValue leaves null on a miss, hence the explicit string.Empty.
            bool isExist = this.Application.Settings.TryGetValue(settingName, out settingValue);
            
            return isExist ? settingValue : string.Empty;
        }

        /// <summary>
        /// Get Launch Data from Launch Context
        /// </summary>
        /// <returns>Returns Launch Data</returns>
        public LaunchData GetLaunchData()
        {
            // Returns null after logging, so callers must check.
            if (this.Application == null || this.Application.LaunchData == null)
            {
                _log.Error("Launch Context does not have launch Data");
                return null;
            }
            return this.Application.LaunchData;
        }

        /// <summary>
        /// Retrieves the ticket url for the given api name
        /// </summary>
        /// <param name="apiName">the api name</param>
        /// <returns>the ticket url for the given api name</returns>
        public string GetTicketUrl(string apiName)
        {
            if (string.IsNullOrEmpty(apiName)) { return string.Empty;}

            API api = APIs.Find(r => r.Name == apiName);
            if (api == null)
            {
                _log.Info("Could not find api: " + apiName);
                return string.Empty;
            }

            // The ticket is matched on the API's TicketId. An API without a matching ticket gives
            // string.Empty.
            Ticket ticket = this.User.Tickets.Find(r => r.Id == api.TicketId);
            return ticket == null ? string.Empty : ticket.URL;
        }

        /// <summary>
        /// Gets the application id from the launch context
        /// </summary>
        /// <returns>the application id from the launch context</returns>
        public string ApplicationID()
        {

            // Without a ProvisionId, the last segment of ScratchLocation is used: "scratch\app42"
            // gives "app42", while a trailing separator gives "".
            if (Application.ProvisionId == null)
            {
                return Path.GetFileName(Application.ScratchLocation);
            }

            return Application.ProvisionId;
        }
    }
}
