// Stand-in for ikvm.runtime.Delegates (IKVM's runtime): Java interfaces made from .NET delegates.
namespace ikvm.runtime
{
    public static class Delegates
    {
        public delegate object PrivilegedActionDelegate();

        public static java.security.PrivilegedAction toPrivilegedAction(PrivilegedActionDelegate action) => new PrivilegedAction(action);

        private sealed class PrivilegedAction : java.lang.Object, java.security.PrivilegedAction
        {
            private readonly PrivilegedActionDelegate _action;
            internal PrivilegedAction(PrivilegedActionDelegate action) { _action = action; }
            public object run() => _action();
        }
    }
}
