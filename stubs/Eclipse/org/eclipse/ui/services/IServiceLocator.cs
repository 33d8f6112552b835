// Stand-in for org.eclipse.ui.services.IServiceLocator (the Eclipse workbench): finds the services (handlers, contexts, key bindings...) of a workbench scope

namespace org.eclipse.ui.services
{
    public interface IServiceLocator
    {
        object getService(java.lang.Class api);
    }
}
