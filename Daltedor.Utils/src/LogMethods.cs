using System;
using log4net;

namespace Daltedor.Utils
{
    public static class LogMethods
    {
        /// <summary>
        /// Logs the formatted message at error level with the exception attached. Without
        /// arguments the message is logged as is, so braces in it need no escaping.
        /// </summary>
        public static void Error(ILog log, Exception e, string format, params object[] args)
        {
            log.Error(args != null && args.Length > 0 ? string.Format(format, args) : format, e);
        }
    }
}
