// Stand-in for org.eclipse.jface.util.SafeRunnable (JFace): a runnable whose exceptions are reported instead of thrown
using org.eclipse.core.runtime;

namespace org.eclipse.jface.util
{
    public abstract class SafeRunnable : java.lang.Object, ISafeRunnable
    {
        public SafeRunnable() { }

        public abstract void run();

        public virtual void handleException(global::System.Exception e)
        {
            if (!(e is OperationCanceledException))
                java.util.logging.Logger.getLogger("org.eclipse.jface").log(java.util.logging.Level.SEVERE, "An error has occurred.", e);
        }
    }
}
