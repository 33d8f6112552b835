// Stand-in for org.eclipse.swt.SWTError (unrecoverable SWT error).
namespace org.eclipse.swt
{
    public class SWTError : java.lang.Error
    {
        public int code;
        public System.Exception throwable;

        public SWTError(int code, string message) : base(message) { this.code = code; }

        public override System.Exception getCause() => throwable;
    }
}
