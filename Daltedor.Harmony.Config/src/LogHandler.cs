/*
 * Moves log4net file output into the user's local data folder. FixLogFileLocation walks the root
 * logger's appenders and checks each one both as a holder of nested appenders and as a file
 * appender itself. Each file appender it finds gets its file name, optionally suffixed, placed
 * under HarmonyConfig.UserLocalDataPath and is reactivated. Any failure is logged instead of
 * thrown.
 */
namespace Daltedor.Harmony.Config
{
    using System;
    using System.IO;
    using System.Reflection;
    using log4net;
    using log4net.Appender;
    using log4net.Core;
    using log4net.Repository.Hierarchy;

    public static class LogHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void FixLogFileLocation(string postfix)
        {
            try
            {
                var log = LogManager.GetRepository() as Hierarchy;
                // If the repository is not a Hierarchy, no appender is changed.
                if (log != null)
                {

                    for (int i = 0; i < log.Root.Appenders.Count; i++)
                    {
                        IAppender ia = log.Root.Appenders[i];
                        HanldeAttachableAppender(postfix, ia as IAppenderAttachable);
                        HandleFileAppender(postfix, ia as FileAppender);
                    }

                }
            }
            catch (Exception e)
            {
                Log.Error("Failed moving the log file to the user data folder. If you are reading this you probably found it anyway", e);
            }
        }
        static void HandleFileAppender(string postfix, FileAppender rfa)
        {
            if (null == rfa)
            {
                return;
            }
            // Only the file name is kept, so the configured directory is dropped.
            string file = Path.GetFileName(rfa.File);
            // With "app.log" and postfix "_2", the name becomes "app_2.log"; a null or empty
            // postfix keeps "app.log".
            if(!string.IsNullOrEmpty(postfix))
                file = Path.GetFileNameWithoutExtension(file) + postfix + Path.GetExtension(file);
            string fileLocal = Path.Combine(HarmonyConfig.UserLocalDataPath, file);
            rfa.File = fileLocal;
            // Reactivation makes the appender open the new path; setting File alone does not apply
            // it.
            rfa.ActivateOptions();
        }

        static void HanldeAttachableAppender(string postfix, IAppenderAttachable bfa)
        {
            if (null == bfa)
            {
                return;
            }
            for (int j = 0; j < bfa.Appenders.Count; j++)
            {
                HandleFileAppender(postfix, bfa.Appenders[j] as FileAppender);
            }
        }
    }
}
