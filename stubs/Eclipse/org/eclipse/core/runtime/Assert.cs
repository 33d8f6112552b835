// Stand-in for org.eclipse.core.runtime.Assert (Eclipse runtime): argument and state checks that throw
// AssertionFailedException.
namespace org.eclipse.core.runtime
{
    public sealed class Assert
    {
        private Assert() { }

        public static bool isTrue(bool expression) => isTrue(expression, "");

        public static bool isTrue(bool expression, string message)
        {
            if (!expression) throw new AssertionFailedException("assertion failed: " + message);
            return true;
        }
    }
}
