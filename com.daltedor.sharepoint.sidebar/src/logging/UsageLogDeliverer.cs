/*
 * Gathers the rotated usage log files that match a logging file pattern into one zip beside them.
 * It delivers the zip by e-mail, to a target folder, or both, either on demand or from a daemon
 * timer. The constructor derives the zip name and file filter from the pattern. It keeps the
 * delivery configuration only when it has a positive interval and at least one target, and
 * otherwise sets it to null, which scheduleAutomaticalSending treats as disabled. deliverLogs and
 * openMailWithLogs first rebuild the zip through logNotExists and return early when no zip
 * results. The timer's first run is anchored to the zip's or a marker file's modification time, so
 * the schedule carries across restarts.
 */
using System.Text.RegularExpressions;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using java.util;
using java.io;
using java.lang;
using java.text;
using java.util.logging;
using Exception = System.Exception;
using IOException = java.io.IOException;
using File = java.io.File;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using String = System.String;
using System;

namespace com.daltedor.sharepoint.sidebar.logging
{
    public class UsageLogDeliverer
    {
        private static readonly Logger Log = Logger.getLogger(((java.lang.Class)typeof (UsageLogDeliverer)).getName());
        /// <summary>
        /// 86,400,000 milliseconds per day.
        /// </summary>
        private const long millisecondsInDay = 24*1000*60*60;
        /// <summary>
        /// Matches the literal text ".%g", the java.util.logging generation placeholder.
        /// </summary>
        private const string sequenceReplacement = "\\.%g";
        /// <summary>
        /// Static, so all instances share it; each scheduleAutomaticalSending call replaces it, and
        /// CancelAutomaticSending cancels only the latest task.
        /// </summary>
        private static LocalizableTimerTask _timerTask;
        private readonly LogDeliveryProvider _logDeliveryProvider;
        private readonly File _directory;
        private readonly string _zipFileName;
        private readonly FilenameFilter _fileFilter;
        AnalyticsConfiguration _logDeliveryConfiguration;

        public virtual void deliverLogs()
        {
            // logNotExists also deletes and rebuilds the zip, so what gets sent reflects the
            // current log files.
            if (logNotExists())
            {
                return;
            }
            try
            {
                var mailSubject = JTextUtil.format(LoggingMessages.UsageLogDeliverer_Subject,
                    ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getFullProductName());
                var mailBody = JTextUtil.format(LoggingMessages.UsageLogDeliverer_Body,
                    ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getFullProductName());
                String targetMail = _logDeliveryConfiguration.getTargetEmail();
                String targetFolder = _logDeliveryConfiguration.getUsageLogsTargetFolder();
                // E-mail and folder delivery are independent, and a failed e-mail does not stop
                // the folder copy because each has its own try.
                if (JTextUtil.notEmpty(targetMail))
                {
                    try
                    {
                        _logDeliveryProvider.sendLogByEmail(mailSubject, targetMail, _zipFileName, mailBody,
                            LoggingMessages.UsageLogFileName);
                    }
                    catch (System.Exception e)
                    {
                        Log.log(Level.WARNING, e.Message);
                    }
                }
                if (JTextUtil.notEmpty(targetFolder))
                {
                    try
                    {
                        _logDeliveryProvider.sendLogToFolder(targetFolder, _zipFileName);
                    }
                    catch (IOException e)
                    {
                        Log.log(Level.WARNING, e.Message);
                    }
                }
            }
            catch (System.Exception e)
            {
                // The outer catch also covers building the subject and body and reading the
                // configuration.
                Log.log(Level.WARNING, "", e);
            }
        }

        private static String getZipFileName(String fileNamePattern)
        {
            var fileName = JFileUtil.getFileNameWithoutExtension(fileNamePattern);
            // For a name part of usage.%g, the first ".%g" is removed, giving directory/usage.zip.
            return JFileUtil.getDirectoryName(fileNamePattern) + '/' +
                   new Regex(sequenceReplacement).Replace(fileName, "", 1) + ".zip";
        }

        private string getFilePattern(string fileName)
        {
            // For usage.%g.csv this yields usage.[\d]+.csv, so the filter sees a digit run where
            // the generation placeholder was.
            return new Regex(sequenceReplacement).Replace(fileName, ".[\\d]+", 1);
        }

        public UsageLogDeliverer(string fileNamePattern)
        {
            var fileName = JFileUtil.getFileName(fileNamePattern);
            _zipFileName = getZipFileName(fileNamePattern);
            _fileFilter = new PatternFileNameFilter(getFilePattern(fileName));

            _directory = new File(JFileUtil.getDirectoryName(fileNamePattern));
            _logDeliveryProvider = ExtensionsHelper.getLogDeliveryProvider();
            _logDeliveryConfiguration = ExtensionsHelper.getConfigurationProvider().getLogDeliveryConfiguration();
            // Delivery is switched off when there is no configuration, the interval is zero or
            // negative, or both the e-mail and the folder target are empty.
            if (_logDeliveryConfiguration == null ||
                _logDeliveryConfiguration.getInterval() <= 0 ||
                (JTextUtil.IsNullOrEmpty(_logDeliveryConfiguration.getTargetEmail()) &&
                 JTextUtil.IsNullOrEmpty(_logDeliveryConfiguration.getUsageLogsTargetFolder())))
            {
                _logDeliveryConfiguration = null;
            }
        }

