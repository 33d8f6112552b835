// Stand-in for org.eclipse.core.commands.ExecutionException (Eclipse commands): a handler failed.
namespace org.eclipse.core.commands
{
    public class ExecutionException : java.lang.Exception
    {
        public ExecutionException(string message) : base(message) { }
        public ExecutionException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
