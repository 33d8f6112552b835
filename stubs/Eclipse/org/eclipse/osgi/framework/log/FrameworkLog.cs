// Stand-in for org.eclipse.osgi.framework.log.FrameworkLog (Equinox): the framework's log, a service.
namespace org.eclipse.osgi.framework.log
{
    public interface FrameworkLog
    {
        void close();
        void log(FrameworkLogEntry logEntry);
        void setFile(java.io.File newFile, bool append);
    }
}
