using log4net;

namespace LogHelper
{
    /// <summary>
    /// 日志，交给log4net
    /// </summary>
    public static class LogerHelper
    {
        /// <summary>
        /// All four methods write through this one logger named "CheckUpBF", so the log4net
        /// configuration for that name governs every message here.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("CheckUpBF");

        public static void InfoLog(string msg)
        {
            log.Info(msg);
        }

        public static void DebugLog(string msg)
        {
            log.Debug(msg);
        }

        public static void ErrorLog(string msg)
        {
            log.Error(msg);
        }

        public static void ExcepLog(string msg, System.Exception ex)
        {
            log.Error(msg, ex);
        }
    }
}
