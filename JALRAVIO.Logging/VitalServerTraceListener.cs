using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Text;

namespace JALRAVIO.Logging
{
    /// <summary>
    /// Sends trace records to the VIMS server (POST {protocol}://{serverIp}:{port}/vital/logging/trace, one text line per record:
    /// time, level, machine.application, message, separated by tabs). Records written before Initialize are dropped;
    /// a record the server does not take is lost, the caller never sees the failure.
    /// </summary>
    public class VitalServerTraceListener : VitalTraceListener
    {
        private const String TRACE_PATH = "/vital/logging/trace";
        private String _url;
        private String _origin;

        public VitalServerTraceListener()
            : base(null)
        {
        }

        /// <summary>
        /// Until this runs _url is null and WriteRecord drops every record. A later call replaces
        /// the target; the origin is fixed when this runs.
        /// </summary>
        public void Initialize(String protocol, String serverIp, Int32 port)
        {
            _origin = Environment.MachineName + "." + Log.GetApplicationName();
            _url = String.Format(CultureInfo.InvariantCulture, "{0}://{1}:{2}{3}", protocol, serverIp, port, TRACE_PATH);
        }

        protected override void WriteRecord(String level, String message)
        {
            if (_url == null)
            {
                return;
            }
            try
            {
                // A new WebClient and one blocking POST per record, made on the thread that
                // traced.
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(_url, "POST", FormatRecord(level, _origin + Log.TAB + message));
                }
            }
            catch (WebException)
            {
                // The server is not there or refused the record: logging must not fail the caller.
            }
        }
    }
}
