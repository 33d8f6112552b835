// Stand-in for java.util.logging.Formatter (the Java class library, served by IKVM in the product).
namespace java.util.logging
{
    public abstract class Formatter : java.lang.Object
    {
        public abstract string format(LogRecord record);

        public virtual string getHead(Handler h) => "";
        public virtual string getTail(Handler h) => "";

        /// <summary>The message with its {n} parameters filled in, as Java's formatMessage does.</summary>
        public virtual string formatMessage(LogRecord record)
        {
            lock (this)
            {
                string format = record.getMessage();
                object[] parameters = record.getParameters();
                if (format == null || parameters == null || parameters.Length == 0) return format;
                if (format.IndexOf("{0", System.StringComparison.Ordinal) < 0 && format.IndexOf("{1", System.StringComparison.Ordinal) < 0 &&
                    format.IndexOf("{2", System.StringComparison.Ordinal) < 0 && format.IndexOf("{3", System.StringComparison.Ordinal) < 0)
                    return format;
                try { return java.text.MessageFormat.format(format, parameters); }
                catch (System.Exception) { return format; }
            }
        }
    }
}
