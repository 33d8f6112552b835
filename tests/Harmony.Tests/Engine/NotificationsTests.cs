using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.services;
using Daltedor.Utils;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Callouts (J29): the engine's one-time callouts go to the add-in's tip window through the IAdvancedInfoTip bridge
    // the add-in registers (029 InboundMessageListener), which reads the values with InfoTipParams.
    public class NotificationsTests
    {
        // The engine's parts run in the started engine (its extension registry and settings).
        public NotificationsTests()
        {
            EmbeddedEngine.Start();
        }

        private sealed class TipWindow : java.lang.Object, IAdvancedInfoTip
        {
            internal string[] Args;

            public void handle(BridgeVoidCallback callback, params string[] args) => Args = args;
        }

        private static readonly TipWindow Tips = new TipWindow();

        static NotificationsTests()
        {
            // The add-in registers its tip window before the engine starts; the engine looks it up once.
            BridgeContainer.Register<IAdvancedInfoTip>(Tips);
        }

        [Fact]
        public void ACalloutReachesTheAddInsTipWindowWithItsTextPlaceAndKey()
        {
            NotificationsFactory.CreatedAutoMailHeaderMappingCallout.showCallout("Mapped", "Mail fields are saved as columns", "Got it",
                "More", "https://help.test/mapping", new org.eclipse.swt.graphics.Point(12, 40), "BottomLeft", java.lang.Boolean.TRUE);

            var tip = new InfoTipParams(Tips.Args);
            Assert.Equal("Mapped", tip.Title);
            Assert.Equal("Mail fields are saved as columns", tip.Message);
            Assert.Equal(new System.Drawing.Point(12, 40), tip.PointTo);
            Assert.Equal(PointerLocation.BottomLeft, tip.PointerLocation);
            Assert.Equal("https://help.test/mapping", tip.LinkURL);
            Assert.Equal("Got it", tip.ButtonText);
            Assert.True(tip.SlickLook);
            Assert.Equal("CreatedAutoMailHeaderMappingCallout_v1", tip.Key);
        }
    }
}
