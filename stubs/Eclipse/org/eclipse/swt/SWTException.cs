// Stand-in for org.eclipse.swt.SWTException (recoverable SWT error).
namespace org.eclipse.swt
{
    public class SWTException : java.lang.RuntimeException
    {
        public int code;
        public System.Exception throwable;

        public SWTException(int code, string message) : base(message) { this.code = code; }

        // The cause is the exception's inner one too, so a failure that the error reports (a runnable's) is seen with it.
        public SWTException(int code, string message, System.Exception throwable) : base(message, throwable) { this.code = code; this.throwable = throwable; }

        public override System.Exception getCause() => throwable;
    }
}
