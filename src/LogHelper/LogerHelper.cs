using log4net;
using log4net.Config;

namespace LogHelper
{
    /// <summary>
    /// The project's logger, handing on to log4net (configured by the host program's .config).
    /// </summary>
    public static class LogerHelper
    {
        private static readonly ILog log;

        static LogerHelper()
        {
            XmlConfigurator.Configure();
            log = LogManager.GetLogger(typeof(LogerHelper));
        }

        public static void DebugLog(string message)
        {
            log.Debug(message);
        }
    }
}
