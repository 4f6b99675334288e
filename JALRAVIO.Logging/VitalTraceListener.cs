/*
 * Writes every trace call as one UTF-8 text line of local time, event level and message, separated
 * by tabs, to a log file named after the machine and the application in the given directory. Each
 * overload turns its input into a level name and a string and passes both to WriteRecord.
 * WriteRecord opens the file on first use and appends under a lock it shares with Flush and
 * Dispose, flushing after every record.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace JALRAVIO.Logging
{
    public class VitalTraceListener : TraceListener
    {
        private readonly object _streamLock = new object();
        private readonly String _directory;
        private RollingFileStream _stream;

        public VitalTraceListener(String directory)
        {
            // A null directory is taken as empty, and environment variables are expanded and
            // trailing slashes trimmed before Path.Combine uses it.
            _directory = Environment.ExpandEnvironmentVariables(directory ?? String.Empty).TrimEnd('\\', '/');
        }

        public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, String message)
        {
            WriteRecord(eventType.ToString(), message);
        }

        public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, String format, params Object[] args)
        {
            // Without arguments the format is written as it is, so a message containing braces is
            // not parsed as a format string.
            WriteRecord(eventType.ToString(), args == null || args.Length == 0 ? format : String.Format(CultureInfo.InvariantCulture, format, args));
        }

        public override void TraceData(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, Object data)
        {
            WriteRecord(eventType.ToString(), Convert.ToString(data, CultureInfo.InvariantCulture));
        }

        public override void TraceData(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, params Object[] data)
        {
            WriteRecord(eventType.ToString(), data == null ? String.Empty : String.Join(Log.TAB.ToString(), data));
        }

        public override void Write(String message)
        {
            // Write and WriteLine both produce a whole record, so a message split over several
            // Write calls lands on several lines.
            WriteRecord(TraceEventType.Verbose.ToString(), message);
        }

        public override void WriteLine(String message)
        {
            WriteRecord(TraceEventType.Verbose.ToString(), message);
        }

        public override void Flush()
        {
            lock (_streamLock)
            {
                _stream?.Flush();
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            lock (_streamLock)
            {
                if (disposing && _stream != null)
                {
                    _stream.Dispose();
                    _stream = null;
                }
            }
            base.Dispose(disposing);
        }

        protected static String FormatRecord(String level, String message)
        {
            var text = new StringBuilder();
            text.Append(DateTime.Now.ToString(Log.TIME_FORMAT, CultureInfo.InvariantCulture));
            text.Append(Log.TAB);
            text.Append(level);
            text.Append(Log.TAB);
            // Line breaks are folded so each record stays on one line: "a\r\nb" loses the CR, and
            // the LF becomes Log.ESC_LF between a and b.
            text.Append((message ?? String.Empty).Replace("\r", String.Empty).Replace("\n", Log.ESC_LF));
            text.Append(Log.CRLF);
            return text.ToString();
        }

        protected virtual void WriteRecord(String level, String message)
        {
            // Encoding happens before taking the lock, so other threads wait only for the file
            // write.
            var data = Encoding.UTF8.GetBytes(FormatRecord(level, message));
            lock (_streamLock)
            {
                // If opening throws, _stream stays null and the next record tries again.
                if (_stream == null)
                {
                    Directory.CreateDirectory(_directory);
                    var fileName = String.Format("{0}.{1}.log", Environment.MachineName, Log.GetApplicationName());
                    _stream = new RollingFileStream(Path.Combine(_directory, fileName), FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, "", false);
                    // OpenOrCreate starts at offset 0, so this seek makes new records append to an
                    // existing file instead of overwriting it.
                    _stream.Seek(0, SeekOrigin.End);
                }
                _stream.Write(data, 0, data.Length);
                _stream.Flush();
            }
        }
    }
}
