// Stand-in for org.eclipse.core.runtime.IStatus (Eclipse runtime): the outcome of an operation.
namespace org.eclipse.core.runtime
{
    public interface IStatus
    {
        public const int OK = 0;
        public const int INFO = 1;
        public const int WARNING = 2;
        public const int ERROR = 4;
        public const int CANCEL = 8;

        IStatus[] getChildren();
        int getCode();
        global::System.Exception getException();
        string getMessage();
        string getPlugin();
        int getSeverity();
        bool isMultiStatus();
        bool isOK();
        bool matches(int severityMask);
    }
}
