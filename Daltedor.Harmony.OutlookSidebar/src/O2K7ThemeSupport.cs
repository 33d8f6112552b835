using System.Drawing;
using Daltedor.Utils;

namespace Daltedor.Harmony.OutlookSidebar
{
    /// <summary>
    /// Theme for the 2007 client. It keeps the 2010 palettes and differs only in the built-in image
    /// of the minimized sidebar, which is scaled once per process like the other theme images.
    /// </summary>
    class O2K7ThemeSupport : O2K10ThemeSupport
    {
        private static Image sTopCollapseImage;

        public O2K7ThemeSupport(IHarmony harmony) : base(harmony)
        {
            TopCollapseImage = sTopCollapseImage ??
                (sTopCollapseImage = UIUtil.scaleImage(null,
                Obvaro.ConfigurationProvider.BrandingConfiguration.SidebarUpper69x210 ?? Properties.Resources.SideBarMinimized_UpperHalfO2K7));
        }
    }
}
