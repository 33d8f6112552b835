using System.Windows.Forms;
using Daltedor.Native;
using Xunit;

namespace Harmony.Tests.Native
{
    public class DynLoaderTests
    {
        private static readonly string ThisModule = typeof(DynLoaderTests).Assembly.FullName;

        [Fact]
        public void PicksTheMarkedFactoryWhoseInitializeAccepts()
        {
            IWebFactory local = DynLoader.GetWebFactory(ThisModule, new WebOptions { AccessLocalFiles = true });
            Assert.IsType<LocalFilesFactory>(local);
            Assert.NotNull(local.WebErrorHandler);

            Assert.IsType<PlainFactory>(DynLoader.GetWebFactory(ThisModule, new WebOptions()));
        }

        [Fact]
        public void NoFactoryWhenNoneAcceptsOrTheModuleIsMissing()
        {
            Assert.Null(DynLoader.GetWebFactory(ThisModule, new WebOptions { PrivateProfileSuffix = "other" }));
            Assert.Null(DynLoader.GetWebFactory("Daltedor.NoSuchEngine", WebOptions.Default));
        }

        public abstract class TestFactory : IWebFactory
        {
            protected abstract bool Accepts(WebOptions options);
            public bool Initialize(WebOptions options) { return Accepts(options); }
            public IWebBrowser CreateWebBrowser(bool useClientSite) { return null; }
            public string GetCookies(string url) { return null; }
            public void BeginInvoke(MethodInvoker action) { action(); }
            public WebErrorHandler WebErrorHandler { get; set; }
            public string getString(string propertyName) { return null; }
            public bool isTrue(string propertyName) { return false; }
            public void Dispose() { }
        }

        [WebFactory]
        public class LocalFilesFactory : TestFactory
        {
            protected override bool Accepts(WebOptions o) { return o.AccessLocalFiles && o.PrivateProfileSuffix == null; }
        }

        [WebFactory]
        public class PlainFactory : TestFactory
        {
            protected override bool Accepts(WebOptions o) { return !o.AccessLocalFiles && o.PrivateProfileSuffix == null; }
        }
    }
}
