using com.daltedor.common;
using Xunit;

namespace Harmony.Tests.Engine
{
    // JWebUtil: the HTML rules the mail preview builds on.
    public class CommonWebTests
    {
        [Fact]
        public void RemovingAnInlineImageKeepsTheMailTextAfterIt()
        {
            string body = "<p>Hi Ann,</p><img src=\"cid:image001.png@01D0\">Thanks, Bob<br>See you";
            Assert.Equal("<p>Hi Ann,</p>Thanks, Bob<br>See you", JWebUtil.removeImageTags(body));
        }
    }
}
