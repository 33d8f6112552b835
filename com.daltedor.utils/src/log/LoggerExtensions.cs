/*
 * Adds level-named helpers on top of ILogger's single Info(level, message, exception) sink. Every
 * helper ends in the Log overload that takes an exception; it checks IsEnabled before calling
 * Utils.logFormat, so a disabled level costs no formatting.
 */
using System;

namespace com.daltedor.utils.log {
    public static class LoggerExtensions {
        public static void Debug(this ILogger logger, String msg, params Object[] msgparams){
            logger.Log(LogEnum.Debug, msg, msgparams);
        }
        public static void Info(this ILogger logger, String msg, params Object[] msgparams){
            logger.Log(LogEnum.Info, msg, msgparams);
        }

        public static void Log(this ILogger logger, LogEnum level, string msg, params object[] msgparams){
            logger.Log(level, null, msg, msgparams);
        }

        public static void Log(this ILogger logger, LogEnum level, Exception ex, string msg, params object[] msgparams)
        {
            if (logger.IsEnabled(level))
                logger.Info(level, Utils.logFormat(msg, msgparams), ex);
        }

        public static void Error(this ILogger logger, string msg, params Object[] msgparams) {
            // The cast makes null bind to the Exception parameter rather than to the string
            // message.
            logger.Error(null as Exception, msg, msgparams);
        }
        public static void Error(this ILogger logger, Exception ex) {
            logger.Error(ex, String.Empty);
        }
        public static void Error(this ILogger logger, Exception ex, string msg, params Object[] msgparams) {
            logger.Log(LogEnum.Error, ex, msg, msgparams);
        }
    }
}
