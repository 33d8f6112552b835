/*
 * Formats method-call records and stack traces onto java.util.logging loggers, passes errors on to
 * two other logger types, and works out where the platform log file lives. The LogMethod helpers
 * build text of the form "Call Method name(a, b) status" only when the level is enabled, then
 * flush the handlers attached to that logger. The log location is cached in a static field. The
 * first call to getEclipseLogFileLocation fills it, and in standalone-window mode also points the
 * framework log service at a framework.log file under the user location. Later calls return the
 * cached value.
 */
using System;
using org.eclipse.core.runtime;
using org.osgi.framework;
using java.util.logging;
using java.lang.reflect;
using com.daltedor.utils.log;
using Logger = java.util.logging.Logger;


namespace com.daltedor.common
{
    /// <summary>
    /// Logs related functions.
    /// </summary>
    public class LogUtils
    {

        /// <summary>
        /// Class-own logger, used only by relocateEclipseLog to report failures.
        /// </summary>
        private static readonly Logger Log = Logger.getLogger(typeof(LogUtils).FullName);

        /// <summary>
        /// Null until initEclipseLogFileLocation first runs; relocateEclipseLog may then replace
        /// the value it set.
        /// </summary>
        private static IPath _eclipseLogFileLocation;

        public static void LogMethodFailure(Logger log, string methodName, params object[] methodArguments)
        {
            // SEVERE with status "failed", so the record ends with ") failed".
            LogUtils.LogMethod(log, java.util.logging.Level.SEVERE, methodName, "failed", methodArguments);
        }

        public static void WarnMethod(Logger log, string methodName, params object[] methodArguments)
        {
            LogUtils.LogMethod(log, java.util.logging.Level.WARNING, methodName, "", methodArguments);
        }

        public static void LogMethodInfo(Logger log, string methodName, params object[] methodArguments)
        {
            // FINE level with an empty status, so the record ends with ") ".
            LogUtils.LogMethod(log, java.util.logging.Level.FINE, methodName, "", methodArguments);
        }

        public static void LogMethod(Logger log, java.util.logging.Level logLevel, string methodName, string methodStatus, params object[] methodArguments)
        {
            // All string building is skipped when the level is disabled, so calls at a filtered
            // level cost little.
            if (log.isLoggable(logLevel))
            {
                java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
                stringBuffer.append(new java.lang.StringBuilder().append("Call Method ").append(methodName).toString());
                stringBuffer.append("(");
                // A null argument array yields "Call Method name() " plus the status.
                if (methodArguments != null)
                {
                    object argument = null;
                    for (int i = 0; i < methodArguments.Length; i++)
                    {
                        // A separator goes before every argument except the first.
                        if (i != 0)
                        {
                            stringBuffer.append(", ");
                        }
                        argument = methodArguments[i];
                        if (argument == null)
                        {
                            // Null arguments get a placeholder so their position stays visible:
                            // arguments ("a", null) to LogMethodFailure with name m give "Call
                            // Method m(a, [NULL]) failed".
                            argument = "[NULL]";
                        }
                        stringBuffer.append(argument);
                    }
                }
                stringBuffer.append(new java.lang.StringBuilder().append(") ").append(methodStatus).toString());
                log.log(logLevel, stringBuffer.toString());
                // Flushes right after each record so it reaches the handlers' outputs at once.
                LogUtils.flush(log);
            }
        }

        public static void logStack(Logger log)
        {
            LogUtils.logStack(log, java.util.logging.Level.SEVERE);
        }

        public static void logStack(Logger log, java.util.logging.Level level)
        {
            if (log.isLoggable(level))
            {
                // A throwable created here captures the current call stack without being thrown.
                java.lang.Exception ex = new java.lang.Exception();
                java.lang.Throwable.instancehelper_fillInStackTrace(ex);
                java.lang.StackTraceElement[] stackTrace = java.lang.Throwable.instancehelper_getStackTrace(ex);
                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
                // Starts at 1 to drop frame 0, which is this method itself; a call through the
                // one-argument overload still leaves that overload's frame in the output.
                for (int i = 1; i < stackTrace.Length; i++)
                {
                    java.lang.StackTraceElement stackTraceElement = stackTrace[i];
                    // Each frame becomes one line of the form "Class . method():line".
                    stringBuilder.append(JTextUtil.format("{0} . {1}():{2}", new object[]
                    {
                        stackTraceElement.getClassName(),
                        stackTraceElement.getMethodName(),
                        java.lang.Integer.valueOf(stackTraceElement.getLineNumber())
                    }));
                    stringBuilder.append(JTextUtil.NewLine);
                }
                log.log(level, stringBuilder.toString());
            }
        }

