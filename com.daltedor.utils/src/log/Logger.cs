/*
 * Static logging facade over one replaceable ILogger. Every level method routes through the
 * ILogger Log extension, which checks IsEnabled and formats the message before calling the
 * logger's Info sink. Until Init supplies a logger, the default NullLogger reports every level as
 * disabled, so messages logged before Init are discarded.
 */
using System;

namespace com.daltedor.utils.log {

    public class Logger {
        /// <summary>
        /// Shared by all callers and read on every log call; only Init replaces it.
        /// </summary>
        private static ILogger _globalInstance = new com.daltedor.utils.log.NullLogger();

        public static ILogger Instance {
            get { return _globalInstance; }
        }

        /// <summary>
        /// Passing null restores a discarding logger, so Instance is never null.
        /// </summary>
        public static void Init(ILogger logger) {
            _globalInstance = logger ?? new NullLogger();
        }

        /// <summary>
        /// The logger is named by the type's full name, e.g. "com.daltedor.utils.log.Logger".
        /// </summary>
        public static ILogger getLogger(Type type) {
            return Instance.getLogger(type.FullName);
        }

        public static bool IsEnabled(LogEnum level) {
            return Instance.IsEnabled(level);
        }

        public static void Log(LogEnum level, string msg, params object[] msgparams) {
            Log(level, null, msg, msgparams);
        }
        /// <summary>
        /// Instance.Log resolves to LoggerExtensions.Log, which skips formatting entirely when the
        /// level is disabled.
        /// </summary>
        public static void Log(LogEnum level, Exception ex, string msg, params object[] msgparams) {
            Instance.Log(level, ex, msg, msgparams);
        }

        public static void Debug(string msg, params object[] msgparams) {
            Log(LogEnum.Debug, msg, msgparams);
        }

        public static void Debug(Exception ex, string msg, params object[] msgparams) {
            Log(LogEnum.Debug, ex, msg, msgparams);
        }

        public static void Warn(string msg, params object[] msgparams) {
            Log(LogEnum.Warning, msg, msgparams);
        }

        /// <summary>
        /// Logs the exception with a null message and no format arguments.
        /// </summary>
        public static void Warn(Exception ex) {
            Warn(ex, null);
        }

        public static void Warn(Exception ex, string msg, params object[] msgparams) {
            Log(LogEnum.Warning, ex, msg, msgparams);
        }

        public static void Info(string msg, params object[] msgparams) {
            Log(LogEnum.Info, msg, msgparams);
        }
        public static void Info(Exception ex, string msg, params object[] msgparams) {
            Log(LogEnum.Info, ex, msg, msgparams);
        }

        public static void Error(string msg, params object[] msgparams) {
            Log(LogEnum.Error, msg, msgparams);
        }

        /// <summary>
        /// Passes an empty message, so the exception carries all the information.
        /// </summary>
        public static void Error(Exception ex) {
            Error(ex, String.Empty);
        }
        public static void Error(Exception ex, string msg, params object[] msgparams) {
            Log(LogEnum.Error, ex, msg, msgparams);

        }

        /// <summary>
        /// Checks the Debug level first, so Convert2Printable and the Join run only when debug
        /// output is enabled.
        /// </summary>
        public static void DebugMethod(string methodName, params Object[] methodParams)
        {
            if (Instance.IsEnabled(LogEnum.Debug))
                Debug("{0}({1})", methodName, String.Join(", ", Utils.Convert2Printable(methodParams)));
        }

        internal static void WritePerformance(string msg, params object[] msgparams) {
        }
    }
}
