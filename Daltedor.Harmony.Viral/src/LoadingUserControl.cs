using System.Windows.Forms;

namespace Daltedor.Harmony.Viral
{
    /// <summary>
    /// Shown while the Outlook contacts are being collected.
    /// </summary>
    public partial class LoadingUserControl : UserControl
    {
    }
}
