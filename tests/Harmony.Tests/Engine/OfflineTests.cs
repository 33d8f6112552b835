using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J23 offline: "Sync to PC" hands a library to the local sync client (OneDrive or Groove), so the sidebar offers
    // it only for a library that supports syncing on a machine where such a client is installed. There is none here:
    // launching a client is out of reach headless, and what is tested is that the sidebar does not offer it.
    public class OfflineTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public OfflineTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void SyncToPc_IsNotOfferedWithoutASyncClient()
        {
            ViewItem library = _sp.Item("/Docs");

            Assert.True(library.getLibrary().isTrue("library.SupportsOfflineLibrarySync"));
            Assert.False(OfflineSyncOperation.isSyncInstalled());
            Assert.False(OfflineSyncOperation.isEnabled(library));
        }
    }
}
