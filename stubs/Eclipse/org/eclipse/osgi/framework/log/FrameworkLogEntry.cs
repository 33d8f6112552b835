// Stand-in for org.eclipse.osgi.framework.log.FrameworkLogEntry (Equinox): one entry of the framework log.
namespace org.eclipse.osgi.framework.log
{
    public class FrameworkLogEntry : java.lang.Object
    {
        private readonly string _entry;
        private readonly int _severity;
        private readonly int _bundleCode;
        private readonly string _message;
        private readonly int _stackCode;
        private readonly global::System.Exception _throwable;
        private readonly FrameworkLogEntry[] _children;

        public FrameworkLogEntry(string entry, int severity, int bundleCode, string message, int stackCode, global::System.Exception throwable, FrameworkLogEntry[] children)
        {
            _entry = entry;
            _severity = severity;
            _bundleCode = bundleCode;
            _message = message;
            _stackCode = stackCode;
            _throwable = throwable;
            _children = children;
        }

        public string getEntry() => _entry;
        public int getSeverity() => _severity;
        public int getBundleCode() => _bundleCode;
        public string getMessage() => _message;
        public int getStackCode() => _stackCode;
        public global::System.Exception getThrowable() => _throwable;
        public FrameworkLogEntry[] getChildren() => _children;
    }
}