        public virtual AnalyticsConfiguration getLoggingConfiguration()
        {
            return _logDeliveryConfiguration;
        }

        public virtual void openMailWithLogs()
        {
            if (logNotExists())
            {
                return;
            }
            // The zip was already rebuilt by logNotExists; this call rebuilds it once more before
            // opening the mail.
            zipLogs();
            try
            {
                var mailSubject = JTextUtil.format(LoggingMessages.UsageLogDeliverer_Subject,
                    ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getFullProductName());
                var mailBody = JTextUtil.format(LoggingMessages.UsageLogDeliverer_Body,
                    ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getFullProductName());
                String targetMail = _logDeliveryConfiguration.getTargetEmail();
                String targetFolder = _logDeliveryConfiguration.getUsageLogsTargetFolder();
                // Unlike deliverLogs, a failure in openEmailWithLog is not caught on its own, so
                // it skips the folder step and goes to the outer catch.
                if (JTextUtil.notEmpty(targetMail))
                {
                    _logDeliveryProvider.openEmailWithLog(mailSubject, targetMail, _zipFileName, mailBody,
                        LoggingMessages.UsageLogFileName);
                }
                if (JTextUtil.notEmpty(targetFolder))
                {
                    try
                    {
                        _logDeliveryProvider.sendLogToFolder(targetFolder, _zipFileName);
                    }
                    catch (IOException e)
                    {
                        Log.log(Level.WARNING, e.Message);
                    }
                }
            }
            catch (System.Exception e)
            {
                Log.log(Level.WARNING, "", e);
            }
        }

        private bool logNotExists()
        {
            var file = new File(_zipFileName);
            // The stale zip is deleted first, so the result depends only on whether the fresh
            // rebuild left a zip on disk.
            file.delete();
            zipLogs();
            file = new File(_zipFileName);
            return !file.exists();
        }

        private void zipLogs()
        {
            // File.listFiles returns null when the directory is missing or unreadable.
            var files = _directory.listFiles(_fileFilter);
            ZipUtils.createZip(files, _zipFileName);
        }

        private Date getFirstTimeDelay(long period)
        {
            var file = new File(_zipFileName);
            // Without a zip, a ".firstrun" marker file stands in; it is created on the first call,
            // and its creation time anchors the schedule.
            if (!file.exists())
            {
                file = new File(_zipFileName + ".firstrun");
            }
            if (!file.exists())
            {
                try
                {
                    file.createNewFile();
                }
                catch (IOException e)
                {
                    Log.log(Level.SEVERE, "Could not create file " + file.getAbsolutePath(), e);
                    // If the marker cannot be created, the first run is set one full period from
                    // now.
                    return new Date(new Date().getTime() + period);
                }
            }
            var lastModified = file.lastModified();
            // File.lastModified returns 0 when the time cannot be read, so the current time is
            // used instead.
            if (lastModified <= 0)
            {
                lastModified = new Date().getTime();
            }
            // For a 7-day interval and a zip last modified at time T, the first run is T plus 7
            // days. java.util.Timer runs a past start time immediately.
            return new Date(lastModified + period);
        }

        public virtual void scheduleAutomaticalSending()
        {
            if (_logDeliveryConfiguration == null)
            {
                return;
            }
            // The interval is in days; for example, 7 becomes 604,800,000 milliseconds.
            var period = _logDeliveryConfiguration.getInterval()*millisecondsInDay;
            _timerTask = new DeliveryTimerTask(this);
            // A daemon timer thread does not keep the process alive on its own.
            Timer timer = new Timer(true);
            var firstTime = getFirstTimeDelay(period);

            try
            {
                // Timer.schedule with a period uses fixed-delay repetition, measured from each
                // actual run.
                timer.schedule(_timerTask, firstTime, period);
            }
            catch (System.Exception e)
            {                
                Log.log(Level.SEVERE,
                        JTextUtil.format("Could not schedule the usage log timer perios={0} start={1} start milli={2}",
                                         Long.valueOf(period),
                                         firstTime, Long.valueOf(firstTime.getTime())), e);
            }
        }

        public virtual void CancelAutomaticSending()
        {
            _timerTask.cancel();
        }

        /// <summary>
        /// Bridges the timer to the owning deliverer; each run calls deliverLogs, which does its
        /// own zipping and error handling.
        /// </summary>
        internal class DeliveryTimerTask : LocalizableTimerTask
        {
            internal UsageLogDeliverer _deliverer;

            internal DeliveryTimerTask(UsageLogDeliverer uld)
            {
                _deliverer = uld;
            }

            public override void runTask()
            {
                _deliverer.deliverLogs();
            }
        }
    }
}
