// Stand-in for java.util.logging.Logger (the Java class library, served by IKVM in the product). Loggers form the
// dotted-name tree under the root logger ""; a record goes to the logger's handlers and, unless turned off, to
// its ancestors' handlers. The effective level is the nearest level set on the way to the root.
using System.Collections.Generic;

namespace java.util.logging
{
    public class Logger : java.lang.Object
    {
        private readonly string _name;
        private volatile Level _level;
        private volatile Logger _parent;
        private volatile bool _useParentHandlers = true;
        private readonly List<Handler> _handlers = new List<Handler>();

        protected Logger(string name, string resourceBundleName) { _name = name; }

        public static Logger getLogger(string name) => LogManager.getLogManager().demandLogger(name);
        public static Logger getLogger(string name, ikvm.@internal.CallerID callerID) => getLogger(name);
        public static Logger getLogger(string name, string resourceBundleName) => getLogger(name);

        public virtual string getName() => _name;
        public virtual Logger getParent() => _parent;
        public virtual void setParent(Logger parent) { _parent = parent ?? throw new java.lang.NullPointerException(); }
        internal void parent(Logger parent) { _parent = parent; }

        public virtual void setLevel(Level level) { _level = level; }
        public virtual Level getLevel() => _level;

        public virtual bool isLoggable(Level level)
        {
            int effective = Level.INFO.intValue();
            for (var l = this; l != null; l = l._parent)
                if (l._level != null) { effective = l._level.intValue(); break; }
            return level.intValue() >= effective && effective != Level.OFF.intValue();
        }

        public virtual void addHandler(Handler handler)
        {
            if (handler == null) throw new java.lang.NullPointerException();
            lock (_handlers) _handlers.Add(handler);
        }

        public virtual void removeHandler(Handler handler)
        {
            lock (_handlers) _handlers.Remove(handler);
        }

        public virtual Handler[] getHandlers()
        {
            lock (_handlers) return _handlers.ToArray();
        }

        public virtual void setUseParentHandlers(bool useParentHandlers) { _useParentHandlers = useParentHandlers; }

        public virtual void log(LogRecord record)
        {
            if (!isLoggable(record.getLevel())) return;
            for (var l = this; l != null; l = l._parent)
            {
                foreach (var h in l.getHandlers()) h.publish(record);
                if (!l._useParentHandlers) break;
            }
        }

        private void doLog(Level level, string msg, object[] parameters, System.Exception thrown, string sourceClass = null, string sourceMethod = null)
        {
            if (!isLoggable(level)) return;
            var r = new LogRecord(level, msg);
            r.setLoggerName(_name);
            r.setParameters(parameters);
            r.setThrown(thrown);
            r.setSourceClassName(sourceClass);
            r.setSourceMethodName(sourceMethod);
            log(r);
        }

        public virtual void log(Level level, string msg) => doLog(level, msg, null, null);
        public virtual void log(Level level, string msg, object param1) => doLog(level, msg, new[] { param1 }, null);
        public virtual void log(Level level, string msg, object[] @params) => doLog(level, msg, @params, null);
        public virtual void log(Level level, string msg, System.Exception thrown) => doLog(level, msg, null, thrown);

        public virtual void severe(string msg) => log(Level.SEVERE, msg);
        public virtual void warning(string msg) => log(Level.WARNING, msg);
        public virtual void info(string msg) => log(Level.INFO, msg);
        public virtual void config(string msg) => log(Level.CONFIG, msg);
        public virtual void fine(string msg) => log(Level.FINE, msg);
        public virtual void finer(string msg) => log(Level.FINER, msg);
        public virtual void finest(string msg) => log(Level.FINEST, msg);

        public virtual void entering(string sourceClass, string sourceMethod) => doLog(Level.FINER, "ENTRY", null, null, sourceClass, sourceMethod);
        public virtual void entering(string sourceClass, string sourceMethod, object param1) => doLog(Level.FINER, "ENTRY {0}", new[] { param1 }, null, sourceClass, sourceMethod);
        public virtual void exiting(string sourceClass, string sourceMethod) => doLog(Level.FINER, "RETURN", null, null, sourceClass, sourceMethod);
        public virtual void exiting(string sourceClass, string sourceMethod, object result) => doLog(Level.FINER, "RETURN {0}", new[] { result }, null, sourceClass, sourceMethod);
        public virtual void throwing(string sourceClass, string sourceMethod, System.Exception thrown) => doLog(Level.FINER, "THROW", null, thrown, sourceClass, sourceMethod);

        internal static Logger create(string name) => new Logger(name, null);
    }
}
