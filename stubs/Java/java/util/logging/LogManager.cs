// Stand-in for java.util.logging.LogManager (the Java class library, served by IKVM in the product): keeps the named
// loggers and links each to its nearest existing ancestor. Levels come from the file named by the system property
// java.util.logging.config.file (".level" and "<logger>.level" entries) when it is set.
using System.Collections.Generic;

namespace java.util.logging
{
    public class LogManager : java.lang.Object
    {
        private static readonly LogManager _manager = new LogManager();
        private readonly Dictionary<string, Logger> _loggers = new Dictionary<string, Logger>();
        private readonly Properties _props = new Properties();
        private readonly Logger _root;

        protected LogManager()
        {
            _root = Logger.create("");
            _root.setLevel(Level.INFO);
            _loggers[""] = _root;
        }

        public static LogManager getLogManager() => _manager;

        private bool _configured;

        private void configure()
        {
            if (_configured) return;
            _configured = true;
            string file = java.lang.System.getProperty("java.util.logging.config.file");
            if (file == null || !System.IO.File.Exists(file)) return;
            try
            {
                using (var fs = System.IO.File.OpenRead(file)) _props.load(new ikvm.io.InputStreamWrapper(fs));
            }
            catch (System.Exception) { return; }
            string rootLevel = _props.getProperty(".level");
            if (rootLevel != null) _root.setLevel(parseLevel(rootLevel.Trim()));
        }

        private static Level parseLevel(string name)
        {
            try { return Level.parse(name); }
            catch (java.lang.IllegalArgumentException) { return null; }
        }

        public virtual string getProperty(string name)
        {
            lock (_loggers) { configure(); return _props.getProperty(name); }
        }

        public virtual Logger getLogger(string name)
        {
            lock (_loggers) return _loggers.TryGetValue(name, out Logger l) ? l : null;
        }

        internal Logger demandLogger(string name)
        {
            if (name == null) throw new java.lang.NullPointerException();
            lock (_loggers)
            {
                configure();
                if (_loggers.TryGetValue(name, out Logger existing)) return existing;
                var logger = Logger.create(name);
                string level = _props.getProperty(name + ".level");
                if (level != null) logger.setLevel(parseLevel(level.Trim()));
                _loggers[name] = logger;
                logger.parent(nearestAncestor(name));
                // Loggers created earlier below this one now hang from it.
                foreach (var other in _loggers.Values)
                    if (other != logger && other.getName().StartsWith(name + ".") && nearestAncestor(other.getName()) == logger)
                        other.parent(logger);
                return logger;
            }
        }

        private Logger nearestAncestor(string name)
        {
            for (int dot = name.LastIndexOf('.'); dot > 0; dot = name.LastIndexOf('.', dot - 1))
                if (_loggers.TryGetValue(name.Substring(0, dot), out Logger l)) return l;
            return name.Length == 0 ? null : _root;
        }
    }
}
