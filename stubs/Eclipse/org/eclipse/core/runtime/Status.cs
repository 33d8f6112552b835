// Stand-in for org.eclipse.core.runtime.Status (Eclipse runtime): a single status.
namespace org.eclipse.core.runtime
{
    public class Status : java.lang.Object, IStatus
    {
        public static readonly IStatus OK_STATUS = new Status(IStatus.OK, "unknown", 0, "OK", null);
        public static readonly IStatus CANCEL_STATUS = new Status(IStatus.CANCEL, "unknown", 1, "", null);

        private int _severity;
        private string _pluginId;
        private int _code;
        private string _message;
        private global::System.Exception _exception;

        public Status(int severity, string pluginId, int code, string message, global::System.Exception exception)
        {
            setSeverity(severity);
            _pluginId = pluginId;
            _code = code;
            _message = message ?? "";
            _exception = exception;
        }

        public virtual IStatus[] getChildren() => new IStatus[0];
        public virtual int getCode() => _code;
        public virtual global::System.Exception getException() => _exception;
        public virtual string getMessage() => _message;
        public virtual string getPlugin() => _pluginId;
        public virtual int getSeverity() => _severity;
        public virtual bool isMultiStatus() => false;
        public virtual bool isOK() => _severity == IStatus.OK;
        public virtual bool matches(int severityMask) => (_severity & severityMask) != 0;

        protected virtual void setSeverity(int severity)
        {
            if (severity != IStatus.OK && severity != IStatus.INFO && severity != IStatus.WARNING && severity != IStatus.ERROR && severity != IStatus.CANCEL)
                throw new java.lang.IllegalArgumentException("Invalid severity: " + severity);
            _severity = severity;
        }

        public override string toString()
        {
            string sev = _severity == IStatus.OK ? "OK" : _severity == IStatus.ERROR ? "ERROR" : _severity == IStatus.WARNING ? "WARNING"
                : _severity == IStatus.INFO ? "INFO" : _severity == IStatus.CANCEL ? "CANCEL" : "severity=" + _severity;
            return "Status " + sev + ": " + _pluginId + " code=" + _code + " " + _message + " " + (_exception == null ? "null" : java.lang.Throwable.instancehelper_toString(_exception));
        }
    }
}
