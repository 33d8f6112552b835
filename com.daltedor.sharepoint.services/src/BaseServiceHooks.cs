using System;
using System.Net;
using System.Threading;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Base of the hook chain: every member passes on to the next hook, and the last hook
    /// answers NoRetry. All hooks built on one chain share the same status stamp.
    /// </summary>
    public class BaseServiceHooks : ServiceHooks
    {
        /// <summary>
        /// Upper bound on the attempts of one call, whatever the hooks answer.
        /// </summary>
        private const int MaxAttempts = 5;

        private sealed class Stamp
        {
            public long Value;
        }

        private readonly ServiceHooks _next;
        private readonly Stamp _stamp;

        public BaseServiceHooks(ServiceHooks next)
        {
            _next = next;
            var baseNext = next as BaseServiceHooks;
            _stamp = baseNext != null ? baseNext._stamp : new Stamp();
        }

        public long StatusStamp
        {
            get { return Interlocked.Read(ref _stamp.Value); }
        }

        /// <summary>
        /// True when the stamp has moved on since the given value was read.
        /// </summary>
        protected bool TestStatusStamp(long statusStamp)
        {
            return StatusStamp != statusStamp;
        }

        protected void IncStatusStamp()
        {
            Interlocked.Increment(ref _stamp.Value);
        }

        public virtual void OnGetWebRequest(WebRequest req)
        {
            if (_next != null)
                _next.OnGetWebRequest(req);
        }

        public virtual void OnGetWebRespone(WebRequest req, WebResponse resp)
        {
            if (_next != null)
                _next.OnGetWebRespone(req, resp);
        }

        public virtual RetryResult FirstRetryHandler(string url, Exception ex, long statusStamp)
        {
            return _next != null ? _next.FirstRetryHandler(url, ex, statusStamp) : RetryResult.NoRetry;
        }

        public virtual RetryResult RetryHandler(string url, Exception ex, long statusStamp)
        {
            return _next != null ? _next.RetryHandler(url, ex, statusStamp) : RetryResult.NoRetry;
        }

        /// <summary>
        /// Runs func; on failure the hooks are asked (FirstRetryHandler, then RetryHandler when
        /// that one answers NoRetry) and the call is made again while they ask for it. After a
        /// LastRetry, or after MaxAttempts attempts, a failure is passed on.
        /// </summary>
        public static T RetryWebCall<T>(ServiceHooks hooks, string url, Functor<T> func)
        {
            var last = false;
            for (int attempt = 1; ; attempt++)
            {
                long stamp = hooks != null ? hooks.StatusStamp : 0;
                try
                {
                    return func();
                }
                catch (Exception ex)
                {
                    if (hooks == null || last || attempt >= MaxAttempts)
                        throw;

                    var result = hooks.FirstRetryHandler(url, ex, stamp);
                    if (result == RetryResult.NoRetry)
                        result = hooks.RetryHandler(url, ex, stamp);
                    if (result == RetryResult.NoRetry)
                        throw;
                    last = result == RetryResult.LastRetry;
                }
            }
        }
    }
}
