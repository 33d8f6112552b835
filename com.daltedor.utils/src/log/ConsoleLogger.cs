/*
 * Writes every message to standard output, with the exception text appended when one is given. All
 * levels are enabled, and getLogger returns this same instance for any name.
 */
using System;

namespace com.daltedor.utils.log {
    public class ConsoleLogger : ILogger {
        public void Info(LogEnum level, string msg, Exception ex) {
            Console.WriteLine(ex != null ? msg + " " + ex.ToString() : msg);
        }

        public ILogger getLogger(String name) {
            return this;
        }
        public bool IsEnabled(LogEnum level) {
            return true;
        }
    }
}
