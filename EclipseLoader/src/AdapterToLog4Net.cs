/*
 * Bridges java.util.logging records into log4net. Each record goes to the log4net logger with the
 * same name. SEVERE, WARNING and INFO map to Error, Warn and Info, and FINE, FINER and FINEST all
 * map to Debug.
 */
using log4net;
using logging = java.util.logging;

using ikvm.runtime;

namespace EclipseLoader
{
	public class AdapterToLog4Net : logging.Handler
	{
		public override void close()
		{
		}
		
		public override void flush()
		{
		}
		
		public override void publish(logging.LogRecord lr)
		{
			// A record whose attached throwable is a java.sql.SQLException is dropped entirely and
			// reaches no log4net logger.
			if (lr.getThrown() is java.sql.SQLException) return;
			ILog log = LogManager.GetLogger(lr.getLoggerName());
			if (log != null) {
				// Levels are compared by reference against the standard constants, so CONFIG, ALL
				// or custom levels match no branch and are not forwarded.
				if (lr.getLevel() == logging.Level.SEVERE)
					log.Error(lr.getMessage(), lr.getThrown());
				else if (lr.getLevel() == logging.Level.WARNING)
					log.Warn(lr.getMessage(), lr.getThrown());
				else if (lr.getLevel() == logging.Level.INFO)
					log.Info(lr.getMessage(), lr.getThrown());
				else if (lr.getLevel() == logging.Level.FINE)
					log.Debug(lr.getMessage(), lr.getThrown());
				else if (lr.getLevel() == logging.Level.FINER)
					log.Debug(lr.getMessage(), lr.getThrown());
				else if (lr.getLevel() == logging.Level.FINEST)
					log.Debug(lr.getMessage(), lr.getThrown());
			}
		}
	}
}
