// Stand-in for Logzio.DotNet.Log4net.LogzioAppender (the Logz.io log shipping library for log4net); accepts events and sends nothing.
using System.Collections.Generic;
using log4net.Appender;
using log4net.Core;

namespace Logzio.DotNet.Log4net
{
    public class LogzioAppender : AppenderSkeleton
    {
        private string _token, _type, _listenerUrl, _proxyAddress;
        private bool _gzip, _debug;

        public void AddToken(string value) { _token = value; }
        public void AddType(string value) { _type = value; }
        public void AddListenerUrl(string value) { _listenerUrl = value; }
        public void AddProxyAddress(string value) { _proxyAddress = value; }
        public void AddGzip(bool value) { _gzip = value; }
        public void AddDebug(bool value) { _debug = value; }

        /// <summary>Lets a subclass add its own fields to each event's values.</summary>
        protected virtual void ExtendValues(LoggingEvent loggingEvent, Dictionary<string, object> values)
        {
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            var values = new Dictionary<string, object>
            {
                { "@timestamp", loggingEvent.TimeStamp },
                { "logger", loggingEvent.LoggerName },
                { "level", loggingEvent.Level.DisplayName },
                { "message", loggingEvent.RenderedMessage },
                { "type", _type }
            };
            ExtendValues(loggingEvent, values);
        }
    }
}
