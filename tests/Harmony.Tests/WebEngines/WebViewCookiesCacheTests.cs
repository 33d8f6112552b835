using System;
using Daltedor.WebView;
using Xunit;

namespace Harmony.Tests.WebEngines
{
    /// <summary>
    /// The cookie cache the WebView2 engine fills from responses and answers GetCookies from.
    /// Each test uses its own host, as the cache is one per process.
    /// </summary>
    public class WebViewCookiesCacheTests
    {
        [Fact]
        public void RegularAndPartitionedCookiesJoinIntoOneHeaderForTheirHostOnly()
        {
            var cache = WBWebViewCookiesCache.Cache;
            cache.set("https://joined.test/a", "a=1; path=/;");
            cache.set("https://joined.test/a", "p=2; path=/; Secure; Partitioned");

            Assert.Equal("a=1; p=2", cache.get("https://joined.test/a/b"));
            Assert.Equal("", cache.get("https://other.test/a/b"));
        }

        [Fact]
        public void CookieLongerThanTheDefaultLimitIsKept()
        {
            string value = new string('v', 5000);
            WBWebViewCookiesCache.Cache.set("https://long.test/", "big=" + value);

            Assert.Equal("big=" + value, WBWebViewCookiesCache.Cache.get("https://long.test/"));
        }
    }
}
