/*
 * Sets the sidebar's colours and images for the Windows theme. The constructor fills the theme's
 * image properties from static caches, scaling each image once per process so later instances
 * share the same objects. Refresh applies dark grey defaults, then reads panel, title and border
 * colours from a system visual style. Finally it checks for a system theme change, repainting the
 * host and warning the user, with at most one message shown at a time.
 */
namespace Daltedor.Harmony.OutlookSidebar {
    using System.Drawing;
    using Daltedor.Utils;
    using Daltedor.Native;
    using Daltedor.Harmony.OutlookSidebar.Properties;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using com.daltedor.utils.ui;

    class WinThemeSupport : ThemeSupport {

        /// <summary>
        /// Guards against a second warning while the first message box is open: re-entrant calls
        /// made during Show see true and skip it.
        /// </summary>
        private static bool ShowingMessage = false;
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

        public WinThemeSupport(IHarmony harmony)
            : base(harmony) {
            CollapseChar = '>';
            ExpandChar = '<';
            CollapseFont = new Font("Berlin Sans FB Demi", 12f, FontStyle.Bold);
            ExpandDock = DockStyle.None;

            // The top collapse image comes from the branding configuration if set, else from a
            // bundled resource. It is scaled on first use and reused afterwards.
            Image img = sTopCollapseImage;
            if (img == null)
                img = UIUtil.scaleImage(null, Obvaro.ConfigurationProvider.BrandingConfiguration.SidebarUpper69x210 ?? Resources.Dark_SideBarMinimized_UpperHalfO2K10);
            sTopCollapseImage = img;
            TopCollapseImage = sTopCollapseImage;

            // A bottom image is cached only when branding supplies one. Otherwise
            // BottomCollapseImage takes whatever is cached, which stays null if no instance has
            // had one.
            if (Obvaro.ConfigurationProvider.BrandingConfiguration.SidebarLower69x317 != null)
                if (sBottomCollapseImage == null)
                    sBottomCollapseImage = UIUtil.scaleImage(null, Obvaro.ConfigurationProvider.BrandingConfiguration.SidebarLower69x317);

            BottomCollapseImage = sBottomCollapseImage;

            // Each ?? keeps the first scaled copy, so a resource is scaled only while its cache is
            // empty.
            sAttachImage = sAttachImage ?? UIUtil.scaleImage(null, Resources.Dark_Attach);
            AttachImage = sAttachImage;

            sAttachCircleImage = sAttachCircleImage ?? UIUtil.scaleImage(null, Resources.AttachCircle);
            AttachCircleImage = sAttachCircleImage;

            sSearchImage = sSearchImage ?? UIUtil.scaleImage(null, Resources.Search);
            SearchImage = sSearchImage;

            sUploadImage = sUploadImage ?? UIUtil.scaleImage(null, Resources.Dark_Upload);
            UploadImage = sUploadImage;

            sUploadCircleImage = sUploadCircleImage ?? UIUtil.scaleImage(null, Resources.UploadCircle);
            UploadCircleImage = sUploadCircleImage;

            sUploadEmailImage = sUploadEmailImage ?? UIUtil.scaleImage(null, Resources.Dark_UploadEmail);
            UploadEmailImage = sUploadEmailImage;

            sUploadEmailCircleImage = sUploadEmailCircleImage ?? UIUtil.scaleImage(null, Resources.UploadEmailCircle);
            UploadEmailCircleImage = sUploadEmailCircleImage;

            sOneDriveLogoImage = sOneDriveLogoImage ?? UIUtil.scaleImage(null, Resources.OneDriveLogo);
            OneDriveLogoImage = sOneDriveLogoImage;

            sSharePointLogoImage = sSharePointLogoImage ?? UIUtil.scaleImage(null, Resources.SharePointLogo);
            SharePointLogoImage = sSharePointLogoImage;

            sTeamsLogoImage = sTeamsLogoImage ?? UIUtil.scaleImage(null, Resources.TeamsLogo);
            TeamsLogoImage = sTeamsLogoImage;

            sObvaroLogoCircleImage = sObvaroLogoCircleImage ?? UIUtil.scaleImage(null, Resources.ObvaroLogoCircle);
            ObvaroLogoCircleImage = sObvaroLogoCircleImage;

            // The title logo is cached without scaling.
            sTitleLogoImage = sTitleLogoImage ?? Resources.Dark_Logo_high;
            TitleLogoImage = sTitleLogoImage;
        }

        /// <summary>
        /// When ThemeUtils reports a theme change, the host is repainted and the user warned. A
        /// null obvaro only skips the repaint.
        /// </summary>
        public static void ValidateRefresh(IHarmony obvaro) {
            if (ThemeUtils.RefreshTheme()) {
                if (obvaro != null)
                    obvaro.Invalidate();
                // Set before Show and cleared after it returns, because Show blocks until the user
                // closes the box.
                if (!ShowingMessage) {
                    ShowingMessage = true;
                    BiDiMessageBox.Show(DisplayStrings.ThemeChangeMessage, 
                        DisplayStrings.ThemeChangeTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ShowingMessage = false;
                }
            }
        }

        protected override void Refresh() {
            // Defaults are set first so every property has a value before the style lookup. Each
            // one is passed to GetColor as its last argument.
            ButtonsHotColor = Color.FromArgb(128, 128, 128);
            ButtonsHotDownColor = Color.FromArgb(128, 128, 128);
            CollapseColor = Color.FromArgb(222, 222, 222);
            CloseColor = Color.FromArgb(222, 222, 222);
            TopCollapseColor = Color.FromArgb(32, 32, 32);
            BottomCollapseColor = Color.FromArgb(32, 32, 32);
            PanelBegin = Color.FromArgb(32, 32, 32);
            TitleBegin = Color.FromArgb(32, 32, 32);
            TitleEnd = Color.FromArgb(32, 32, 32);
            ExplorerResizeBegin = TitleBegin;
            ExplorerResizeEnd = Color.Empty;
            InspectorResizeBegin = TitleBegin;
            InspectorResizeEnd = Color.Empty;
            Border = Color.FromArgb(0, 0, 0);
            TopCollapseColor = Color.FromArgb(32, 32, 32);
            BottomCollapseColor = Color.FromArgb(32, 32, 32);

            // The visual style class depends on dark mode, and the theme object is disposed when
            // the block ends.
            using (var theme = new Theme(ThemeUtils.IsDarkMode() ? "DarkMode::" : "PreviewPane")) {
                PanelBegin = theme.GetColor(
                    1,
                    1,
                    ThemeProperties.TMT_FILLCOLOR,
                    PanelBegin);
                TitleBegin = theme.GetColor(
                    1,
                    1,
                    ThemeProperties.TMT_FILLCOLOR,
                    TitleBegin);
                TitleEnd = theme.GetColor(
                    1,
                    1,
                    ThemeProperties.TMT_FILLCOLOR,
                    TitleEnd);
                // Resize colours are copied again because TitleBegin may have changed above.
                ExplorerResizeBegin = TitleBegin;
                ExplorerResizeEnd = Color.Empty;
                InspectorResizeBegin = TitleBegin;
                InspectorResizeEnd = Color.Empty;
                Border = theme.GetColor(
                    1,
                    1,
                    ThemeProperties.TMT_TEXTCOLOR,
                    Border);
            }

            // Set before the change check, so a repaint triggered by ValidateRefresh uses the
            // Metro style.
            StyleManager.Style = eStyle.Metro;
            ValidateRefresh(Obvaro);
        }
    }
}
