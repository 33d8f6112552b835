// Stand-in for org.eclipse.core.runtime.SafeRunner (Eclipse runtime): runs code, hands any exception to the
// runnable's handler and logs it, so that one failing contribution does not break the caller.
namespace org.eclipse.core.runtime
{
    public sealed class SafeRunner
    {
        private SafeRunner() { }

        public static void run(ISafeRunnable code)
        {
            try
            {
                code.run();
            }
            catch (global::System.Exception e)
            {
                if (!(e is OperationCanceledException))
                {
                    string message = "Problems occurred when invoking code from plug-in: \"org.eclipse.core.runtime\".";
                    org.eclipse.core.@internal.runtime.InternalPlatform.log(new Status(IStatus.ERROR, "org.eclipse.equinox.common", 2, message, e));
                }
                code.handleException(e);
            }
        }
    }
}
