using Daltedor.Native;
using Xunit;

namespace Harmony.Tests.WebEngines
{
    /// <summary>
    /// The engines are found by assembly name, as the program finds them. On this machine there is
    /// no WebView2 runtime; Mono's WinForms supplies the WebBrowser class the IE engine is built on.
    /// </summary>
    public class WebEngineLoadingTests
    {
        [Fact]
        public void WebView2RefusesWithoutItsRuntime_TheLoaderFallsBackToTheIEEngine()
        {
            Assert.Null(DynLoader.GetWebFactory("Daltedor.WebView2", new WebOptions()));
            Assert.Null(DynLoader.GetWebFactory("Daltedor.NoSuchEngine", new WebOptions()));

            using (IWebFactory engine = DynLoader.GetWebFactory(new WebOptions()))
                Assert.Equal("Daltedor.WebBrowser", engine.GetType().Assembly.GetName().Name);
        }
    }
}
