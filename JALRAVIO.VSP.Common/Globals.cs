/*
 * Shares one logger, created once at type initialization, across the library.
 */
using JALRAVIO.Logging;

namespace JALRAVIO.VSP.Common
{
    public static class Globals
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Globals));

        public static ILog Logger => log;
    }
}
