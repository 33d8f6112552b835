using System;
using Daltedor.Native;
using Xunit;

namespace Harmony.Tests.Native
{
    public class MessageHandlerTests
    {
        [Fact]
        public void ParamsAreSerializedAndSplitBackOnTheSeparator()
        {
            string[] wire = MessageHandler.ToStringParams(new object[] { "name", true, false, null, 42, DayOfWeek.Tuesday, new[] { "a", "b" } });
            Assert.Equal(new[] { "name", "1", "0", "", "42", "2", "a\uFFF0b" }, wire);

            string message = string.Join(MessageListener.Separator.ToString(), wire);
            Assert.Equal(wire, MessageHandler.ToStringArray(message));
            Assert.Empty(MessageHandler.ToStringArray(""));

            Assert.Throws<MessageException>(() => MessageHandler.ToStringParams(new object[] { 1.5 }));
        }

        [Fact]
        public void FailedReplyIsRecognisedAndCarriesItsArguments()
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
        }
    }
}
