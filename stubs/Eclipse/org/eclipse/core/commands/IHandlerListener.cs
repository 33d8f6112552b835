// Stand-in for org.eclipse.core.commands.IHandlerListener (Eclipse commands): told when a handler's state changes.
namespace org.eclipse.core.commands
{
    public interface IHandlerListener
    {
    }
}
