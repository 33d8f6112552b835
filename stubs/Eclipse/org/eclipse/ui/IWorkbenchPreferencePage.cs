// Stand-in for org.eclipse.ui.IWorkbenchPreferencePage (the Eclipse workbench): a preference page the workbench makes and initializes
using org.eclipse.jface.preference;

namespace org.eclipse.ui
{
    public interface IWorkbenchPreferencePage : IPreferencePage
    {
        void init(IWorkbench workbench);
    }
}
