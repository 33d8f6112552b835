// Stand-in for org.eclipse.ui.handlers.IHandlerActivation (the Eclipse workbench): the activation of a command handler, for deactivating it again

namespace org.eclipse.ui.handlers
{
    public interface IHandlerActivation
    {
    }
}
