using System.Drawing;
using System.Windows.Forms;
using Daltedor.Utils;
using Obvaro.OAuthDialog;
using Xunit;

namespace Harmony.Tests.Sdk
{
    public class BrowserDialogTests
    {
        [Fact]
        public void PageScriptResizesTheClientAreaAndKeepsAnAxisGivenANegativeSize()
        {
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var external = new BrowserDialog.FormObvaZoandler(form);

                external.resizeTo(-1, 250);

                Assert.Equal(new Size(300, UIUtil.scale(250)), form.ClientSize);
            }
        }
    }
}
