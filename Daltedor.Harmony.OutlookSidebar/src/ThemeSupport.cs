/*
 * Base holder for the colors, images, font and glyphs that the sidebar draws with. Subclasses fill
 * these properties in Refresh. The constructor takes the theme manager from harmony, calls Refresh
 * once and subscribes to its theme change event. On each change Refresh runs before this class
 * raises its own ThemeChanged, so listeners read the new values. DisposeManaged removes the
 * subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Daltedor.Harmony.UI;
using Daltedor.Utils;

namespace Daltedor.Harmony.OutlookSidebar
{
    /// <summary>
    /// Base theme support for Sidebar
    /// </summary>
    public abstract class ThemeSupport : DisposableBase
    {
        private EventHandler onThemeChanged;

        /// <summary>
        /// Add and remove run under a lock on this instance, so concurrent subscriptions don't
        /// overwrite one another.
        /// </summary>
        public event EventHandler ThemeChanged
        {
            add { lock (this) onThemeChanged += value; }
            remove { lock (this) onThemeChanged -= value; }
        }

        /// <summary>
        /// Setters are protected, so only subclasses change these values, normally inside Refresh.
        /// </summary>
        public Color ButtonsHotColor { get; protected set; }
        public Color ButtonsHotDownColor { get; protected set; }
        public Color Border { get; protected set; }
        public Color BottomCollapseColor { get; protected set; }
        public Image BottomCollapseImage { get; protected set; }
        public Color CloseColor { get; protected set; }
        public char CollapseChar { get; protected set; }
        public Color CollapseColor { get; protected set; }
        public Font CollapseFont { get; protected set; }
        public char ExpandChar { get; protected set; }
        public Color ExplorerResizeBegin { get; protected set; }
        public Color ExplorerResizeEnd { get; protected set; }
        public Color InspectorResizeBegin { get; protected set; }
        public Color InspectorResizeEnd { get; protected set; }
        public Color PanelBegin { get; protected set; }
        public Color TitleBegin { get; protected set; }
        public Color TitleEnd { get; protected set; }
        public Color TopCollapseColor { get; protected set; }
        public Image TopCollapseImage { get; protected set; }
        public DockStyle ExpandDock { get; protected set; }
        public Image AttachImage { get; protected set; }
        public Image AttachCircleImage { get; protected set; }
        public Image SearchImage { get; protected set; }
        public Image UploadImage { get; protected set; }
        public Image UploadCircleImage { get; protected set; }
        public Image UploadEmailImage { get; protected set; }
        public Image UploadEmailCircleImage { get; protected set; }
        public Image OneDriveLogoImage { get; protected set; }
        public Image SharePointLogoImage { get; protected set; }
        public Image TeamsLogoImage { get; protected set; }

        public Image ObvaroLogoCircleImage { get; protected set; }

        public Bitmap TitleLogoImage { get; protected set; }

        protected IThemeManager ThemeManager { get; private set; }
        protected IHarmony Obvaro { get; private set; }

        protected ThemeSupport(IHarmony harmony)
        {
            Obvaro = harmony;
            ThemeManager = harmony.ThemeManager;
            // A virtual call from the base constructor: a subclass's Refresh runs before that
            // subclass's constructor body, so it must not rely on fields set there.
            Refresh();
            // Subscribes only after the first Refresh, so every change notification finds the
            // values already filled.
            ThemeManager.ThemeChanged += themeManager_ThemeChanged;
        }

        protected abstract void Refresh();

        protected override void DisposeManaged()
        {
            ThemeManager.ThemeChanged -= themeManager_ThemeChanged;
            base.DisposeManaged();
        }

        private void OnThemeChanged(EventArgs e)
        {
            // Copies the delegate to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler handler = onThemeChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void themeManager_ThemeChanged(object sender, EventArgs e)
        {
            // Refreshes the values before notifying listeners, so handlers see the new theme.
            Refresh();
            OnThemeChanged(e);
        }
    }
}
