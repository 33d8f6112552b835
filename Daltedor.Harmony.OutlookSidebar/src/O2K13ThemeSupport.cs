/*
 * Picks sidebar colours by ThemeManager.Theme. Black and Blue reuse the inherited palette, while
 * every other name gets white title, panel and border colours with the Office2010Silver style.
 * After either branch it checks for a system theme change, repainting the host and warning the
 * user if one occurred.
 */
namespace Daltedor.Harmony.OutlookSidebar {
    using System.Drawing;
    using Daltedor.Utils;
    using Daltedor.Native;
    using Daltedor.Harmony.OutlookSidebar.Properties;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    using Color = System.Drawing.Color;

    class O2K13ThemeSupport : O2K10ThemeSupport {

        public O2K13ThemeSupport(IHarmony harmony)
            : base(harmony) {
        }

        protected override void Refresh() {
            switch (ThemeManager.Theme) {
                case "Black":
                case "Blue":
                    base.Refresh();
                    break;
                // Any theme name other than the two above, including unknown ones, lands here.
                default:
                    ButtonsHotColor = Color.FromArgb(205, 230, 247);
                    ButtonsHotDownColor = Color.FromArgb(205, 230, 247);
                    CollapseColor = Color.FromArgb(99, 104, 110);
                    TopCollapseColor = Color.White;
                    BottomCollapseColor = Color.White;
                    CloseColor = Color.FromArgb(99, 104, 110);
                    PanelBegin = Color.White;
                    TitleBegin = Color.White;
                    TitleEnd = Color.White;
                    ExplorerResizeBegin = Color.FromArgb(239, 239, 239);
                    ExplorerResizeEnd = Color.Empty;
                    InspectorResizeBegin = Color.FromArgb(239, 239, 239);
                    InspectorResizeEnd = Color.Empty;
                    Border = Color.White;
                    StyleManager.Style = eStyle.Office2010Silver;
                    break;
            }

            WinThemeSupport.ValidateRefresh(Obvaro);
        }
    }
}
