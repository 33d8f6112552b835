// Stand-in for org.eclipse.core.runtime.OperationCanceledException (Eclipse runtime): thrown when the user cancels.
namespace org.eclipse.core.runtime
{
    public class OperationCanceledException : java.lang.RuntimeException
    {
        public OperationCanceledException() { }
        public OperationCanceledException(string message) : base(message) { }
    }
}
