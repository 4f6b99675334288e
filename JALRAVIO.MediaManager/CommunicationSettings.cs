#region Using Directives
using System;
using JALRAVIO.Common;
using Newtonsoft.Json;
#endregion

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// This class encapsulates the communication settings to WADO.
    /// </summary>
    sealed class CommunicationSettings
    {
        #region Static Members
        /// <summary>
        /// Get the single instance of the communication settings.
        /// </summary>
        public static CommunicationSettings Instance { get { return instance; } }

        /// <summary>
        /// Created once, eagerly, when the type initializes; the private constructor keeps this the
        /// only instance.
        /// </summary>
        private static CommunicationSettings instance = new CommunicationSettings();
        #endregion

        #region Public Members
        /// <summary>
        /// Get or set the IP address of the computer running WADO.
        /// </summary>
        public string ServerIp { get; set; }

        /// <summary>
        /// Get the protocol to access WADO.
        /// </summary>
        public string Protocol { get { return Utils.GetConnectionProtocol(); } }

        /// <summary>
        /// Get or set the HTTPS port of the WADO service.
        /// </summary>
        public int HttpsPort { get; set; }

        /// <summary>
        /// Get or set the HTTP port of the WADO service.
        /// </summary>
        public int HttpPort { get; set; }

        /// <summary>
        /// Get the used port of the WADO service.
        /// </summary>
        public int Port
        {
            get
            {
                // The comparison is exact and case-sensitive, so any other protocol value,
                // including "HTTPS" or null, selects HttpPort. Protocol is read again on each
                // call, so Port follows the current protocol.
                return Protocol == "https" ? HttpsPort : HttpPort;
            }
        }
        #endregion

        #region Construcitons
        /// <summary>
        /// Initialize a new instance of the CommunicationSettings class.
        /// </summary>
        private CommunicationSettings()
        {
            // These defaults apply until the ports are set.
            HttpPort = 80;
            HttpsPort = 443;
        }
        #endregion

        #region Public Methods
        public static int ParseHttpsPort(string port)
        {
            // Null, empty or "0" all fall back to the default 443.
            if (string.IsNullOrEmpty(port))
            {
                return 443;
            }
            if (port == "0")
            {
                return 443;
            }
            // Non-numeric text throws FormatException and values outside the int range throw
            // OverflowException.
            return Convert.ToInt32(port);
        }
        /// <summary>
        /// Format a URL using the settings.
        /// </summary>
        /// <param name="url">The original URL.</param>
        /// <returns>The formated URL.</returns>
        public Uri FormatUrl(string url)
        {
            // Throws UriFormatException if the result is not a valid URI, for example when
            // ServerIp is null and the host part ends up empty.
            return new Uri(FormatUrl(Protocol, ServerIp, Port, url));
        }

        /// <summary>
        /// Format a URL using the specified settings.
        /// </summary>
        /// <param name="protocol">The specified protocol.</param>
        /// <param name="serverIp">The specified IP address.</param>
        /// <param name="port">The specified port.</param>
        /// <param name="url">The original URL.</param>
        /// <returns>The formated URL.</returns>
        private string FormatUrl(string protocol, string serverIp, int port, string url)
        {
            string formatedUrl = string.Format("{0}://{1}:{2}", protocol, serverIp, port);
            if (!string.IsNullOrEmpty(url))
            {
                formatedUrl += url;
            }
            return formatedUrl;
        }
        #endregion
    }
}
