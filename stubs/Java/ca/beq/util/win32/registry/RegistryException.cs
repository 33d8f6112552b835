// Stand-in for ca.beq.util.win32.registry.RegistryException (the third-party Java registry library "jRegistryKey"):
// thrown when a registry call fails.
namespace ca.beq.util.win32.registry
{
    public class RegistryException : java.lang.RuntimeException
    {
        public RegistryException(string message) : base(message) { }
        public RegistryException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
