// Stand-in for org.eclipse.ui.contexts.IContextService (the Eclipse workbench): activates and deactivates the workbench's contexts (which enable key bindings)

namespace org.eclipse.ui.contexts
{
    public interface IContextService
    {
        IContextActivation activateContext(string contextId);
        void deactivateContext(IContextActivation activation);
    }
}
