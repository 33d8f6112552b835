using Daltedor.Native;
using Xunit;

namespace Harmony.Tests.Native
{
    // The error paths of the add-in's messages to the sidebar (what they carry on the way shows in every job's test).
    public class MessageHandlerTests
    {
        [Fact]
        public void FailedReplyIsRecognisedAndCarriesItsArguments_AValueTheWireCannotCarryIsRefused()
        {
            string reply = MessageException.ErrorPrefix + "Denied\uFFF1site\uFFF1user";

            Assert.True(MessageHandler.IsFailure(reply));
            Assert.False(MessageHandler.IsFailure("ok " + MessageException.ErrorPrefix));
            Assert.Equal("", MessageHandler.GetResultOrEmpty(reply));
            Assert.Equal("ok", MessageHandler.GetResultOrEmpty("ok"));

            var e = Assert.Throws<MessageException>(() => MessageException.ThrowIfError(reply));
            Assert.Equal("Denied", e.Message);
            Assert.Equal("user", e.getArg(1));
            Assert.Null(e.getArg(2));

            Assert.Throws<MessageException>(() => MessageHandler.ToStringParams(new object[] { 1.5 }));
        }
    }
}
