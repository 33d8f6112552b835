// Stand-in for org.eclipse.core.runtime.AssertionFailedException (Eclipse runtime): thrown by Assert.
namespace org.eclipse.core.runtime
{
    public class AssertionFailedException : java.lang.RuntimeException
    {
        public AssertionFailedException(string detail) : base(detail) { }
    }
}
