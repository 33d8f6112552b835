using System;
using Obvaro.BrowserHost;
using Xunit;

namespace Harmony.Tests.Programs
{
    public class BrowserHostTests
    {
        private static readonly string[] Head = { "4242", "https://site/page", "ctx", "app", "true", "false", "True" };

        [Fact]
        public void ParsesPluginsAuthArgsAndFlags()
        {
            var args = BrowserHostArgs.Parse(Concat(Head, "--plugin", "Yammer", "--plugin", "NoSuch",
                "vmw$%12^^", "cookieDelm$$23$$", "cookies", "user", "pwd", "-DEBUG", "--allow-local-file-access"));

            Assert.Equal(new IntPtr(4242), args.OwnerHWND);
            Assert.Equal("https://site/page", args.Url);
            Assert.Equal("ctx", args.ExternalContext);
            Assert.True(args.AllowContextMenu && !args.HideJsErrors && args.SendCommandSync);
            Assert.Equal(new[] { typeof(YammerPlugin), typeof(BasePlugin) }, Array.ConvertAll(args.plugins, p => p.GetType()));
            Assert.Equal("cookies", args.authArgs.cookies);
            Assert.Equal("pwd", args.authArgs.password);
            Assert.True(args.Debug && args.AllowLocalFileAccess);
        }

        [Fact]
        public void FewerThanFiveTrailingArgumentsAreNoAuthArgs()
        {
            var args = BrowserHostArgs.Parse(Concat(Head, "-debug"));

            Assert.Null(args.authArgs);
            Assert.True(args.Debug);
            Assert.False(args.AllowLocalFileAccess);
        }

        // E2: commands reach the host as window messages (WM_COPYDATA, as the sidebar sends them) and go to its own
        // window procedure.
        [Fact]
        public void ACommandArrivingAsAWindowMessageIsCarriedOutByTheHost()
        {
            var args = BrowserHostArgs.Parse(Concat(Head, "-debug"));
            using (var host = new BrowserHost(args))
            {
                com.daltedor.common.win32.Win32APIWrapper.SendCopyDataMessage(0, host.Handle.ToInt64(), "NAVIGATE\uFFF1https://site/other");

                Assert.Equal("https://site/other", args.Url);
            }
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
