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
    public class VitalServerTraceListener : TraceListener
    {
        private const String TRACE_PATH = "/vital/logging/trace";
        private String _url;
        private String _origin;

        public void Initialize(String protocol, String serverIp, Int32 port)
        {
            _origin = Environment.MachineName + "." + Log.GetApplicationName();
            _url = String.Format(CultureInfo.InvariantCulture, "{0}://{1}:{2}{3}", protocol, serverIp, port, TRACE_PATH);
        }

        public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, String message)
        {
            Send(eventType.ToString(), message);
        }

        public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, String format, params Object[] args)
        {
            Send(eventType.ToString(), args == null || args.Length == 0 ? format : String.Format(CultureInfo.InvariantCulture, format, args));
        }

        public override void TraceData(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, Object data)
        {
            Send(eventType.ToString(), Convert.ToString(data, CultureInfo.InvariantCulture));
        }

        public override void TraceData(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, params Object[] data)
        {
            Send(eventType.ToString(), data == null ? String.Empty : String.Join(Log.TAB.ToString(), data));
        }

        public override void Write(String message)
        {
            Send(TraceEventType.Verbose.ToString(), message);
        }

        public override void WriteLine(String message)
        {
            Send(TraceEventType.Verbose.ToString(), message);
        }

        private void Send(String level, String message)
        {
            if (_url == null)
            {
                return;
            }
            var text = new StringBuilder();
            text.Append(DateTime.Now.ToString(Log.TIME_FORMAT, CultureInfo.InvariantCulture));
            text.Append(Log.TAB);
            text.Append(level);
            text.Append(Log.TAB);
            text.Append(_origin);
            text.Append(Log.TAB);
            text.Append((message ?? String.Empty).Replace("\r", String.Empty).Replace("\n", Log.ESC_LF));
            text.Append(Log.CRLF);
            try
            {
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(_url, "POST", text.ToString());
                }
            }
            catch (WebException)
            {
                // The server is not there or refused the record: logging must not fail the caller.
            }
        }
    }
}
