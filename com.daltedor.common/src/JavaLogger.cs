/*
 * Routes the ILogger calls of com.daltedor.utils.log onto java.util.logging. Init registers one
 * shared instance with the utils Logger, and getLogger hands out further instances bound to named
 * Java loggers. Every message passes through convert, and a level without a Java equivalent is
 * dropped.
 */
using System;
using com.daltedor.utils.log;
using java.util.logging;
using java.lang;

namespace com.daltedor.common
{
    public class JavaLogger : ILogger
    {
        /// <summary>
        /// Built on the first getInstance call and named after this class's full type name.
        /// </summary>
        private static JavaLogger _instance;

        private java.util.logging.Logger Log;

        public static void Init()
        {
            com.daltedor.utils.log.Logger.Init((ILogger) getInstance());
        }

        public JavaLogger(string name)
        {
            Log = java.util.logging.Logger.getLogger(name);
        }

        public static JavaLogger getInstance()
        {
            if (_instance == null)
                _instance = new JavaLogger(typeof(JavaLogger).FullName);

            return _instance;
        }

        /// <summary>
        /// Error and Failure both map to SEVERE, and Debug maps to FINE. Any other value returns
        /// null, which Info and IsEnabled treat as "do not log".
        /// </summary>
        public static java.util.logging.Level convert(LogEnum level)
        {
            if (level == LogEnum.Info)
                return java.util.logging.Level.INFO;
            else if (level == LogEnum.Warning)
                return java.util.logging.Level.WARNING;
            else if (level == LogEnum.Error)
                return java.util.logging.Level.SEVERE;
            else if (level == LogEnum.Debug)
                return java.util.logging.Level.FINE;
            else if (level == LogEnum.Failure)
                return java.util.logging.Level.SEVERE;
            return null;
        }

        #region init logger instance

        public virtual ILogger getLogger(string name)
        {
            return new JavaLogger(name);
        }

        #endregion

        #region ILogger Members

        public virtual void Info(LogEnum level, string msg, System.Exception ex)
        {

            java.util.logging.Level logLevel = convert(level);
            if (logLevel != null)
            {
                // If the "printf" system property has any value, the message and stack trace also
                // go to standard output, in addition to the log record.
                if (java.lang.System.getProperty("printf") != null)
                {
                    java.lang.System.@out.println(msg);

                    if (ex != null)
                        java.lang.Throwable.instancehelper_printStackTrace(ex);
                }
                if (ex != null)
                    Log.log(logLevel, msg, ex);
                else
                    Log.log(logLevel, msg);
                
            }
        }

        public virtual bool IsEnabled(LogEnum level)
        {
            java.util.logging.Level logLevel = convert(level);

            // A level with no mapping reports false, matching Info's silent drop.
            if (logLevel != null && Log.isLoggable(logLevel))
                return true;

            return false;
        }

        #endregion

    }
}
