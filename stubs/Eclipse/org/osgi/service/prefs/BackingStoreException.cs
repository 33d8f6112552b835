// Stand-in for org.osgi.service.prefs.BackingStoreException (OSGi preferences API): the store could not be read or written.
namespace org.osgi.service.prefs
{
    public class BackingStoreException : java.lang.Exception
    {
        public BackingStoreException(string message) : base(message) { }
        public BackingStoreException(string message, global::System.Exception cause) : base(message, cause) { }
    }
}
