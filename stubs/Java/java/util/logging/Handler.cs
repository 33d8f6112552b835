// Stand-in for java.util.logging.Handler (the Java class library, served by IKVM in the product).
namespace java.util.logging
{
    public abstract class Handler : java.lang.Object
    {
        private Level _level = Level.ALL;
        private Formatter _formatter;
        private string _encoding;

        public abstract void publish(LogRecord record);
        public abstract void flush();
        public abstract void close();

        public virtual void setLevel(Level level) { _level = level ?? throw new java.lang.NullPointerException(); }
        public virtual Level getLevel() => _level;
        public virtual void setFormatter(Formatter formatter) { _formatter = formatter ?? throw new java.lang.NullPointerException(); }
        public virtual Formatter getFormatter() => _formatter;
        public virtual void setEncoding(string encoding) { _encoding = encoding; }
        public virtual string getEncoding() => _encoding;

        public virtual bool isLoggable(LogRecord record) =>
            record != null && _level.intValue() != Level.OFF.intValue() && record.getLevel().intValue() >= _level.intValue();
    }
}
