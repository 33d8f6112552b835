// Stand-in for java.lang.Throwable (the Java class library, served by IKVM in the product). IKVM maps Throwable onto
// global::System.Exception: Java exception classes derive from this class, and the static helpers serve any .NET exception.
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class Throwable : global::System.Exception
    {
        private string _detail;
        private global::System.Exception _cause;
        private bool _causeSet;
        private StackTraceElement[] _stackTrace;

        public Throwable() { }
        public Throwable(string message) : base(message) { _detail = message; }
        public Throwable(string message, global::System.Exception cause) : base(message, cause) { _detail = message; _cause = cause; _causeSet = true; }
        public Throwable(global::System.Exception cause) : base(cause == null ? null : instancehelper_toString(cause), cause)
        {
            _detail = cause == null ? null : instancehelper_toString(cause);
            _cause = cause;
            _causeSet = true;
        }
        protected Throwable(SerializationInfo info, StreamingContext context) : base(info, context) { _detail = base.Message; }

        public override string Message => getMessage() ?? "";

        public virtual string getMessage() => _detail;
        public virtual string getLocalizedMessage() => getMessage();
        public virtual global::System.Exception getCause() => _causeSet ? _cause : InnerException;

        public virtual Throwable initCause(global::System.Exception cause)
        {
            if (_causeSet) throw new IllegalStateException("Can't overwrite cause");
            if (cause == this) throw new IllegalArgumentException("Self-causation not permitted");
            _cause = cause;
            _causeSet = true;
            return this;
        }

        public virtual string toString()
        {
            string msg = getLocalizedMessage();
            string name = getClass().getName();
            return msg != null ? name + ": " + msg : name;
        }

        public Class getClass() => Class.forType(GetType());

        public virtual StackTraceElement[] getStackTrace() => _stackTrace ?? (_stackTrace = StackTraceElement.from(this));

        public virtual void printStackTrace() => Console.Error.WriteLine(ToString());

        /// <summary>The call the compiler puts before throwing an exception whose stack trace it does not fill in;
        /// named as the compiled code calls it. Stack traces are taken lazily here, so there is nothing to do.</summary>
        public static void __n350b49d78442d68bfb57f494() { }

        // ---- helpers for any global::System.Exception ----
        public static string instancehelper_getMessage(global::System.Exception e) => e is Throwable t ? t.getMessage() : e.Message;
        public static string instancehelper_getLocalizedMessage(global::System.Exception e) => e is Throwable t ? t.getLocalizedMessage() : e.Message;
        public static global::System.Exception instancehelper_getCause(global::System.Exception e) => e is Throwable t ? t.getCause() : e.InnerException;
        public static string instancehelper_toString(global::System.Exception e)
        {
            if (e is Throwable t) return t.toString();
            string name = Class.forType(e.GetType()).getName();
            return e.Message != null ? name + ": " + e.Message : name;
        }
        public static void instancehelper_printStackTrace(global::System.Exception e) => Console.Error.WriteLine(e.ToString());
        public static StackTraceElement[] instancehelper_getStackTrace(global::System.Exception e) =>
            e is Throwable t ? t.getStackTrace() : StackTraceElement.from(e);
        public static global::System.Exception instancehelper_fillInStackTrace(global::System.Exception e) => e;
    }
}
