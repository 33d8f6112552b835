// Stand-in for org.eclipse.ui.internal.help.WorkbenchHelpSystem (the Eclipse workbench): the workbench's help system: F1 on a control shows the help of the context id set on it; with no help content installed, showing help does nothing
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.ui.help;

namespace org.eclipse.ui.@internal.help
{
    public sealed class WorkbenchHelpSystem : java.lang.Object, IWorkbenchHelpSystem
    {
        internal static readonly WorkbenchHelpSystem instance = new WorkbenchHelpSystem();

        private const string HELP_KEY = "org.eclipse.ui.help";

        private WorkbenchHelpSystem() { }

        public void displayHelp() { }

        public void displayHelp(string contextId) { }

        public void setHelp(Control control, string contextId)
        {
            bool hooked = control.getData(HELP_KEY) != null;
            control.setData(HELP_KEY, contextId);
            if (!hooked) control.addListener(SWT.Help, new HelpListener(this));
        }

        private sealed class HelpListener : java.lang.Object, Listener
        {
            private readonly WorkbenchHelpSystem owner;
            internal HelpListener(WorkbenchHelpSystem owner) { this.owner = owner; }
            public void handleEvent(Event e) => owner.displayHelp(e.widget.getData(HELP_KEY) as string);
        }
    }
}
