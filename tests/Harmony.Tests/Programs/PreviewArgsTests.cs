using System;
using Obvaro.Preview;
using Xunit;

namespace Harmony.Tests.Programs
{
    public class PreviewArgsTests
    {
        [Fact]
        public void ParsesTheSidebarCommandLineWithCookies()
        {
            var args = PreviewArgs.Create(new[] { "https://site/doc.docx", "previewtype_word", "doc.docx", "1234", "___argsDelimiter___",
                "vmw$%12^^", "cookieDelm$$23$$", "cookies", "user", "pwd",
                "true", "https://site", "https://site/login", "https://site/done*", "a:1,id:42", "5678" });

            Assert.Equal("https://site/doc.docx", args.previewUrl);
            Assert.True(args.isOfficePreviewType());
            Assert.Equal(new IntPtr(1234), args.parentHWND);
            Assert.Equal("cookieDelm$$23$$", args.authArgs.cookiePartsDelimiter);
            Assert.Equal("pwd", args.authArgs.password);
            Assert.True(args.detectOfficeWebApps);
            Assert.Equal("https://site/done*", args.loginUrlCompleted);
            Assert.Equal("42", args.previewId);
            Assert.Equal(new IntPtr(5678), args.listenerHWND);
        }

        [Fact]
        public void WithoutCookiesTakesUserAndPasswordAndPlaceholdersMeanNone()
        {
            var args = PreviewArgs.Create(new[] { "u", "previewtype_beldadex_etm", "n", "1", "___argsDelimiter___",
                "user", "pwd", "false", "https://site", "nologin", "nologin", "extraArgs", "2" });

            Assert.Null(args.authArgs.cookies);
            Assert.Equal("user", args.authArgs.userName);
            Assert.Null(args.loginUrl);
            Assert.Null(args.extraArgs);
            Assert.Null(args.previewId);
            Assert.True(args.isModalType());
        }
    }
}
