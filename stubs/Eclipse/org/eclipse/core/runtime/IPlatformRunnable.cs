// Stand-in for org.eclipse.core.runtime.IPlatformRunnable (Eclipse runtime): an Eclipse 3.0-style application.
namespace org.eclipse.core.runtime
{
    public interface IPlatformRunnable
    {
        public static readonly java.lang.Integer EXIT_OK = java.lang.Integer.valueOf(0);
        public static readonly java.lang.Integer EXIT_RESTART = java.lang.Integer.valueOf(23);

        object run(object args);
    }
}
