// Stand-in for org.eclipse.ui.keys.IBindingService (the Eclipse workbench): the workbench's key bindings
using org.eclipse.jface.bindings;

namespace org.eclipse.ui.keys
{
    public interface IBindingService
    {
        Binding getPerfectMatch(TriggerSequence trigger);
        void setKeyFilterEnabled(bool enabled);
    }
}
