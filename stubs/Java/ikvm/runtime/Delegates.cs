// Stand-in for ikvm.runtime.Delegates (IKVM's runtime): Java interfaces made from .NET delegates.
namespace ikvm.runtime
{
    public static class Delegates
    {
        public delegate object PrivilegedActionDelegate();
        public delegate void RunnableDelegate();

        public static java.security.PrivilegedAction toPrivilegedAction(PrivilegedActionDelegate action) => new PrivilegedAction(action);

        public static java.lang.Runnable toRunnable(RunnableDelegate action) => new Runnable(action);

        private sealed class Runnable : java.lang.Object, java.lang.Runnable
        {
            private readonly RunnableDelegate _action;
            internal Runnable(RunnableDelegate action) { _action = action; }
            public void run() => _action();
        }

        private sealed class PrivilegedAction : java.lang.Object, java.security.PrivilegedAction
        {
            private readonly PrivilegedActionDelegate _action;
            internal PrivilegedAction(PrivilegedActionDelegate action) { _action = action; }
            public object run() => _action();
        }
    }
}
