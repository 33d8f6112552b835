// Stand-in for the constants of org.eclipse.core.runtime.IStatus as IKVM exposes them to .NET code.
namespace org.eclipse.core.runtime
{
    public static class IStatus_Fields
    {
        public const int ERROR = IStatus.ERROR;
    }
}
