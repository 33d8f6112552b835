/*
 * Starts the application: run reads command-line flags into static fields and routes
 * java.util.logging records into the plug-in's Eclipse log. It then creates the SWT display, with
 * handle tracking when debugging, runs the workbench until it closes, and turns its result into a
 * platform exit code. The static getters return the command-line values only after run has
 * processed the arguments.
 */
using System;
using com.daltedor.common;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.swt.tools.@internal;
using org.eclipse.ui;

using IPlatformRunnable = org.eclipse.core.runtime.IPlatformRunnable;

namespace com.daltedor.sharepoint.sidebar.rcphost
{
    public class Application : java.lang.Object, IPlatformRunnable
    {
        internal static Logger _log;
        public const string PLUGIN_ID = "SharePointIntegratorForLotusNotes";
        private static bool _startMinimized;
        /// <summary>
        /// Stays 0 unless "-parent" is followed by another argument.
        /// </summary>
        private static long _embeddedParentPid = 0;
        private static bool _debugHandles;
        /// <summary>
        /// Static, so initLogging attaches at most one handler to the root logger per process.
        /// </summary>
        private static Handler _logHandler;

        public static Logger Log
        {
            get { return _log; }
        }

        private class LogHandler : Handler
        {
            /// <summary>
            /// Compares by intValue: SEVERE maps to ERROR, WARNING to WARNING, and every other
            /// level, INFO and FINE included, maps to INFO.
            /// </summary>
            private int getSeverity(Level level)
            {
                if (level.intValue() == Level.SEVERE.intValue())
                    return IStatus.ERROR;
                if (level.intValue() == Level.WARNING.intValue())
                    return IStatus.WARNING;
                return IStatus.INFO;
            }

            internal LogHandler()
            {
            }

            public override void close()
            {
            }

            public override void flush()
            {
            }

            public override void publish(LogRecord record)
            { 
                String message = record.getMessage();
                Exception Err = record.getThrown();
                org.eclipse.core.runtime.Status status;
                // The record's source class name becomes the status plug-in id, with PLUGIN_ID as
                // the default passed to valOrDefault.
                String pluginName = JTextUtil.valOrDefault(record.getSourceClassName(), Application.PLUGIN_ID);
                int severity = getSeverity(record.getLevel());
                if (Err != null)
                    status = new org.eclipse.core.runtime.Status(severity, pluginName, 0, message, Err);
                else
                    status = new org.eclipse.core.runtime.Status(severity, pluginName, 0, message, (Exception)null);

                // If the Activator is not started or has no log, the status is built and then
                // dropped.
                if (Activator.getDefault() != null && Activator.getDefault().getLog() != null)
                    Activator.getDefault().getLog().log(status);
            }
        }

        static Application()
        {
            _log = Logger.getLogger(typeof(Application).FullName);
        }

        public static bool isStartMinimized()
        {
            return _startMinimized;
        }

        public static long getEmbeddedParentPid()
        {
            return _embeddedParentPid;
        }

        public virtual object run(object args)
        {
            java.lang.System.@out.println("Running application!!!");
            // Must run before the display is created, because _debugHandles decides whether
            // DeviceData tracking is turned on.
            processCommandLine();

            initLogging();

            DeviceData data = null;
            if (_debugHandles)
            {
                data = new DeviceData();
                data.tracking = true;
            }

            Display display = com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.createDisplay(data);

            Sleak sleak;
            if (_debugHandles)
            {
                sleak = new Sleak();
                sleak.open();
            }
            try
            {
                // Blocks until the workbench closes. RETURN_RESTART becomes EXIT_RESTART; any
                // other code, such as 0, is logged as "EXIT (0)" and becomes EXIT_OK.
                int returnCode = PlatformUI.createAndRunWorkbench(display, new ApplicationWorkbenchAdvisor());
                if (returnCode == PlatformUI.RETURN_RESTART)
                {
                    _log.log(Level.FINE, "createAndRunWorkbench requests RESTART");
                    return IPlatformRunnable.EXIT_RESTART;
                }
                _log.log(Level.FINE, JTextUtil.format("createAndRunWorkbench requests EXIT ({0})", new object[] { java.lang.Integer.valueOf(returnCode) }));
                return IPlatformRunnable.EXIT_OK;
            }
            finally
            {
                // The finally block disposes the display after either return and also when the
                // workbench throws.
                _log.log(Level.FINE, "Disposing display.");
                display.dispose();
            }
        }

        private static void processCommandLine()
        {
            String[] args = Platform.getCommandLineArgs();
            // Flags are matched ignoring case, and a repeated flag keeps its last value. For
            // example, "-Parent 1234" sets the pid to 1234. A non-numeric value makes parseLong
            // throw out of run, and a trailing "-parent" is ignored.
            for (int i = 0; i < args.Length; ++i)
            {
                if (string.Equals(args[i], "-minimized", StringComparison.OrdinalIgnoreCase))
                {
                    _startMinimized = true;
                }

                if (string.Equals(args[i], "-parent", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                {
                    _embeddedParentPid = java.lang.Long.parseLong(args[i + 1]);
                }

                if (string.Equals(args[i], "-debugHandles", StringComparison.OrdinalIgnoreCase))
                {
                    _debugHandles = true;
                }
            }
            // Set after every scan, whatever flags were given.
            JUIUtil.STANDALONE_WINDOW = true;
        }

        private static void initLogging()
        {
            LogUtils.initEclipseLogFileLocation();

            if (_logHandler == null)
            {
                try
                {
                    _logHandler = new LogHandler();
                    _logHandler.setFormatter(new SimpleFormatter());
                    // Attached to the root logger "", so records from every logger reach the
                    // Eclipse log.
                    Logger.getLogger("").addHandler(_logHandler);
                }
                catch (Exception e)
                {
                    // If the failure comes after the assignment, _logHandler stays non-null, so
                    // later calls do not try to attach it again.
                    _log.log(Level.SEVERE, "Cannot attach FileHandler to a logger", e);
                }
            }
        }
    }
}
