// Stand-in for org.eclipse.swt.SWTException (recoverable SWT error).
namespace org.eclipse.swt
{
    public class SWTException : java.lang.RuntimeException
    {
        public int code;
        public System.Exception throwable;

        public SWTException(int code, string message) : base(message) { this.code = code; }

        public override System.Exception getCause() => throwable;
    }
}
