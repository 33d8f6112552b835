/*
 * Supplies the Office 2010 look for the sidebar. The constructor sets the collapse and expand
 * glyphs and font and assigns every image. Images are DPI-scaled once and cached in static fields,
 * so later instances reuse the same Image objects. Refresh picks a color set and DotNetBar style
 * from ThemeManager.Theme and then hands the object to WinThemeSupport.ValidateRefresh.
 */
using System.Drawing;
using DevComponents.DotNetBar;
using Obvaro;
using Daltedor.Utils;
using Application = System.Windows.Forms.Application;

namespace Daltedor.Harmony.OutlookSidebar
{
    class O2K10ThemeSupport : ThemeSupport
    {
        /// <summary>
        /// Static caches filled by the first constructor call and shared by all instances; they are
        /// never reset, so configuration changes after that point are not picked up.
        /// </summary>
        private static Image sTopCollapseImage;
        private static Image sBottomCollapseImage;
        private static Image sAttachImage;
        private static Image sAttachCircleImage;
        private static Image sSearchImage;
        private static Image sUploadImage;
        private static Image sUploadCircleImage;
        private static Image sUploadEmailImage;
        private static Image sUploadEmailCircleImage;
        private static Image sOneDriveLogoImage;
        private static Image sSharePointLogoImage;
        private static Image sTeamsLogoImage;
        private static Image sObvaroLogoCircleImage;
        private static Bitmap sTitleLogoImage;

        public O2K10ThemeSupport(IHarmony harmony) : base(harmony)
        {
            CollapseChar = '>';
            ExpandChar = '<';
            CollapseFont = new Font("Berlin Sans FB Demi", 12f, FontStyle.Bold);
            ExpandDock = System.Windows.Forms.DockStyle.None;
            // A branded upper image is preferred over the built-in resource. Either is scaled with
            // UIUtil.scaleImage and stored on first use.
            TopCollapseImage = sTopCollapseImage ??
                (sTopCollapseImage = UIUtil.scaleImage(null,
                Obvaro.ConfigurationProvider.BrandingConfiguration.SidebarUpper69x210 ?? Properties.Resources.SideBarMinimized_UpperHalfO2K10));
            // The lower image comes only from branding configuration. With none configured,
            // sBottomCollapseImage stays null and BottomCollapseImage is set to null.
            if (Obvaro.ConfigurationProvider.BrandingConfiguration.SidebarLower69x317 != null && sBottomCollapseImage == null)
                sBottomCollapseImage = UIUtil.scaleImage(null, Obvaro.ConfigurationProvider.BrandingConfiguration.SidebarLower69x317);
            BottomCollapseImage = sBottomCollapseImage;
            AttachImage = sAttachImage ?? (sAttachImage = UIUtil.scaleImage(null, Properties.Resources.Attach));
            AttachCircleImage = sAttachCircleImage ?? (sAttachCircleImage = UIUtil.scaleImage(null, Properties.Resources.AttachCircle));
            SearchImage = sSearchImage ?? (sSearchImage = UIUtil.scaleImage(null, Properties.Resources.Search));
            UploadImage = sUploadImage ?? (sUploadImage = UIUtil.scaleImage(null, Properties.Resources.Upload));
            UploadCircleImage = sUploadCircleImage ?? (sUploadCircleImage = UIUtil.scaleImage(null, Properties.Resources.UploadCircle));
            UploadEmailImage = sUploadEmailImage ?? (sUploadEmailImage = UIUtil.scaleImage(null, Properties.Resources.UploadEmail));
            UploadEmailCircleImage = sUploadEmailCircleImage ?? (sUploadEmailCircleImage = UIUtil.scaleImage(null, Properties.Resources.UploadEmailCircle));
            OneDriveLogoImage = sOneDriveLogoImage ?? (sOneDriveLogoImage = UIUtil.scaleImage(null, Properties.Resources.OneDriveLogo));
            SharePointLogoImage = sSharePointLogoImage ?? (sSharePointLogoImage = UIUtil.scaleImage(null, Properties.Resources.SharePointLogo));
            TeamsLogoImage = sTeamsLogoImage ?? (sTeamsLogoImage = UIUtil.scaleImage(null, Properties.Resources.TeamsLogo));
            ObvaroLogoCircleImage = sObvaroLogoCircleImage ?? (sObvaroLogoCircleImage = UIUtil.scaleImage(null, Properties.Resources.ObvaroLogoCircle));
            // Unlike the other images, the title logo is cached as the resource itself without
            // scaling.
            TitleLogoImage = sTitleLogoImage ?? (sTitleLogoImage = Properties.Resources.Logo_High);
        }

