// Stand-in for ikvm.extensions.ExtensionMethods (IKVM's runtime): the Java methods of Object and Throwable as
// extension methods on any .NET object or exception.
namespace ikvm.extensions
{
    public static class ExtensionMethods
    {
        public static java.lang.Class getClass(this object o) => java.lang.Object.instancehelper_getClass(o);
        public static void notify(this object o) => java.lang.Object.instancehelper_notify(o);
        public static string getMessage(this System.Exception e) => java.lang.Throwable.instancehelper_getMessage(e);
        public static System.Exception getCause(this System.Exception e) => java.lang.Throwable.instancehelper_getCause(e);
    }
}
