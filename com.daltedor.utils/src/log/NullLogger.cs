/*
 * Discards every message: IsEnabled returns false for all levels, so the Log extensions never
 * format anything, and getLogger returns itself.
 */
using System;

namespace com.daltedor.utils.log {
    internal class NullLogger : ILogger {
        public void Info(LogEnum level, string msg, Exception ex) {}

        public ILogger getLogger(String name) {
            return this;
        }
        public bool IsEnabled(LogEnum level) {
            return false;
        }
    }
}
