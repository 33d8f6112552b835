// Stand-in for org.eclipse.core.runtime.CoreException (Eclipse runtime): a checked exception carrying a status.
namespace org.eclipse.core.runtime
{
    public class CoreException : java.lang.Exception
    {
        private readonly IStatus _status;

        public CoreException(IStatus status) : base(status?.getMessage(), status?.getException())
        {
            _status = status;
        }
    }
}
