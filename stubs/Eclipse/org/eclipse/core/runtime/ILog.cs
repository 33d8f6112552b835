// Stand-in for org.eclipse.core.runtime.ILog (Eclipse runtime): the log of one plug-in.
namespace org.eclipse.core.runtime
{
    public interface ILog
    {
        void log(IStatus status);
    }
}