        public static void flush(Logger log)
        {
            // Covers only handlers attached directly to this logger; parent loggers' handlers are
            // not flushed.
            java.util.logging.Handler[] handlers = log.getHandlers();
            int count = handlers.Length;
            for (int i = 0; i < count; i++)
            {
                java.util.logging.Handler handler = handlers[i];
                handler.flush();
            }
        }

        private static void relocateEclipseLog()
        {
            ServiceReference serviceReference = null;
            BundleContext bundleContext = null;
            try
            {
                // The bundle context is fetched by reflection; if the runtime bundle class lacks
                // getBundleContext, the NoSuchMethodException is logged at info level only.
                Bundle bundle = Activator.getDefault().getBundle();
                Method method = java.lang.Object.instancehelper_getClass(bundle).getMethod("getBundleContext", new java.lang.Class[0]);
                if (method != null)
                {
                    bundleContext = (BundleContext)method.invoke(bundle, new object[0]);
                }
                if (bundleContext != null)
                {
                    // Looks up the framework log service by its class name.
                    serviceReference = bundleContext.getServiceReference(ikvm.@internal.ClassLiteral<org.eclipse.osgi.framework.log.FrameworkLog>.Value.getName());
                    if (serviceReference != null)
                    {
                        org.eclipse.osgi.framework.log.FrameworkLog serviceObject = (org.eclipse.osgi.framework.log.FrameworkLog)bundleContext.getService(serviceReference);
                        Path path = new Path(Platform.getUserLocation().getURL().getPath());
                        // Creates the user location directory if it is missing, so the log file
                        // can be created in it.
                        if (!path.toFile().exists())
                        {
                            path.toFile().mkdirs();
                        }
                        IPath path2 = path.addTrailingSeparator().append("framework.log");
                        try
                        {
                            // The true flag asks the service to append. The cached path changes to
                            // framework.log only if this succeeds; on IOException it keeps the
                            // .metadata/.log path.
                            serviceObject.setFile(path2.toFile(), true);
                            LogUtils._eclipseLogFileLocation = path2;
                        }
                        catch (java.io.IOException ex)
                        {
                            Log.severe(java.lang.Throwable.instancehelper_getMessage(ex));
                        }
                    }
                }
            }
            catch (java.lang.NoSuchMethodException ex)
            {
                Log.info(java.lang.Throwable.instancehelper_getMessage(ex));
            }
            catch (Exception ex)
            {
                Log.severe(java.lang.Throwable.instancehelper_getMessage(ex));
            }
            finally
            {
                // Releases the service once a reference was obtained, whatever happened in
                // between.
                if (bundleContext != null && serviceReference != null)
                {
                    bundleContext.ungetService(serviceReference);
                }
            }
        }

        public static void logError(ILogger log, Exception ex, string msg, params object[] @params)
        {
            log.Error(ex, msg, @params);
        }

        public static void logError(com.daltedor.usagelogs.MixpanelLogger log, string endpoint, Exception ex, string msg, params object[] @params)
        {
            // Passes the endpoint along with the error to the tracking logger.
            log.TrackError(endpoint, ex, msg, @params);
        }

        public static void logError(ILogger log, string msg, params object[] @params)
        {
            // The cast selects the exception-taking overload, so the error is logged with no
            // exception.
            LogUtils.logError(log, (Exception)null, msg, @params);
        }

        public static IPath getEclipseLogFileLocation()
        {
            // Fills the cache first, which on the first call may relocate the framework log.
            LogUtils.initEclipseLogFileLocation();
            return LogUtils._eclipseLogFileLocation;
        }

        public static void initEclipseLogFileLocation()
        {
            // The early return makes initialization run once; later calls keep whatever path is
            // cached.
            if (LogUtils._eclipseLogFileLocation != null)
            {
                return;
            }
            if (JUIUtil.STANDALONE_WINDOW)
            {
                // In standalone mode the default is .metadata/.log under the user location;
                // relocateEclipseLog may then replace it.
                LogUtils._eclipseLogFileLocation = new Path(new java.lang.StringBuilder().append(Platform.getUserLocation().getURL().getPath()).append('/').append(".metadata/.log").toString());
                LogUtils.relocateEclipseLog();
            }
            else
            {
                // Otherwise the path is logs/trace-log-0.xml under the platform instance location,
                // and no relocation happens.
                LogUtils._eclipseLogFileLocation = Platform.getLocation().append("logs/trace-log-0.xml");
            }
        }

        public LogUtils()
        {
        }
    }

}
