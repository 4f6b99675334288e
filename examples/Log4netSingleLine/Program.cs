using log4net;
using log4net.Config;

namespace JALRAVIO.CentralizedLogging.Examples
{
    /// <summary>
    /// Example: log4net configured from App.config with SingleLinePatternLayout writes a multi-line message on one line.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            XmlConfigurator.Configure();
            LogManager.GetLogger(typeof(Program)).Info("Study imported:\nPatient P1\n\nSeries 3");
        }
    }
}
