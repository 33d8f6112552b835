// Stand-in for org.eclipse.core.runtime.ISafeRunnable (Eclipse runtime): code run by SafeRunner.
namespace org.eclipse.core.runtime
{
    public interface ISafeRunnable
    {
        void handleException(global::System.Exception exception);
        void run();
    }
}
