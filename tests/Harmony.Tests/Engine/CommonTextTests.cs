using com.daltedor.common;
using Xunit;

namespace Harmony.Tests.Engine
{
    // JTextUtil: the message and name rules the sidebar's dialogs build on.
    public class CommonTextTests
    {
        [Fact]
        public void FormatFillsArgumentsAndKeepsApostrophes()
        {
            Assert.Equal("don't stop at 3", JTextUtil.format("don't {0} at {1}", "stop", java.lang.Integer.valueOf(3)));
        }

        [Fact]
        public void ShortenCutsToTheLimitWithAnEllipsis()
        {
            Assert.Equal("ab...", JTextUtil.shorten("abcdefgh", 5));
            Assert.Equal("abc", JTextUtil.shorten("abc", 5));
            Assert.Equal("", JTextUtil.shorten(null, 5));
        }
    }
}
