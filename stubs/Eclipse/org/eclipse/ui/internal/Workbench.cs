// Stand-in for org.eclipse.ui.internal.Workbench (the Eclipse workbench): the workbench: runs the advisor's lifecycle and the display's event loop, opens windows and holds the preference pages and services
using System.Collections.Generic;
using org.eclipse.core.runtime;
using org.eclipse.jface.preference;
using org.eclipse.swt.widgets;
using org.eclipse.ui.application;

namespace org.eclipse.ui.@internal
{
    public sealed class Workbench : java.lang.Object, IWorkbench
    {
        private static Workbench instance;

        private readonly Display display;
        private readonly WorkbenchAdvisor advisor;
        private readonly WorkbenchConfigurer configurer;
        private readonly List<WorkbenchWindow> windows = new List<WorkbenchWindow>();
        private readonly ListenerList windowListeners = new ListenerList();
        private readonly ListenerList workbenchListeners = new ListenerList();
        private readonly Dictionary<java.lang.Class, object> services = new Dictionary<java.lang.Class, object>();
        private readonly Dictionary<string, org.eclipse.core.commands.IHandler> handlers = new Dictionary<string, org.eclipse.core.commands.IHandler>();
        private PreferenceManager preferenceManager;
        private IPreferenceStore preferenceStore;
        private bool running, closing;
        private int returnCode = PlatformUI.RETURN_OK;
        private WorkbenchWindow activeWindow;

        private Workbench(Display display, WorkbenchAdvisor advisor)
        {
            this.display = display;
            this.advisor = advisor;
            configurer = new WorkbenchConfigurer(this);
            services[java.lang.Class.forType(typeof(org.eclipse.ui.keys.IBindingService))] = new org.eclipse.ui.@internal.keys.BindingService();
            services[java.lang.Class.forType(typeof(org.eclipse.ui.contexts.IContextService))] = new org.eclipse.ui.@internal.contexts.ContextService();
        org.eclipse.e4.ui.css.swt.@internal.theme.ThemeEngineManager.register();
        }

        public static Workbench getInstance() => instance;

        internal IWorkbenchConfigurer getConfigurer() => configurer;

        internal WorkbenchAdvisor getAdvisor() => advisor;

        internal bool isRunning() => running;

        /// <summary>Runs the advisor's start-up, opens the windows and dispatches events until the workbench closes.</summary>
        internal static int createAndRunWorkbench(Display display, WorkbenchAdvisor advisor)
        {
            var workbench = new Workbench(display, advisor);
            instance = workbench;
            try { return workbench.runUI(); }
            finally { instance = null; }
        }

        private int runUI()
        {
            advisor.internalBasicInitialize(configurer);
            advisor.initialize(configurer);
            advisor.preStartup();
            running = true;
            if (!advisor.openWindows())
            {
                running = false;
                return PlatformUI.RETURN_UNSTARTABLE;
            }
            advisor.postStartup();
            while (!closing && !display.isDisposed())
            {
                try
                {
                    if (!display.readAndDispatch()) advisor.eventLoopIdle(display);
                }
                catch (global::System.Exception e)
                {
                    advisor.eventLoopException(e);
                }
            }
            running = false;
            return returnCode;
        }

        public bool close() => close(PlatformUI.RETURN_OK, false);

        /// <summary>Asks the advisor and listeners, closes the windows and ends the event loop.</summary>
        private bool close(int code, bool force)
        {
            if (closing) return true;
            if (!force && !advisor.preShutdown()) return false;
            foreach (IWorkbenchListener l in workbenchListeners.getListeners())
                if (!l.preShutdown(this, force) && !force) return false;
            closing = true;
            returnCode = code;
            foreach (WorkbenchWindow w in windows.ToArray()) w.hardClose();
            foreach (IWorkbenchListener l in workbenchListeners.getListeners()) l.postShutdown(this);
            advisor.postShutdown();
            if (preferenceStore is IPersistentPreferenceStore p && p.needsSaving()) p.save();
            if (!display.isDisposed()) display.wake();
            return true;
        }

        public bool isClosing() => closing;

        public Display getDisplay() => display;

        public IWorkbenchWindow getActiveWorkbenchWindow()
        {
            if (activeWindow != null && windows.Contains(activeWindow)) return activeWindow;
            return windows.Count > 0 ? windows[windows.Count - 1] : null;
        }

        internal void setActiveWindow(WorkbenchWindow window)
        {
            if (activeWindow == window) return;
            WorkbenchWindow old = activeWindow;
            activeWindow = window;
            if (old != null) foreach (IWindowListener l in windowListeners.getListeners()) l.windowDeactivated(old);
            if (window != null) foreach (IWindowListener l in windowListeners.getListeners()) l.windowActivated(window);
        }

        public IWorkbenchWindow[] getWorkbenchWindows() => windows.ToArray();

