// Stand-in for org.eclipse.ui.contexts.IContextActivation (the Eclipse workbench): the activation of a context, for deactivating it again

namespace org.eclipse.ui.contexts
{
    public interface IContextActivation
    {
        string getContextId();
    }
}
