/*
 * Configures the Eclipse RCP workbench for the sidebar host. It supplies each window's advisor and
 * the initial perspective, and picks a theme during initialization. After startup it may stop an
 * SDK bundle, installs shared services and starts the embedded-window listeners. The base
 * workbench opens windows only when the host is not embedded, and shutdown goes ahead only once
 * ProcessUtils reports that it is shutting down. The static Log field is built with a lazily
 * created caller id.
 */
namespace com.daltedor.sharepoint.sidebar.rcphost
{
    #region Imports

    using com.daltedor.common;
    using com.daltedor.configurations;
    using java.util.logging;
    using org.eclipse.ui.application;
    using System;

    #endregion Imports

    #region Type ApplicationWorkbenchAdvisor

    /// <summary>
    /// Defines a custom application WorkbenchAdvisor.
    /// </summary>
    public class ApplicationWorkbenchAdvisor : WorkbenchAdvisor
    {
        #region Properties
        /// <summary>
        /// The log.
        /// </summary>
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<ApplicationWorkbenchAdvisor>.Value.getName(), GetCallerId());

        /// <summary>
        /// The caller id used when creating the log.
        /// </summary>
        private static ikvm.@internal.CallerID callerId;

        /// <summary>
        /// The id of the perspective.
        /// </summary>
        private const String PERSPECTIVE_ID = "com.daltedor.sharepoint.sidebar.rcphost.perspective";
        #endregion Properties
        #region Constructors

        /// <summary>
        /// Initializes a new instance of class ApplicationWorkbenchAdvisor.
        /// </summary>
        public ApplicationWorkbenchAdvisor()
        {
        }
        #endregion Constructors

        #region Methods

        /*
* @see org.eclipse.ui.application.WorkbenchAdvisor#createWorkbenchWindowAdvisor
*/
        public  override WorkbenchWindowAdvisor createWorkbenchWindowAdvisor(IWorkbenchWindowConfigurer configurer)
        {
            // Each workbench window gets its own window advisor, bound to that window's
            // configurer.
            return new ApplicationWorkbenchWindowAdvisor(configurer);
        }

        /// <summary>
        /// The workbench asks for this id to choose the perspective its first window opens with.
        /// </summary>
        public  override String getInitialWindowPerspectiveId()
        {
            return PERSPECTIVE_ID;
        }

        /*
* @see org.eclipse.ui.application.WorkbenchAdvisor#initialize
*/
        public  override void initialize(IWorkbenchConfigurer configurer)
        {
            base.initialize(configurer);
            // The workbench keeps running after its last window closes, and workbench state is
            // saved and restored between sessions.
            configurer.setExitOnLastWindowClose(false);
            configurer.setSaveAndRestore(true);
            // High contrast is checked first, so it wins even when dark mode is also on, and light
            // is the fallback. The theme file is resolved relative to this class.
            if (JUIUtil.isHighContrast())
            {
                JUIUtil.setApplicationTheme(java.lang.Object.instancehelper_getClass(this), @"highcontrast.theme");
            }
            else if (JUIUtil.IsDarkMode())
            {
                JUIUtil.setApplicationTheme(java.lang.Object.instancehelper_getClass(this), @"dark.theme");
            }
            else
            {
                JUIUtil.setApplicationTheme(java.lang.Object.instancehelper_getClass(this), @"light.theme");
            }
        }

        public  override void postStartup()
        {
            org.osgi.framework.Bundle bundle = org.eclipse.core.runtime.Platform.getBundle("com.obvaro.sdk");
            // Nothing is stopped when the SDK bundle is not installed. If stopping it fails, the
            // error is logged and startup continues.
            if (bundle != null)
            {
                if (!JUIUtil.showEnterpriseContent())
                {
                    Log.log(java.util.logging.Level.WARNING, "Disabling SDK plugin for free edition");
                    try
                    {
                        bundle.stop();
                    }
                    catch (System.Exception e)
                    {
                        System.Exception ex = e;
                        Log.log(java.util.logging.Level.SEVERE, "Failed to disable sdk plugin", ex);
                    }
                }
            }
            // The shared services are there before the add-in can reach the engine.
            com.daltedor.sharepoint.sidebar.services.ServiceRegistrationHelper.installGlobalServices();
            // Both listener calls share one try, so if startListening throws, startMainListener is
            // never called. The failure is logged rather than aborting startup.
            if (JUIUtil.EMBEDDED_WINDOW)
            {
                try
                {
                    SideBarViewPart.getApplicationListener().startListening();
                    SideBarViewPart.getApplicationListener().startMainListener();
                }
                catch (System.Exception e)
                {
                    System.Exception ex = e;
                    Log.log(java.util.logging.Level.SEVERE, "Failed starting embedded listener", ex);
                }
            }
        }

        public  override bool preShutdown()
        {
            // This exception only records the call stack of the shutdown request in the FINE log
            // entry and is never thrown.
            java.lang.Exception throwable = new java.lang.Exception("Stack");
            Log.log(java.util.logging.Level.FINE, "Shutting down.", throwable);
            // Returning false vetoes the shutdown, so the workbench closes only while ProcessUtils
            // reports a shutdown in progress.
            return ProcessUtils.isShuttingDown().booleanValue();
        }

        public  override bool openWindows()
        {
            IWorkbenchConfigurer workbenchConfigurer = this.getWorkbenchConfigurer();
            workbenchConfigurer.getWorkbench();
            // Embedded mode skips opening workbench windows. Outside it, an error from the base
            // call is logged and swallowed.
            if (!JUIUtil.EMBEDDED_WINDOW)
            {
                try
                {
                    base.openWindows();
                }
                catch (System.Exception e)
                {
                    System.Exception ex = e;
                    Log.log(java.util.logging.Level.SEVERE, "Failed opening windows", ex);
                }
            }
            // Theme colors are set up after any windows are opened, and only when the theme color
            // setting is true.
            if (((BaseConfigurationElement)SidebarConfiguration.UseThemeColor).isTrue())
            {
                Constants.initThemeColors();
            }
            // Startup always continues, even when opening windows failed or was skipped.
            return true;
        }

        /// <summary>
        /// Gets the caller id of this type, creating it on first use.
        /// </summary>
        internal static ikvm.@internal.CallerID GetCallerId()
        {
            // Log's initializer calls this during static initialization, before callerId's
            // declaration is reached. That field has no initializer, so the instance created here
            // is kept.
            if (callerId == null)
            {
                callerId = new CallerIdImpl();
            }
            return callerId;
        }
        #endregion Methods

        #region Nested Types

        /// <summary>
        /// The caller id of this type.
        /// </summary>
        private sealed class CallerIdImpl : ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
        #endregion Nested Types
    }
    #endregion Type ApplicationWorkbenchAdvisor
}
