// Stand-in for org.eclipse.ui.PlatformUI (the Eclipse workbench): the entry to the workbench: makes the display and runs the workbench until it closes
using org.eclipse.jface.preference;
using org.eclipse.swt.widgets;
using org.eclipse.ui.application;

namespace org.eclipse.ui
{
    public sealed class PlatformUI
    {
        public const string PLUGIN_ID = "org.eclipse.ui";
        public const int RETURN_OK = 0;
        public const int RETURN_RESTART = 1;
        public const int RETURN_UNSTARTABLE = 2;

        private static IPreferenceStore preferenceStore;

        private PlatformUI() { }

        /// <summary>The running workbench; throws when none has been created.</summary>
        public static IWorkbench getWorkbench() =>
            org.eclipse.ui.@internal.Workbench.getInstance() ?? throw new java.lang.IllegalStateException("Workbench has not been created yet.");

        public static bool isWorkbenchRunning() => org.eclipse.ui.@internal.Workbench.getInstance()?.isRunning() ?? false;

        /// <summary>The display of the calling thread, made when the thread has none yet.</summary>
        public static Display createDisplay() => Display.getCurrent() ?? new Display();

        /// <summary>Creates the workbench and runs it (advisor lifecycle, first window, event loop) until it closes.</summary>
        public static int createAndRunWorkbench(Display display, WorkbenchAdvisor advisor) =>
            org.eclipse.ui.@internal.Workbench.createAndRunWorkbench(display, advisor);

        public static IPreferenceStore getPreferenceStore() =>
            preferenceStore ?? (preferenceStore = new org.eclipse.ui.preferences.ScopedPreferenceStore(new org.eclipse.core.runtime.preferences.InstanceScope(), "org.eclipse.ui.workbench"));
    }
}
