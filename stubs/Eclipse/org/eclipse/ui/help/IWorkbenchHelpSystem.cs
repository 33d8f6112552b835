// Stand-in for org.eclipse.ui.help.IWorkbenchHelpSystem (the Eclipse workbench): the workbench's help: context ids on controls and the help window
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.help
{
    public interface IWorkbenchHelpSystem
    {
        void displayHelp();
        void setHelp(Control control, string contextId);
    }
}
