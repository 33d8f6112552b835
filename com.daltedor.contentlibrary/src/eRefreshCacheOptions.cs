/*
 * Closed set of three cache-refresh choices with a private constructor; the instances carry no
 * data and are told apart only by reference.
 */
namespace com.daltedor.contentlibrary
{
    public class eRefreshCacheOptions
    {
        private eRefreshCacheOptions()
        {
        }

        public static readonly eRefreshCacheOptions None = new eRefreshCacheOptions();
        public static readonly eRefreshCacheOptions UrlParts = new eRefreshCacheOptions();
        public static readonly eRefreshCacheOptions Library = new eRefreshCacheOptions();
    }
}
