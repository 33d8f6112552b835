// Stand-in for org.eclipse.core.commands.IHandler (Eclipse commands): carries out a command.
namespace org.eclipse.core.commands
{
    public interface IHandler
    {
        void addHandlerListener(IHandlerListener handlerListener);
        void dispose();
        object execute(ExecutionEvent @event);
        bool isEnabled();
        bool isHandled();
        void removeHandlerListener(IHandlerListener handlerListener);
    }
}
