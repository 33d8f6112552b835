using System.Linq;
using com.daltedor.sharepoint.sidebar.services;
using Daltedor.Utils;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Callouts (J29): the engine's one-time callouts go to the add-in's tip window through the IAdvancedInfoTip bridge
    // the add-in registers (029 InboundMessageListener), which reads the values with InfoTipParams and shows the tip.
    public class NotificationsTests
    {
        // The engine's parts run in the started engine (its extension registry and settings).
        public NotificationsTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void ACalloutIsShownInTheAddInsTipWindowWithItsTextAndPlace()
        {
            // One tip shows at a time: one left open (a collapsed sidebar's) is closed first.
            foreach (var open in System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().ToList())
                open.Invoke(new System.Windows.Forms.MethodInvoker(open.Close));
            NotificationsFactory.CreatedAutoMailHeaderMappingCallout.showCallout("Mapped", "Mail fields are saved as columns", "Got it",
                "More", "https://help.test/mapping", new org.eclipse.swt.graphics.Point(12, 40), "BottomLeft", java.lang.Boolean.TRUE);

            var tip = System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().Single();
            tip.Close();
            Assert.Equal("Mapped", tip.Title);
            Assert.Equal("Mail fields are saved as columns", tip.Message);
            Assert.Equal(new System.Drawing.Point(12, 40), tip.PointTo);
            Assert.Equal(PointerLocation.BottomLeft, tip.PointerLocation);
            Assert.Equal("https://help.test/mapping", tip.LinkURL);
            Assert.Equal("Got it", tip.ButtonText);
            Assert.True(tip.SlickLook);
        }
    }
}
