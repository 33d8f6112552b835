using Obvaro.BrowserHost;
using Xunit;

namespace Harmony.Tests.Programs
{
    public class BrowserHostTests
    {
        // The sign-in arguments are the five after the flags and plugins, then the switches in any case; fewer are none.
        // (Not seen in the web tab test's run of the program, Engine.WebTabsTests: the sign-in arguments answer only IE's
        // authentication requests on Windows, local file access is the WebView2 engine's, and -debug keeps the browser in
        // the host's own window.)
        [Fact]
        public void TakesTheFiveSignInArgumentsAfterThePluginsThenTheSwitches()
        {
            string[] head = { "4242", "https://site/page", "ctx", "app", "true", "false", "True" };
            var args = BrowserHostArgs.Parse(Concat(head, "--plugin", "Yammer", "--plugin", "NoSuch",
                "vmw$%12^^", "cookieDelm$$23$$", "cookies", "user", "pwd", "-DEBUG", "--allow-local-file-access"));

            Assert.Equal("cookies", args.authArgs.cookies);
            Assert.Equal("pwd", args.authArgs.password);
            Assert.True(args.Debug && args.AllowLocalFileAccess);

            args = BrowserHostArgs.Parse(Concat(head, "-debug"));
            Assert.Null(args.authArgs);
            Assert.False(args.AllowLocalFileAccess);
        }

        private static string[] Concat(string[] head, params string[] tail)
        {
            var all = new string[head.Length + tail.Length];
            head.CopyTo(all, 0);
            tail.CopyTo(all, head.Length);
            return all;
        }
    }
}