        public int getWorkbenchWindowCount() => windows.Count;

        public IWorkbenchWindow openWorkbenchWindow(org.eclipse.core.runtime.IAdaptable input) => openWorkbenchWindow(advisor.getInitialWindowPerspectiveId(), input);

        /// <summary>Creates a window (through the window advisor), gives it a page on the perspective and opens it.</summary>
        public IWorkbenchWindow openWorkbenchWindow(string perspectiveId, org.eclipse.core.runtime.IAdaptable input)
        {
            var window = new WorkbenchWindow(this, windows.Count + 1);
            windows.Add(window);
            try
            {
                window.create(perspectiveId, input);
                window.open();
            }
            catch (global::System.Exception)
            {
                windows.Remove(window);
                window.hardClose();
                throw;
            }
            setActiveWindow(window);
            foreach (IWindowListener l in windowListeners.getListeners()) l.windowOpened(window);
            return window;
        }

        /// <summary>Forgets a closed window; the last one ends the workbench when the configurer says so.</summary>
        internal void windowClosed(WorkbenchWindow window)
        {
            if (!windows.Remove(window)) return;
            if (activeWindow == window) activeWindow = null;
            foreach (IWindowListener l in windowListeners.getListeners()) l.windowClosed(window);
            if (windows.Count == 0 && configurer.getExitOnLastWindowClose() && !closing) close();
        }

        public void addWindowListener(IWindowListener listener) => windowListeners.add(listener);
        public void addWorkbenchListener(IWorkbenchListener listener) => workbenchListeners.add(listener);
        public void removeWorkbenchListener(IWorkbenchListener listener) => workbenchListeners.remove(listener);

        public IPreferenceStore getPreferenceStore() => preferenceStore ?? (preferenceStore = PlatformUI.getPreferenceStore());

        /// <summary>The preference pages contributed to org.eclipse.ui.preferencePages, placed under their categories.</summary>
        public PreferenceManager getPreferenceManager()
        {
            if (preferenceManager != null) return preferenceManager;
            preferenceManager = new PreferenceManager('/');
            var nodes = new List<KeyValuePair<string, WorkbenchPreferenceNode>>();
            IExtensionRegistry registry = Platform.getExtensionRegistry();
            if (registry != null)
                foreach (IConfigurationElement element in registry.getConfigurationElementsFor("org.eclipse.ui.preferencePages"))
                    if (element.getName() == "page" && element.getAttribute("id") != null)
                        nodes.Add(new KeyValuePair<string, WorkbenchPreferenceNode>(element.getAttribute("category"), new WorkbenchPreferenceNode(element, this)));
            foreach (var n in nodes)
            {
                IPreferenceNode parent = n.Key == null ? null : findNode(nodes, n.Key);
                if (parent != null) parent.add(n.Value);
                else preferenceManager.addToRoot(n.Value);
            }
            return preferenceManager;
        }

        private static IPreferenceNode findNode(List<KeyValuePair<string, WorkbenchPreferenceNode>> nodes, string categoryPath)
        {
            string id = categoryPath.Substring(categoryPath.LastIndexOf('/') + 1);
            return nodes.Find(n => n.Value.getId() == id).Value;
        }

        /// <summary>The handler contributed to org.eclipse.ui.handlers for the command, made the first time it is asked for.</summary>
        internal org.eclipse.core.commands.IHandler getHandler(string commandId)
        {
            if (!handlers.TryGetValue(commandId, out org.eclipse.core.commands.IHandler handler))
            {
                IExtensionRegistry registry = Platform.getExtensionRegistry();
                if (registry != null)
                    foreach (IConfigurationElement element in registry.getConfigurationElementsFor("org.eclipse.ui.handlers"))
                        if (element.getName() == "handler" && element.getAttribute("commandId") == commandId)
                            handler = (org.eclipse.core.commands.IHandler)element.createExecutableExtension("class");
                handlers[commandId] = handler;
            }
            return handler;
        }

        public object getService(java.lang.Class api) => services.TryGetValue(api, out object s) ? s : null;

        public org.eclipse.ui.browser.IWorkbenchBrowserSupport getBrowserSupport() => org.eclipse.ui.@internal.browser.WorkbenchBrowserSupport.getInstance();

        public IDecoratorManager getDecoratorManager() => org.eclipse.ui.@internal.decorators.DecoratorManager.instance;

        public org.eclipse.ui.help.IWorkbenchHelpSystem getHelpSystem() => org.eclipse.ui.@internal.help.WorkbenchHelpSystem.instance;

        public org.eclipse.ui.progress.IProgressService getProgressService() => org.eclipse.ui.@internal.progress.ProgressManager.getInstance();

        public org.eclipse.ui.themes.IThemeManager getThemeManager() => org.eclipse.ui.@internal.themes.WorkbenchThemeManager.getInstance();
    }
}
