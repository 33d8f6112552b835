// Stand-in for org.eclipse.core.runtime.adaptor.EclipseLog (Equinox): the framework log, written in the Eclipse
// .log format (!ENTRY/!MESSAGE/!STACK) to osgi.logfile, by default <instance>/.metadata/.log, and to the console
// when eclipse.consoleLog is true.
using System;
using System.Text;

namespace org.eclipse.core.runtime.adaptor
{
    public class EclipseLog : java.lang.Object, org.eclipse.osgi.framework.log.FrameworkLog
    {
        private java.io.File _file;

        public java.io.File getFile()
        {
            lock (this)
            {
                if (_file != null) return _file;
                string configured = java.lang.System.getProperty("osgi.logfile");
                return _file = configured != null ? new java.io.File(configured) : Platform.getLocation().append(".metadata/.log").toFile();
            }
        }

        public void setFile(java.io.File newFile, bool append)
        {
            lock (this)
            {
                _file = newFile;
                if (!append && newFile.exists()) newFile.delete();
                java.lang.System.setProperty("osgi.logfile", newFile.getAbsolutePath());
            }
        }

        public void close() { }

        public void log(org.eclipse.osgi.framework.log.FrameworkLogEntry logEntry)
        {
            var text = new StringBuilder();
            write(text, logEntry, 0);
            lock (this)
            {
                try
                {
                    java.io.File file = getFile();
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file.getAbsolutePath()));
                    System.IO.File.AppendAllText(file.getAbsolutePath(), text.ToString());
                }
                catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
                {
                    Console.Error.Write(text.ToString());
                }
                if ("true".Equals(java.lang.System.getProperty("eclipse.consoleLog"))) Console.Error.Write(text.ToString());
            }
        }

        private static void write(StringBuilder text, org.eclipse.osgi.framework.log.FrameworkLogEntry entry, int depth)
        {
            text.Append(depth == 0 ? "\n!ENTRY " : "!SUBENTRY " + depth + " ").Append(entry.getEntry()).Append(' ')
                .Append(entry.getSeverity()).Append(' ').Append(entry.getBundleCode()).Append(' ')
                .Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append('\n');
            text.Append("!MESSAGE ").Append(entry.getMessage()).Append('\n');
            if (entry.getThrowable() != null)
                text.Append("!STACK ").Append(entry.getStackCode()).Append('\n').Append(entry.getThrowable()).Append('\n');
            foreach (var child in entry.getChildren() ?? new org.eclipse.osgi.framework.log.FrameworkLogEntry[0]) write(text, child, depth + 1);
        }
    }
}
