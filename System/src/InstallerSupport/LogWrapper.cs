/*
 * Sets up log4net once, sending every log event to a file in the user's temp folder with date,
 * level and calling method, flushed after each entry; GetLogger then returns loggers that write
 * through that setup.
 */
using System;
using System.IO;
using System.Windows.Forms;

using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

using Microsoft.Win32;

namespace InstallerSupport
{
    public static class LogWrapper
    {
        /// <summary>
        /// Runs before the first GetLogger call, so the file appender is always attached before any
        /// logger is handed out.
        /// </summary>
        static LogWrapper()
        {
            string path = Path.Combine(Path.GetTempPath(), "Obvaro installer.log");

            var patternLayout = new PatternLayout
            {
                ConversionPattern = "%date %level %method - %message%newline"
            };
            patternLayout.ActivateOptions();

            FileAppender appender = new FileAppender { File = path, ImmediateFlush = true, Layout = patternLayout };
            appender.ActivateOptions();

            BasicConfigurator.Configure(appender);
        }

        public static ILog GetLogger(Type type)
        {
            return LogManager.GetLogger(type);
        }
    }
}
