/*
 * Base for work items that take their log, scratch folder, application name and study UID from a
 * launch context once, at construction. The one-argument constructor also creates a new Log and
 * attaches a trace listener and a metric output folder under the application's log location. The
 * two-argument constructor uses the given log as it is.
 */
using JALRAVIO.Logging;

namespace JALRAVIO.VSP.Common
{
    public class BaseWorkItem
    {
        public ILog Log { get; private set; }

        protected LaunchContextHelper LaunchContext { get; private set; }

        protected string ScratchSpaceRoot { get; private set; }

        protected string ApplicationName { get; private set; }

        protected string StudyInstanceUID { get; private set; }

        public BaseWorkItem(LaunchContextHelper launchContext)
            : this(launchContext, new Log(typeof(BaseWorkItem)))
        {
            SetUpLogging(LaunchContext, (Log)Log);
        }

        public BaseWorkItem(LaunchContextHelper launchContext, ILog log)
        {
            LaunchContext = launchContext;
            Log = log;
            // A trailing separator is appended, so "D:\scratch" becomes "D:\scratch\" and file
            // names can be concatenated directly.
            ScratchSpaceRoot = launchContext.Application.ScratchLocation + System.IO.Path.DirectorySeparatorChar;
            ApplicationName = launchContext.Application.Name;
            StudyInstanceUID = LaunchContext.GetLaunchData().StudyInstanceUID;
        }

        public static void SetUpLogging(LaunchContextHelper launchContext, Log log)
        {
            string logLocation = launchContext.Application.LogLocation;
            VitalTraceListener traceListener = new VitalTraceListener(logLocation + "\\");
            log.Source.Listeners.Add(traceListener);
            log.MetricOutputDirectory = logLocation;
        }
    }
}
