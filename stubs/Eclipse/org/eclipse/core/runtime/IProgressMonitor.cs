// Stand-in for org.eclipse.core.runtime.IProgressMonitor (Eclipse runtime, served by the Eclipse RCP in the product).
namespace org.eclipse.core.runtime
{
    public interface IProgressMonitor
    {
        public const int UNKNOWN = -1;

        void beginTask(string name, int totalWork);
        void done();
        void internalWorked(double work);
        bool isCanceled();
        void setCanceled(bool value);
        void setTaskName(string name);
        void subTask(string name);
        void worked(int work);
    }
}
