// Stand-in for java.util.logging.SimpleFormatter (the Java class library, served by IKVM in the product): the
// two-line form, date and source, then level and message.
namespace java.util.logging
{
    public class SimpleFormatter : Formatter
    {
        public override string format(LogRecord record)
        {
            var sb = new System.Text.StringBuilder();
            string nl = java.lang.System.lineSeparator();
            sb.Append(Date.toDateTime(record.getMillis()).ToLocalTime().ToString("MMM dd, yyyy h:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture)).Append(' ')
              .Append(record.getSourceClassName() ?? record.getLoggerName());
            if (record.getSourceMethodName() != null) sb.Append(' ').Append(record.getSourceMethodName());
            sb.Append(nl).Append(record.getLevel().getLocalizedName()).Append(": ").Append(formatMessage(record)).Append(nl);
            if (record.getThrown() != null) sb.Append(record.getThrown()).Append(nl);
            return sb.ToString();
        }
    }
}
