// Stand-in for org.eclipse.osgi.framework.debug.Debug (Equinox): debug switches (from the osgi.debug property)
// and trace output to standard output.
namespace org.eclipse.osgi.framework.debug
{
    public class Debug : java.lang.Object
    {
        public static bool DEBUG_ENABLED = java.lang.System.getProperty("osgi.debug") != null;
        public static bool DEBUG_GENERAL = DEBUG_ENABLED;

        public static void println(string message) => global::System.Console.Out.WriteLine(message);

        public static void printStackTrace(global::System.Exception t) => global::System.Console.Out.WriteLine(t);
    }
}
