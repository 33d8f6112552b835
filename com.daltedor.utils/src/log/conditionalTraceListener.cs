/*
 * Forwards trace output to a shared logger as errors, but only while a static switch is on.
 */
using System;
using System.Diagnostics;

namespace com.daltedor.utils.log
{
    public class ConditionalTraceListener : TraceListener
    {
        private static ILogger _logger;
        /// <summary>
        /// Static, so the logger and the switch apply to every listener instance.
        /// </summary>
        static bool _enabled = false;

        public static void SetLogger(ILogger logger)
        {
            _logger = logger;
        }

        public static void SetEnabled(bool enabled)
        {
            _enabled = enabled;
        }

        public static bool GetEnabled()
        {
            return _enabled;
        }

        public override void Write(string message) 
        {
            // Requires SetLogger to have been called before enabling, since _logger is used
            // directly.
            if(_enabled)
                _logger.Error(message);
        }

        public override void WriteLine(string message) 
        {
            if(_enabled)
                _logger.Error(message + System.Environment.NewLine);
        }
    }
}
