/*
 * Provides level-based logging on top of System.Diagnostics TraceSource, and appends JSON metric
 * records to a log file that starts a new file each hour. Log sends each Fatal, Error, Warn, Info
 * or Debug call to its own TraceSource. Its RecordMetrics method adds fields to a JObject,
 * serializes it and appends it as one line to a RollingFileStream. That stream is opened lazily in
 * a directory read from the app config's "VitalLogger" shared listener. RollingFileStream forwards
 * to a FileStream built by FileStreamFactory and, under a lock in Write, swaps to a file stamped
 * with the current hour. TraceWriter and TraceWriter<T> share one static dictionary, so each name
 * maps to a single TraceSource for both.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JALRAVIO.Logging
{
    /// <summary>
    /// Records the arguments of one FileStream constructor overload so the same stream settings can
    /// be opened again later, possibly under a different FileName.
    /// </summary>
    public class FileStreamFactory
    {
        /// <summary>
        /// Every constructor stores ArgumentCount equal to its own parameter count, which
        /// OpenStream uses to call the FileStream overload with exactly those arguments, so fields
        /// a constructor never set are not passed on with their default values.
        /// </summary>
        public FileStreamFactory(string fileName, FileMode fileMode)
        {
            FileName = fileName;
            FileMode = fileMode;
            ArgumentCount = 2;
        }
        public FileStreamFactory(string fileName, FileMode fileMode, FileAccess fileAccess)
        {
            FileName = fileName;
            FileMode = fileMode;
            FileAccess = fileAccess;
            ArgumentCount = 3;
        }
        public FileStreamFactory(string fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
        {
            FileName = fileName;
            FileMode = fileMode;
            FileAccess = fileAccess;
            FileShare = fileShare;
            ArgumentCount = 4;
        }
        public FileStreamFactory(string fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, Int32 bufferSize)
        {
            FileName = fileName;
            FileMode = fileMode;
            FileAccess = fileAccess;
            FileShare = fileShare;
            BufferSize = bufferSize;
            ArgumentCount = 5;
        }
        public FileStreamFactory(string fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, Int32 bufferSize, Boolean useAsync)
        {
            FileName = fileName;
            FileMode = fileMode;
            FileAccess = fileAccess;
            FileShare = fileShare;
            BufferSize = bufferSize;
            UseAsync = useAsync;
            ArgumentCount = 6;
        }
        /// <summary>
        /// Settable within the assembly so RollingFileStream can point the factory at a new
        /// hour-stamped file before each OpenStream call while keeping mode, access, share and
        /// buffer settings.
        /// </summary>
        public String FileName { get; internal set; }
        public readonly FileMode FileMode;
        private readonly FileAccess FileAccess;
        private readonly FileShare FileShare;
        private readonly Int32 BufferSize;
        private readonly Boolean UseAsync;
        /// <summary>
        /// Only the constructors assign this readonly field, and each stores a value from 2 to 6,
        /// so the default branch in OpenStream is not reached through them.
        /// </summary>
        private readonly Int32 ArgumentCount;
        /// <summary>
        /// Creates a new FileStream on every call. The caller owns the returned stream and must
        /// close it. FileStream's own exceptions for a bad path or a locked file pass straight
        /// through.
        /// </summary>
        public virtual FileStream OpenStream()
        {
            switch (ArgumentCount)
            {
                case 2:
                    return new FileStream(FileName, FileMode);
                case 3:
                    return new FileStream(FileName, FileMode, FileAccess);
                case 4:
                    return new FileStream(FileName, FileMode, FileAccess, FileShare);
                case 5:
                    return new FileStream(FileName, FileMode, FileAccess, FileShare, BufferSize);
                case 6:
                    return new FileStream(FileName, FileMode, FileAccess, FileShare, BufferSize, UseAsync);
                default:
                    throw new InvalidOperationException("An error has occurred opening the FileStream via the FileStreamFactory.");
            }
        }
    }
}
namespace JALRAVIO.Logging
{
    /// <summary>
    /// Each instance has its own TraceSource and its own lazily opened metric stream. The metric
    /// stream, the output directory and the warning flag are read and changed under
    /// _metricStreamLock.
    /// </summary>
    public class Log : ILog
    {
        public const Char TAB = '\t';
        public const String ESC_LF = "\\n";
        public const String CRLF = "\r\n";
        public const String TIME_FORMAT = "yyyy/MM/dd HH:mm:ss.fff";
        /// <summary>
        /// These masks match SourceLevels flag bits: Critical 1, Error 2, Warning 4, Information 8,
        /// Verbose 16. For example, a switch level of Warning (7 = 1|2|4) makes IsFatalEnabled,
        /// IsErrorEnabled and IsWarnEnabled true, and IsInfoEnabled false.
        /// </summary>
        private const Int32 fatalMask = 1;
        private const Int32 errorMask = 2;
        private const Int32 warnMask = 4;
        private const Int32 infoMask = 8;
        private const Int32 debugMask = 16;
        private readonly object _metricStreamLock = new object();
        private RollingFileStream _metricStream;
        /// <summary>
        /// Prevents an Error trace on every failing RecordMetrics call. The MetricOutputDirectory
        /// setter clears it when it closes an open stream.
        /// </summary>
        private Boolean _userWarnedAboutNotLoggingMetrics;
        private String _metricOutputDirectory;
        /// <summary>
        /// Reads the application's config file as plain XML and looks at each
        /// system.diagnostics/sharedListeners/add element. Using the root's namespace lets a
        /// namespaced config still match. When several elements are named VitalLogger,
        /// case-insensitively, the last one with initializeData wins. Environment variables in that
        /// value are expanded. With no config file, the directory stays empty.
        /// </summary>
        private void LoadMetricOutputDirectoryFromAppConfig()
        {
            var configPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (!String.IsNullOrEmpty(configPath) && File.Exists(configPath))
            {
                var configFile = XDocument.Load(configPath);
                var ns = configFile.Root.Name.Namespace;
                var sharedListenersElements = configFile.Descendants(ns + "system.diagnostics").Descendants(ns + "sharedListeners").Descendants(ns + "add").ToList();
                foreach (var element in sharedListenersElements)
                {
                    if (element.Attribute("name").Value.Equals("VitalLogger", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (element.Attribute("initializeData") != null)
                        {
                            MetricOutputDirectory = Environment.ExpandEnvironmentVariables(element.Attribute("initializeData").Value);
                        }   
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing if a stream is already open, so it is safe to call again from RecordMetrics
        /// under the lock. An empty directory throws ArgumentNullException, which RecordMetrics
        /// catches and reports once. The base name is COMPUTERNAME.AppName.log, which
        /// RollingFileStream turns into COMPUTERNAME.AppName.yyyy-MM-ddTHH-metrics.log.
        /// </summary>
        private void OpenMetricStream()
        {
            lock (_metricStreamLock)
            {
                if (_metricStream != null)
                {
                    return;
                }
                if (String.IsNullOrEmpty(MetricOutputDirectory))
                {
                    throw new ArgumentNullException("MetricOutputDirectory");
                }
                if (!Directory.Exists(MetricOutputDirectory))
                {
                    Directory.CreateDirectory(MetricOutputDirectory);
                }
                var fileName = String.Format("{0}.{1}.log", Environment.GetEnvironmentVariable("COMPUTERNAME"), GetApplicationName());
                var fullFilePath = Path.Combine(MetricOutputDirectory, fileName);
                // Rollover warnings are turned off here so no tab-separated error text is mixed
                // into the metric file, which holds one JSON object per line.
                _metricStream = new RollingFileStream(fullFilePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, "-metrics", false);
                // RollingFileStream does not seek on open. With OpenOrCreate, an existing file for
                // the same hour would otherwise be overwritten from its start, so this moves to
                // the end to append.
                _metricStream.Seek(0, SeekOrigin.End);
            }
        }
        /// <summary>
        /// Any exception thrown by listeners while reporting is swallowed. The flag is set even
        /// then, so only the first failure is reported until the directory changes.
        /// </summary>
        private void TryToWarnUserAboutNotLoggingMetrics(Exception ex)
        {
            if (!_userWarnedAboutNotLoggingMetrics)
            {
                try
                {
                    Error("Could not write metrics. Metric output directory not set or not writable.", ex);
                }
                catch
                {
                }
                _userWarnedAboutNotLoggingMetrics = true;
            }
        }
        /// <summary>
        /// Sets the directory to empty before reading the config, so the setter moves the field off
        /// its initial null and an unconfigured logger fails in OpenMetricStream with
        /// ArgumentNullException.
        /// </summary>
        private void InitializeCommonParameters(String name)
        {
            Source = new TraceSource(name);
            MetricOutputDirectory = String.Empty;
            _userWarnedAboutNotLoggingMetrics = false;
            _metricStream = null;
            LoadMetricOutputDirectoryFromAppConfig();
        }
        /// <summary>
        /// Uses the entry assembly's name when there is one. Otherwise it walks the call stack,
        /// skipping this library's assembly and System and mscorlib, and returns the first other
        /// assembly name. If that also fails, it returns a new GUID, so in that case every call,
        /// and each reopened metric file, gets a different name.
        /// </summary>
        public static String GetApplicationName()
        {
            try
            {
                var asm = Assembly.GetEntryAssembly();
                if (asm != null) return asm.GetName().Name;
                var stackTrace = new StackTrace();
                for (var i = 0; i < stackTrace.FrameCount; i++)
                {
                    var frame = stackTrace.GetFrame(i);
                    if (frame == null) continue;
                    var method = frame.GetMethod();
                    if (method == null) continue;
                    asm = method.Module.Assembly;
                    if (asm == Assembly.GetExecutingAssembly()) continue;
                    var name = asm.GetName().Name;
                    if (name != "System" && name != "mscorlib")
                    {
                        return name;
                    }
                }
            }
            catch
            {
            }
            return Guid.NewGuid().ToString();
        }
        /// <summary>
        /// A null or empty name is rejected before any TraceSource is created.
        /// </summary>
        public Log(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            InitializeCommonParameters(name);
        }
        /// <summary>
        /// The TraceSource is named after the type's namespace, so every type in one namespace
        /// picks up the same switch and listener settings from the config.
        /// </summary>
        public Log(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            InitializeCommonParameters(type.Namespace);
        }
        public TraceSource Source { get; private set; }
        /// <summary>
        /// Assigning the current value is a no-op and keeps the open stream. A different value
        /// closes the stream and clears the warning flag, so the next RecordMetrics call opens a
        /// file in the new directory.
        /// </summary>
        public String MetricOutputDirectory
        {
            get
            {
                lock (_metricStreamLock)
                {
                    return _metricOutputDirectory;
                }
            }
            set
            {
                lock (_metricStreamLock)
                {
                    if (_metricOutputDirectory == value)
                    {
                        return;
                    }
                    if (_metricStream != null)
                    {
                        _metricStream.Close();
                        _metricStream = null;
                        _userWarnedAboutNotLoggingMetrics = false;
                    }
                    _metricOutputDirectory = value;
                }
            }
        }
        public Boolean IsFatalEnabled
        {
            get
            {
                return (Source.Switch.Level & (SourceLevels)fatalMask) > 0;
            }
        }
        /// <summary>
        /// Fatal maps to TraceEventType.Critical, always with event id 0. The Debug methods below
        /// map to Verbose in the same way.
        /// </summary>
        public void Fatal(Object message)
        {
            Source.TraceData(TraceEventType.Critical, 0, message);
        }
        /// <summary>
        /// Passes the message and the exception as two separate data items, so listeners receive
        /// both rather than one combined string.
        /// </summary>
        public void Fatal(Object message, Exception exception)
        {
            Source.TraceData(TraceEventType.Critical, 0, message, exception);
        }
        /// <summary>
        /// TraceEvent applies the format to args with String.Format rules, so a format string whose
        /// placeholders do not match args makes the call throw.
        /// </summary>
        public void FatalFormat(String format, params Object[] args)
        {
            Source.TraceEvent(TraceEventType.Critical, 0, format, args);
        }
        public Boolean IsErrorEnabled
        {
            get
            {
                return (Source.Switch.Level & (SourceLevels)errorMask) > 0;
            }
        }
        public void Error(Object message)
        {
            Source.TraceData(TraceEventType.Error, 0, message);
        }
        public void Error(Object message, Exception exception)
        {
            Source.TraceData(TraceEventType.Error, 0, message, exception);
        }
        public void ErrorFormat(String format, params Object[] args)
        {
            Source.TraceEvent(TraceEventType.Error, 0, format, args);
        }
        public Boolean IsWarnEnabled
        {
            get
            {
                return (Source.Switch.Level & (SourceLevels)warnMask) > 0;
            }
        }
        public void Warn(Object message)
        {
            Source.TraceData(TraceEventType.Warning, 0, message);
        }
        public void Warn(Object message, Exception exception)
        {
            Source.TraceData(TraceEventType.Warning, 0, message, exception);
        }
        public void WarnFormat(String format, params Object[] args)
        {
            Source.TraceEvent(TraceEventType.Warning, 0, format, args);
        }
        public Boolean IsInfoEnabled
        {
            get
            {
                return (Source.Switch.Level & (SourceLevels)infoMask) > 0;
            }
        }
        public void Info(Object message)
        {
            Source.TraceData(TraceEventType.Information, 0, message);
        }
        public void Info(Object message, Exception exception)
        {
            Source.TraceData(TraceEventType.Information, 0, message, exception);
        }
        public void InfoFormat(String format, params Object[] args)
        {
            Source.TraceEvent(TraceEventType.Information, 0, format, args);
        }
        public Boolean IsDebugEnabled
        {
            get
            {
                return (Source.Switch.Level & (SourceLevels)debugMask) > 0;
            }
        }
        public void Debug(Object message)
        {
            Source.TraceData(TraceEventType.Verbose, 0, message);
        }
        public void Debug(Object message, Exception exception)
        {
            Source.TraceData(TraceEventType.Verbose, 0, message, exception);
        }
        public void DebugFormat(String format, params Object[] args)
        {
            Source.TraceEvent(TraceEventType.Verbose, 0, format, args);
        }
        /// <summary>
        /// Changes the caller's JObject in place. It sets metricType, metricSource and workflowId,
        /// and adds dateTime only when it is absent. The first null check avoids the locked path
        /// when opening fails. The second OpenMetricStream under the lock covers the directory
        /// setter closing the stream in between. It returns true only after the line has been
        /// written and flushed.
        /// </summary>
        public Boolean RecordMetrics(String metricType, String metricSource, String workflowId, JObject metricJson)
        {
            if (_metricStream == null)
            {
                try
                {
                    OpenMetricStream();
                }
                catch (Exception ex)
                {
                    TryToWarnUserAboutNotLoggingMetrics(ex);
                    return false;
                }
            }
            try
            {
                metricJson["metricType"] = metricType;
                metricJson["metricSource"] = metricSource;
                
                if(metricJson["dateTime"] == null)
                {
                    // Local time with six fractional digits. The next line appends the local UTC
                    // offset with its colon removed, so an offset of -05:00 gives a suffix of
                    // -0500.
                    var currentDateTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.ffffff");
                    var currentOffset = DateTime.Now.ToString("%K");
                    metricJson.Add("dateTime", currentDateTime + currentOffset.Replace(":", ""));
                }
                metricJson["workflowId"] = workflowId;
                
                var metricString = JsonConvert.SerializeObject(metricJson);
                // The 1048576 limit counts UTF-16 characters of the serialized text, including the
                // fields just added, not UTF-8 bytes.
                if (metricString.Length > 1048576)
                {
                    WarnFormat("Json text exceeds 1MB limit. Ignoring the metric.");
                    return false;
                }
                else if (!HasRequiredMetrics(metricType, metricSource))
                {
                    WarnFormat("One or more required metrics fields are null: {0}", metricJson);
                    return false;
                }
                // Each metric becomes one UTF-8 JSON line ending in CRLF, so readers can split the
                // file by line.
                var logText = new StringBuilder();
                logText.Append(metricString);
                logText.Append(CRLF);
                var data = Encoding.UTF8.GetBytes(logText.ToString());
                lock (_metricStreamLock)
                {
                    OpenMetricStream();
                    _metricStream.Write(data, 0, data.Length);
                    _metricStream.Flush();
                }
                return true;
            }
            catch (Exception)
            {
                WarnFormat("Not valid metrics json: {0}", metricJson);
                return false;
            }
        }
        /// <summary>
        /// Checks only for null, so empty strings for type or source pass.
        /// </summary>
        private Boolean HasRequiredMetrics(String metricType, String metricSource)
        {
            if (metricType == null
                || metricSource == null)
                return false;
            return true;
        }
    }
}
namespace JALRAVIO.Logging
{
    /// <summary>
    /// GetLogger builds a new Log on each call, with no caching, so each logger opens its own
    /// metric stream. GetTraceListeners likewise creates a fresh TraceSource for the name and
    /// returns its listener collection, not the collection held by an existing Log or TraceWriter.
    /// </summary>
    public static class LogManager
    {
        public static ILog GetLogger(String name)
        {
            return new Log(name);
        }
        public static ILog GetLogger(Type type)
        {
            return new Log(type);
        }
        public static TraceListenerCollection GetTraceListeners(String name)
        {
            var traceSource = new TraceSource(name);
            return traceSource.Listeners;
        }
        public static TraceListenerCollection GetTraceListeners(Type type)
        {
            var traceSource = new TraceSource(type.Namespace);
            return traceSource.Listeners;
        }
    }
}
namespace JALRAVIO.Logging
{
    /// <summary>
    /// A Stream decorator. Every member forwards to the current FileStream, and Write may first
    /// swap that FileStream for one named after the current hour.
    /// </summary>
    public class RollingFileStream : Stream
    {
        /// <summary>
        /// Each public constructor builds a factory matching its arguments. flag is inserted
        /// between the hour stamp and the extension of the file name.
        /// </summary>
        public RollingFileStream(String fileName, FileMode fileMode, String flag = "", Boolean logWarningOnFailedRollover = true)
            : this(fileName, new FileStreamFactory(fileName, fileMode), flag, logWarningOnFailedRollover)
        {
        }
        public RollingFileStream(String fileName, FileMode fileMode, FileAccess fileAccess, String flag = "", Boolean logWarningOnFailedRollover = true)
            : this(fileName, new FileStreamFactory(fileName, fileMode, fileAccess), flag, logWarningOnFailedRollover)
        {
        }
        public RollingFileStream(String fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, String flag = "", Boolean logWarningOnFailedRollover = true)
            : this(fileName, new FileStreamFactory(fileName, fileMode, fileAccess, fileShare), flag, logWarningOnFailedRollover)
        {
        }
        public RollingFileStream(String fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, Int32 bufferSize, String flag = "", Boolean logWarningOnFailedRollover = true)
            : this(fileName, new FileStreamFactory(fileName, fileMode, fileAccess, fileShare, bufferSize), flag, logWarningOnFailedRollover)
        {
        }
        public RollingFileStream(String fileName, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, Int32 bufferSize, Boolean isAsync, String flag = "", Boolean logWarningOnFailedRollover = true)
            : this(fileName, new FileStreamFactory(fileName, fileMode, fileAccess, fileShare, bufferSize, isAsync), flag, logWarningOnFailedRollover)
        {
        }
        /// <summary>
        /// Opens the first file at once, so the constructor throws if that file cannot be opened.
        /// </summary>
        private RollingFileStream(String fileName, FileStreamFactory factory, String flag, Boolean logWarningOnFailedRollover)
        {
            _baseFileName = fileName;
            _factory = factory;
            _flag = flag;
            _logWarningOnFailedRollover = logWarningOnFailedRollover;
            OpenStreamWithCurrentTime();
        }
        /// <summary>
        /// Throws once Dispose has cleared _stream, so members used after Dispose fail with this
        /// message.
        /// </summary>
        protected FileStream InnerStream
        {
            get
            {
                if (_stream == null)
                {
                    throw new NullReferenceException("The RollingFileStream object has been disposed.");
                }
                return _stream;
            }
        }
        public override Boolean CanRead
        {
            get { return InnerStream.CanRead; }
        }
        public override Boolean CanSeek
        {
            get { return InnerStream.CanSeek; }
        }
        public override Boolean CanTimeout
        {
            get { return InnerStream.CanTimeout; }
        }
        public override Boolean CanWrite
        {
            get { return InnerStream.CanWrite; }
        }
        public virtual Boolean IsAsync
        {
            get { return InnerStream.IsAsync; }
        }
        public override Int64 Length
        {
            get { return InnerStream.Length; }
        }
        public String Name
        {
            get { return InnerStream.Name; }
        }
        public override Int64 Position
        {
            get { return InnerStream.Position; }
            set { InnerStream.Position = value; }
        }
        public override Int32 ReadTimeout
        {
            get { return InnerStream.ReadTimeout; }
            set { InnerStream.ReadTimeout = value; }
        }
        public override Int32 WriteTimeout
        {
            get { return InnerStream.WriteTimeout; }
            set { InnerStream.WriteTimeout = value; }
        }
        public override Int32 Read(Byte[] buffer, Int32 offset, Int32 count)
        {
            return InnerStream.Read(buffer, offset, count);
        }
        public override Int64 Seek(Int64 offset, SeekOrigin origin)
        {
            return InnerStream.Seek(offset, origin);
        }
        public override void SetLength(Int64 value)
        {
            InnerStream.SetLength(value);
        }
        public override void Flush()
        {
            InnerStream.Flush();
        }
        /// <summary>
        /// Closes the wrapped FileStream but keeps the reference, so later calls reach the closed
        /// FileStream and its own exceptions rather than the disposed message from InnerStream.
        /// </summary>
        public override void Close()
        {
            InnerStream.Close();
        }
        private readonly TimeSpan _oneHour = new TimeSpan(1, 0, 0);
        private readonly object _lock = new object();
        private readonly String _baseFileName;
        private readonly Boolean _logWarningOnFailedRollover;
        private readonly String _flag;
        private Boolean _userWarnedAboutFailedRollover = false;
        private FileStream _stream;
        private FileStreamFactory _factory;
        /// <summary>
        /// Holds the start of the hour in which the current file was opened, not the exact time it
        /// was opened.
        /// </summary>
        private DateTime _lastRolloverTime;
        /// <summary>
        /// The lock keeps the rollover check and the write together for concurrent writers. Other
        /// members are not locked. For example, a file opened at 10:20 stores 10:00. A write at
        /// 10:59 stays in that file, and a write at 11:00:01 rolls over, because only a gap
        /// strictly over one hour triggers it.
        /// </summary>
        public override void Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            lock (_lock)
            {
                if (DateTime.Now - _lastRolloverTime > _oneHour)
                {
                    RolloverFile();
                }
                InnerStream.Write(buffer, offset, count);
            }
        }
        /// <summary>
        /// The name must be set before OpenStream, because the factory opens whatever FileName
        /// holds. The rollover time is updated only after the open succeeds.
        /// </summary>
        private void OpenStreamWithCurrentTime()
        {
            _factory.FileName = FileNameWithTimeStamp;
            _stream = _factory.OpenStream();
            _lastRolloverTime = BeginningOfCurrentHour;
        }
        /// <summary>
        /// Saves the old name and time first so a failure can restore them. On failure it reopens
        /// the previous file for appending, and the next Write tries the rollover again. The
        /// warning is written once per run of failures and cleared after a success. If reopening
        /// the old file also fails, that exception leaves Write.
        /// </summary>
        private void RolloverFile()
        {
            var oldFileName = _factory.FileName;
            var oldRolloverTime = _lastRolloverTime;
            try
            {
                InnerStream.Close();
                OpenStreamWithCurrentTime();
                // The new file may already exist for this hour, for example after a restart, so
                // writing starts at its end.
                _stream.Seek(0, SeekOrigin.End);
                _userWarnedAboutFailedRollover = false;
            }
            catch (Exception ex)
            {
                _factory.FileName = oldFileName;
                _lastRolloverTime = oldRolloverTime;
                _stream = _factory.OpenStream();
                _stream.Seek(0, SeekOrigin.End);
                if (_logWarningOnFailedRollover && !_userWarnedAboutFailedRollover)
                {
                    WriteFormattedInternalError("Failed to roll over log file.", ex);
                    _userWarnedAboutFailedRollover = true;
                }
            }
        }
        /// <summary>
        /// Writes a line of timestamp, TAB, InternalError, TAB, message, and for an exception TAB,
        /// its message, TAB, its stack trace, ending in CRLF. Each LF is replaced with a literal
        /// backslash-n so the entry stays on one line. It writes straight to InnerStream, not
        /// through Write, so it cannot trigger another rollover or take the lock Write already
        /// holds.
        /// </summary>
        private void WriteFormattedInternalError(String message, Exception ex = null)
        {
            var text = new StringBuilder();
            var timeStamp = DateTime.Now.ToString(Log.TIME_FORMAT, CultureInfo.InvariantCulture);
            text.Append(timeStamp);
            text.Append(Log.TAB);
            text.Append("InternalError");
            text.Append(Log.TAB);
            text.Append(message.Replace("\n", Log.ESC_LF));
            if (ex != null)
            {
                text.Append(Log.TAB);
                text.Append(ex.Message.Replace("\n", Log.ESC_LF));
                text.Append(Log.TAB);
                text.Append(ex.StackTrace.Replace("\n", Log.ESC_LF));
            }
            text.Append(Log.CRLF);
            var data = Encoding.UTF8.GetBytes(text.ToString());
            InnerStream.Write(data, 0, data.Length);
        }
        /// <summary>
        /// Truncates the current local time to its hour, so 14:37:52 becomes 14:00:00 on the same
        /// day.
        /// </summary>
        private DateTime BeginningOfCurrentHour
        {
            get
            {
                var now = DateTime.Now;
                return new DateTime(now.Year, now.Month, now.Day).AddHours(now.Hour);
            }
        }
        /// <summary>
        /// Invariant culture keeps the stamp free of local digits or calendar differences, for
        /// example yyyy-MM-ddT14 for the 2 PM hour.
        /// </summary>
        private String FormattedDateTimeStamp
        {
            get { return BeginningOfCurrentHour.ToString("yyyy-MM-ddTHH", CultureInfo.InvariantCulture); }
        }
        /// <summary>
        /// Inserts the hour stamp and flag before the extension. A base of logs\HOST.App.log with
        /// flag -metrics becomes logs\HOST.App.yyyy-MM-ddTHH-metrics.log. A bare file name has an
        /// empty directory, and Path.Combine then returns just the new name.
        /// </summary>
        private String FileNameWithTimeStamp
        {
            get
            {
                var directory = Path.GetDirectoryName(_baseFileName);
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(_baseFileName);
                var extension = Path.GetExtension(_baseFileName);
                return Path.Combine(directory, String.Format(CultureInfo.InvariantCulture, @"{0}.{1}{2}{3}", fileNameWithoutExtension, FormattedDateTimeStamp, _flag, extension));
            }
        }
        /// <summary>
        /// Clears _stream after disposing it so InnerStream reports the disposed state on later
        /// use.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && _stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
            base.Dispose(disposing);
        }
    }
}
namespace JALRAVIO.Logging
{
    /// <summary>
    /// The static dictionary is shared by every TraceWriter and TraceWriter&lt;T&gt; and is locked
    /// on itself. Keys are source names, so TraceWriter(typeof(X)) and TraceWriter&lt;X&gt; for the
    /// same namespace use one TraceSource, and a Switch change through either affects both.
    /// </summary>
    public abstract class TraceWriterBase
    {
        protected static Dictionary<String, TraceSource> TraceSources;
        static TraceWriterBase()
        {
            TraceSources = new Dictionary<String, TraceSource>();
        }
        protected TraceWriterBase()
        {
        }
    }
    /// <summary>
    /// All members are static, and the private constructor prevents instances. The static
    /// constructor runs once for each closed T and looks up or creates the shared TraceSource named
    /// after T's namespace.
    /// </summary>
    public class TraceWriter<T> : TraceWriterBase
    {
        static TraceWriter()
        {
            var name = typeof(T).Namespace;
            lock (TraceSources)
            {
                if (TraceSources.ContainsKey(name))
                {
                    Source = TraceSources[name];
                }
                else
                {
                    Source = new TraceSource(name);
                    TraceSources.Add(name, Source);
                }
            }
        }
        /// <summary>
        /// A public mutable field. Reassigning it redirects only this T's writer and does not
        /// update the shared dictionary.
        /// </summary>
        public static TraceSource Source;
        private TraceWriter() { }
        public static StringDictionary Attributes { get { return Source.Attributes; } }
        public static TraceListenerCollection Listeners { get { return Source.Listeners; } }
        public static String Name { get { return Source.Name; } }
        /// <summary>
        /// Replaces the switch on the shared TraceSource, so the new level applies to every writer
        /// that resolved the same name.
        /// </summary>
        public static SourceSwitch Switch { get { return Source.Switch; } set { Source.Switch = value; } }
        public static void Flush()
        {
            Source.Flush();
        }
        public static void TraceData(TraceEventType eventType, object data)
        {
            Source.TraceData(eventType, 0, data);
        }
        public static void TraceData(TraceEventType eventType, Int32 id, object data)
        {
            Source.TraceData(eventType, id, data);
        }
        public static void TraceData(TraceEventType eventType, params object[] data)
        {
            Source.TraceData(eventType, 0, data);
        }
        public static void TraceData(TraceEventType eventType, Int32 id, params object[] data)
        {
            Source.TraceData(eventType, id, data);
        }
        public static void TraceEvent(TraceEventType eventType, Int32 id)
        {
            Source.TraceEvent(eventType, id);
        }
        public static void TraceEvent(TraceEventType eventType, String message)
        {
            Source.TraceEvent(eventType, 0, message);
        }
        public static void TraceEvent(TraceEventType eventType, Int32 id, String message)
        {
            Source.TraceEvent(eventType, id, message);
        }
        public static void TraceEvent(TraceEventType eventType, String format, params object[] args)
        {
            Source.TraceEvent(eventType, 0, format, args);
        }
        public static void TraceEvent(TraceEventType eventType, Int32 id, String format, params object[] args)
        {
            Source.TraceEvent(eventType, id, format, args);
        }
        public static void TraceInformation(String message)
        {
            Source.TraceInformation(message);
        }
        public static void TraceInformation(String format, params object[] args)
        {
            Source.TraceInformation(format, args);
        }
        public static void TraceTransfer(Int32 id, String message, Guid relatedActivityId)
        {
            Source.TraceTransfer(id, message, relatedActivityId);
        }
    }
}
namespace JALRAVIO.Logging
{
    /// <summary>
    /// An instance form of TraceWriter&lt;T&gt; that resolves its TraceSource once in the
    /// constructor from the same shared dictionary, so instances built with the same name share one
    /// source.
    /// </summary>
    public class TraceWriter : TraceWriterBase
    {
        /// <summary>
        /// A type with no namespace gives a null name, which Dictionary.ContainsKey rejects with
        /// ArgumentNullException.
        /// </summary>
        public TraceWriter(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            var name = type.Namespace;
            lock (TraceSources)
            {
                if (TraceSources.ContainsKey(name))
                {
                    Source = TraceSources[name];
                }
                else
                {
                    Source = new TraceSource(name);
                    TraceSources.Add(name, Source);
                }
            }
        }
        /// <summary>
        /// Unlike the Type constructor, this one rejects null and empty names itself, before taking
        /// the dictionary lock.
        /// </summary>
        public TraceWriter(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            lock (TraceSources)
            {
                if (TraceSources.ContainsKey(name))
                {
                    Source = TraceSources[name];
                }
                else
                {
                    Source = new TraceSource(name);
                    TraceSources.Add(name, Source);
                }
            }
        }
        /// <summary>
        /// A public mutable field. Replacing it affects only this instance, and other writers keep
        /// the source stored in the dictionary.
        /// </summary>
        public TraceSource Source;
        public StringDictionary Attributes { get { return Source.Attributes; } }
        public TraceListenerCollection Listeners { get { return Source.Listeners; } }
        public String Name { get { return Source.Name; } }
        public SourceSwitch Switch { get { return Source.Switch; } set { Source.Switch = value; } }
        public void Flush()
        {
            Source.Flush();
        }
        public void TraceData(TraceEventType eventType, object data)
        {
            Source.TraceData(eventType, 0, data);
        }
        public void TraceData(TraceEventType eventType, Int32 id, object data)
        {
            Source.TraceData(eventType, id, data);
        }
        public void TraceData(TraceEventType eventType, params object[] data)
        {
            Source.TraceData(eventType, 0, data);
        }
        public void TraceData(TraceEventType eventType, Int32 id, params object[] data)
        {
            Source.TraceData(eventType, id, data);
        }
        public void TraceEvent(TraceEventType eventType, Int32 id)
        {
            Source.TraceEvent(eventType, id);
        }
        public void TraceEvent(TraceEventType eventType, String message)
        {
            Source.TraceEvent(eventType, 0, message);
        }
        public void TraceEvent(TraceEventType eventType, Int32 id, String message)
        {
            Source.TraceEvent(eventType, id, message);
        }
        public void TraceEvent(TraceEventType eventType, String format, params object[] args)
        {
            Source.TraceEvent(eventType, 0, format, args);
        }
        public void TraceEvent(TraceEventType eventType, Int32 id, String format, params object[] args)
        {
            Source.TraceEvent(eventType, id, format, args);
        }
        public void TraceInformation(String message)
        {
            Source.TraceInformation(message);
        }
        public void TraceInformation(String format, params object[] args)
        {
            Source.TraceInformation(format, args);
        }
        public void TraceTransfer(Int32 id, String message, Guid relatedActivityId)
        {
            Source.TraceTransfer(id, message, relatedActivityId);
        }
    }
}
