/*
 * Extends the base banner contract with a hosted WinForms control and its position.
 */
using System.Windows.Forms;

namespace Daltedor.Harmony.Viral
{
    public interface IBanner : Daltedor.Harmony.IBanner
    {
        Control Control { get; }
        BannerPosition Position { get; }
    }
}
