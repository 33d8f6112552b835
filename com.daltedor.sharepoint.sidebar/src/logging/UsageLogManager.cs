/*
 * Records user activity as comma-free text rows in a per-user log file and hands that file to a
 * UsageLogDeliverer for mailing. The static constructor calls init, which under a class lock runs
 * enableLog once; setLogger then builds the file path, creates the deliverer and, when it has an
 * analytics configuration, the usage logger with its file handler. logActivity always updates the
 * usage counters but writes a record only after that logger exists. _usageLogger and
 * _usageLogDeliverer are the shared state every other method reads.
 */
using ikvm.@internal;
using ikvm.runtime;

namespace com.daltedor.sharepoint.sidebar.logging
{
	
	public class UsageLogManager : global::java.lang.Object
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void ClassInit() {}
        
        /// <summary>
        /// Diagnostic logger for this class's own failures, separate from the usage logger that
        /// writes the activity rows.
        /// </summary>
        private static global::java.util.logging.Logger Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<UsageLogManager>.Value.getName(), UsageLogManager.getCallerID());
        
        /// <summary>
        /// Registry preference key holding the per-user GUID that makes the log file name unique.
        /// </summary>
        private const global::System.String USAGE_LOG_UNIQUE_PER_USER_ID = "UsageLogUniqueIdPerInstallationPerUser";
        
        internal const global::System.String USAGE_LOGGER_NAME = "UsageInformation";
        
        internal static global::java.util.logging.Logger _usageLogger;
        
        internal static global::com.daltedor.sharepoint.sidebar.logging.UsageLogDeliverer _usageLogDeliverer;
        
        private static global::System.Boolean _init;
        
        public static void init()
        {
            // Locking on the class literal makes concurrent init calls wait, so the logger and
            // file handler are built once; _init is set even if setLogger failed, so a later call
            // does not retry.
            lock (global::ikvm.@internal.ClassLiteral<UsageLogManager>.Value)
            {
                if (!UsageLogManager._init)
                {
                    UsageLogManager.enableLog();
                    UsageLogManager._init = true;
                }
            }
        }
        
        public static void logActivity(global::com.daltedor.configurations.UsageInfo usageInfo, global::System.String location, global::System.String spUser, global::System.String documentName, global::System.String searchTerm)
        {
            // Counters are incremented before the logger check, so activity is still counted when
            // file logging is off.
            global::com.daltedor.configurations.UsageConfiguration.Increment(usageInfo);
            // A null logger means setup did not finish or found no analytics configuration; the
            // event is then not written to the file.
            if (UsageLogManager._usageLogger == null)
                return;
            UsageLogRecord record = UsageLogManager.createUsageLogRecord(usageInfo.ToString(), location, documentName, spUser, searchTerm);
            UsageLogManager._usageLogger.log(record);
        }
        
        public static void sendMail()
        {
            if (UsageLogManager._usageLogDeliverer != null)
            {
                UsageLogManager._usageLogDeliverer.openMailWithLogs();
            }
        }
        
        private static void enableLog()
        {
            UsageLogManager.setLogger();
            // Automatic sending is scheduled only after setLogger, because the deliverer is
            // created there.
            if (UsageLogManager._usageLogDeliverer != null)
                UsageLogManager._usageLogDeliverer.scheduleAutomaticalSending();
        }
        
        private static UsageLogRecord createUsageLogRecord(global::System.String message, global::System.String location, global::System.String documentName, global::System.String spUser, global::System.String searchTerm)
        {
            // No null check on the deliverer is needed here, because logActivity calls this only
            // when _usageLogger exists, and setLogger creates the logger only after the deliverer.
            // Unless full names are allowed, the document name is replaced by the result of
            // getFileExtensionIfExists.
            if (!UsageLogManager._usageLogDeliverer.getLoggingConfiguration().isLogFullDocsName())
            {
                documentName = com.daltedor.common.JFileUtil.getFileExtensionIfExists(documentName);
            }
            global::System.String userName = global::java.lang.System.getProperty("user.name");
            try
            {
                global::System.String userDomainName = global::java.lang.System.getenv("USERDOMAIN");
                if (com.daltedor.common.JTextUtil.notEmpty(userDomainName))
                    userName = new global::java.lang.StringBuilder(global::java.lang.String.valueOf((global::System.Object)userDomainName)).append("\\").append(
                        userName).toString();
            }
            catch (global::System.Exception)
            {
            }
            // The formatter writes comma-separated output, so commas inside any field would shift
            // the columns; each field has them replaced by spaces.
            message = replaceCSVCharacters(message);
            userName = replaceCSVCharacters(userName);
            spUser = replaceCSVCharacters(spUser);
            location = replaceCSVCharacters(location);
            documentName = replaceCSVCharacters(documentName);
            searchTerm = replaceCSVCharacters(searchTerm);
            return new UsageLogRecord(global::java.util.logging.Level.ALL, message, userName, spUser, location, documentName, searchTerm);
        }
        
        private static void setLogger()
        {
            try
            {
                global::java.util.Properties properties = global::com.daltedor.common.JConfigUtils.loadProperties(global::ikvm.@internal.ClassLiteral<UsageLogManager>.Value, "/usageInformationLogger.properties");
                global::System.String folderName = "Daltedor Usage Logs";
                global::System.Boolean defaultStoreInRoamingProfile = !global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW;
                // The roaming-profile setting defaults to true unless running in an embedded
                // window. If it is true, logs go under the platform instance location; otherwise
                // they go under the user OSGi location.
                global::System.String rootDir = !global::com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().getStoreUsageLogsInRoamingProfile().isTrue(defaultStoreInRoamingProfile) ? com.daltedor.common.JFileUtil.getUserOSGILocation() : global::org.eclipse.core.runtime.Platform.getLocation().toOSString();
                global::java.io.File locationFile = new global::java.io.File(rootDir + '/' + folderName);
                // mkdir's result is ignored, so an existing folder is fine.
                locationFile.mkdir();
                global::com.daltedor.common.win32.prefs.IPreferences preferences = com.daltedor.common.win32.prefs.RegistryPreferences.DefaultImpl;
                global::System.String profileUniqueId = preferences.get(global::com.daltedor.sharepoint.sidebar.logging.UsageLogManager.USAGE_LOG_UNIQUE_PER_USER_ID, "");
                // The GUID is created once per user and persisted, so later sessions reuse the
                // same file name.
                if (com.daltedor.common.JTextUtil.IsNullOrEmpty(profileUniqueId))
                {
                    profileUniqueId = com.daltedor.utils.Utils.createNewGuid();
                    preferences.put(global::com.daltedor.sharepoint.sidebar.logging.UsageLogManager.USAGE_LOG_UNIQUE_PER_USER_ID, profileUniqueId);
                }
                // For example, Name "usage", GUID g, BeforeExtension "0" and Extension "log" give
                // rootDir/Daltedor Usage Logs/usage_g.0.log.
                global::System.String filePath = rootDir + '/' + folderName + '/' + new global::java.lang.StringBuilder().append(properties.getProperty("Name")).append("_").append(
                    profileUniqueId).append(".").append(global::java.lang.String.instancehelper_toString(properties.getProperty("BeforeExtension"))).append(".").append(
                    properties.getProperty("Extension")).toString();
                UsageLogManager._usageLogDeliverer = new global::com.daltedor.sharepoint.sidebar.logging.UsageLogDeliverer(filePath);
                global::com.daltedor.sharepoint.sidebar.logging.AnalyticsConfiguration analyticsConfiguration = UsageLogManager._usageLogDeliverer.getLoggingConfiguration();
                // A null configuration leaves _usageLogger null, which turns logging off.
                if (analyticsConfiguration != null)
                {
                    UsageLogManager._usageLogger = global::java.util.logging.Logger.getLogger(global::com.daltedor.sharepoint.sidebar.logging.UsageLogManager.USAGE_LOGGER_NAME, UsageLogManager.getCallerID());
                    // Parent handlers are turned off so usage rows reach only this file and not
                    // the application's regular log handlers.
                    UsageLogManager._usageLogger.setUseParentHandlers(false);
                    // The ALL level lets the records, which are created at Level.ALL, pass the
                    // logger's level check.
                    UsageLogManager._usageLogger.setLevel(global::java.util.logging.Level.ALL);
                    // BytesLimit, FileLimit and Append come from the properties resource; a value
                    // that is not a number throws NumberFormatException, which the catch below
                    // only logs.
                    global::java.util.logging.FileHandler fileHandler = new global::java.util.logging.FileHandler(filePath, global::java.lang.Integer.parseInt(global::java.lang.Object.instancehelper_toString(((global::java.util.Hashtable)properties).get("BytesLimit"))), global::java.lang.Integer.parseInt(
                        global::java.lang.Object.instancehelper_toString(((global::java.util.Hashtable)properties).get("FileLimit"))), global::java.lang.Boolean.parseBoolean(global::java.lang.Object.instancehelper_toString(((global::java.util.Hashtable)properties).get(
                        "Append"))));
                    fileHandler.setFormatter(new global::com.daltedor.sharepoint.sidebar.logging.CSVUsageRecordFormatter());
                    ((global::java.util.logging.StreamHandler)fileHandler).setEncoding("UTF-8");
                    UsageLogManager._usageLogger.addHandler(fileHandler);
                }
            }
            catch (global::java.lang.NumberFormatException ex)
            {
                UsageLogManager.Log.log(global::java.util.logging.Level.SEVERE, "", ex);
            }
            catch (global::java.io.IOException ex)
            {
                UsageLogManager.Log.log(global::java.util.logging.Level.SEVERE, "", ex);
            }
        }
        
        /// <summary>
        /// Example: "a,b" becomes "a b". Null stays null, so missing fields remain null in the
        /// record.
        /// </summary>
        private static global::System.String replaceCSVCharacters(global::System.String str)
        {
            if (str != null)
            {
                return str.Replace(',', ' ');
            }
            return null;
        }
        
        public UsageLogManager() : 
                base()
        {
        }
        
        internal static global::ikvm.@internal.CallerID getCallerID()
        {
            // The CallerID is created lazily; the static Log field initializer calls this before
            // the callerID field is set.
            if (callerID == null)
                callerID = new CallerIDImpl();
            return callerID;
        }
        
        private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
        {
            
            internal CallerIDImpl()
            {
            }
        }
        
        static UsageLogManager()
        {
            init();
        }
        
        private static void disableLog()
        {
            // Clearing the logger first makes logActivity stop writing at once; automatic sending
            // is then cancelled before the deliverer is dropped.
            UsageLogManager._usageLogger = null;
            if (UsageLogManager._usageLogDeliverer != null)
            {
                UsageLogManager._usageLogDeliverer.CancelAutomaticSending();
            }
            UsageLogManager._usageLogDeliverer = null;
        }
        
        public static global::java.util.logging.Logger getUsageLogger()
        {
            return UsageLogManager._usageLogger;
        }
        
        public static global::System.Boolean enabled()
        {
            // Logging counts as enabled only when setLogger created the usage logger.
            return UsageLogManager._usageLogger != null;
        }
        
        private static ikvm.@internal.CallerID callerID;
    }
}