        /// <summary>
        /// Sets the colors and DotNetBar style for the current theme. "Black" and "Blue" have their
        /// own sets, and any other value, including null, gets the silver set. The resize end
        /// colors are always Color.Empty.
        /// </summary>
        protected override void Refresh()
        {
            switch (ThemeManager.Theme) {
                case "Black":
                    ButtonsHotColor = Color.FromArgb(214, 221, 229);
                    ButtonsHotDownColor = Color.FromArgb(197, 206, 215);
                    CollapseColor = Color.FromArgb(233, 234, 234);
                    TopCollapseColor = Color.FromArgb(139, 139, 139);
                    BottomCollapseColor = Color.FromArgb(71, 71, 71);
                    CloseColor = Color.FromArgb(233, 234, 234);
                    PanelBegin = Color.FromArgb(133, 133, 133);
                    TitleBegin = Color.FromArgb(133, 133, 133);
                    TitleEnd = Color.FromArgb(133, 133, 133);
                    ExplorerResizeBegin = Color.FromArgb(134, 134, 134);
                    ExplorerResizeEnd = Color.Empty;
                    InspectorResizeBegin = Color.FromArgb(131, 131, 131);
                    InspectorResizeEnd = Color.Empty;
                    Border = Color.FromArgb(59, 59, 59);
                    StyleManager.Style = eStyle.Office2010Black;
                    break;
                case "Blue":
                    ButtonsHotColor = Color.FromArgb(214, 221, 229);
                    ButtonsHotDownColor = Color.FromArgb(197, 206, 215);
                    CollapseColor = Color.FromArgb(99, 104, 110);
                    TopCollapseColor = Color.FromArgb(206, 220, 238);
                    BottomCollapseColor = Color.FromArgb(194, 212, 232);
                    CloseColor = Color.FromArgb(99, 104, 110);
                    PanelBegin = Color.FromArgb(205, 220, 237);
                    TitleBegin = Color.FromArgb(205, 220, 237);
                    TitleEnd = Color.FromArgb(205, 220, 237);
                    ExplorerResizeBegin = Color.FromArgb(205, 219, 237);
                    ExplorerResizeEnd = Color.Empty;
                    InspectorResizeBegin = Color.FromArgb(207, 221, 238);
                    InspectorResizeEnd = Color.Empty;
                    Border = Color.FromArgb(132, 157, 189);
                    StyleManager.Style = eStyle.Office2010Blue;
                    break;
                default:
                    ButtonsHotColor = Color.FromArgb(214, 221, 229);
                    ButtonsHotDownColor = Color.FromArgb(197, 206, 215);
                    CollapseColor = Color.FromArgb(69, 108, 111);
                    TopCollapseColor = Color.FromArgb(232, 236, 240);
                    BottomCollapseColor = Color.FromArgb(225, 229, 234);
                    CloseColor = Color.FromArgb(75, 79, 85);
                    PanelBegin = Color.FromArgb(233, 237, 241);
                    TitleBegin = Color.FromArgb(233, 237, 241);
                    TitleEnd = Color.FromArgb(233, 237, 241);
                    ExplorerResizeBegin = Color.FromArgb(232, 236, 240);
                    ExplorerResizeEnd = Color.Empty;
                    InspectorResizeBegin = Color.FromArgb(233, 237, 241);
                    InspectorResizeEnd = Color.Empty;
                    Border = Color.FromArgb(165, 172, 177);
                    StyleManager.Style = eStyle.Office2010Silver;
                    break;
            }
            // Runs after the colors and style are set, so it sees the values for the current
            // theme.
            WinThemeSupport.ValidateRefresh(Obvaro);
        }
    }
}
