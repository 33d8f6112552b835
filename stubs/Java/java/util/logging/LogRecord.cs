// Stand-in for java.util.logging.LogRecord (the Java class library, served by IKVM in the product).
using System;
using System.Runtime.Serialization;

namespace java.util.logging
{
    [Serializable]
    public class LogRecord : java.lang.Object, ISerializable
    {
        private Level _level;
        private string _message;
        private long _millis;
        private string _loggerName, _sourceClassName, _sourceMethodName;
        private object[] _parameters;
        [NonSerialized] private System.Exception _thrown;

        public LogRecord(Level level, string msg)
        {
            _level = level ?? throw new java.lang.NullPointerException();
            _message = msg;
            _millis = java.lang.System.currentTimeMillis();
        }

        protected LogRecord(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        /// <summary>The class initializer trigger the compiled subclasses call; named as they call it.</summary>
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        public virtual Level getLevel() => _level;
        public virtual void setLevel(Level level) { _level = level ?? throw new java.lang.NullPointerException(); }
        public virtual string getMessage() => _message;
        public virtual void setMessage(string message) { _message = message; }
        public virtual long getMillis() => _millis;
        public virtual System.Exception getThrown() => _thrown;
        public virtual void setThrown(System.Exception thrown) { _thrown = thrown; }
        public virtual string getLoggerName() => _loggerName;
        public virtual void setLoggerName(string name) { _loggerName = name; }
        public virtual object[] getParameters() => _parameters;
        public virtual void setParameters(object[] parameters) { _parameters = parameters; }
        public virtual string getSourceClassName() => _sourceClassName;
        public virtual void setSourceClassName(string name) { _sourceClassName = name; }
        public virtual string getSourceMethodName() => _sourceMethodName;
        public virtual void setSourceMethodName(string name) { _sourceMethodName = name; }
    }
}
