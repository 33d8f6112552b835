/*
 * Hosts an Outlook side panel inside a custom task pane for an explorer or an inspector window,
 * and stores its mode (Normal, Collapsed, Closed) and normal width in configuration kept per host
 * kind. A Sidebar is built with a widget host, and Attach then creates the task pane, a position
 * strategy and the nested panel tree. That tree is a SidebarPanel holding an optional
 * ResizeHandlePanel and a ContentPanel, which holds the title bar, the collapsed view, banners and
 * widgets. Mode changes go through SetMode, which fires a cancelable event and then notification
 * events that the nested panels handle to show or hide their parts. Every panel reads the static
 * theme chosen when a Sidebar is constructed and restyles itself on its ThemeChanged event.
 */
namespace Daltedor.Harmony.OutlookSidebar
{
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using log4net;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using Daltedor;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.UI;
using Daltedor.Harmony.OutlookSidebar.Controls;
using Daltedor.Harmony.OutlookSidebar.Properties;
using Daltedor.Native;
using Daltedor.Utils;
using Daltedor.Windows.Forms;
using Exception = System.Exception;
using Win32 = Daltedor.Native.Win32;
#endregion

/// <summary>
/// Owns the widget list, the mode and the last normal width. The nested panels keep a back
/// reference and call SetSidebarMode and LastNormalWidth on it instead of changing that state
/// themselves. Closing the Outlook window disposes it.
/// </summary>
public class Sidebar : ISidebar, IDisposable, IEventsProvider
{
    /// <summary>
    /// Configuration key for the mode. SaveState writes the enum name under it and RestoreState
    /// parses it without regard to case.
    /// </summary>
    public const string SidebarModeValueName = "SidebarModeNew_v1";
    /// <summary>
    /// Current width key. Values are written unscaled and scaled again when read.
    /// </summary>
    private const string StrWidthValueName = "LastWidth";
    /// <summary>
    /// RestoreSize reads this key only when StrWidthValueName yields 0.
    /// </summary>
    private const string WidthValueName = "LastNormalWidth2";
    /// <summary>
    /// deprecated version
    /// </summary>
    private const string UnscaledWidthValueName = "LastNormalWidth";
    /// <summary>
    /// Normal width used, after UIUtil.scale, when no stored key gives a positive width.
    /// </summary>
    private const int DefaultNormalWidth = 350;
    private const string ExplorerSiblingWindowClass = "rctrl_renwnd32";
    private const string InspectorSiblingWindowClass = "AfxWndW";
    /// <summary>
    /// Width at or below which SetWidth ignores a value and a drag ends in collapse. It starts as
    /// UIUtil.scale(81), and ResetCollapsedWidth can replace it.
    /// </summary>
    public int CollapsedWidth { get; private set; }
    private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly ICTPFactory _factory;
    private readonly IHarmony _harmony;
    private readonly object _lockObject = new object();
    private readonly object _outlookHost;
    private readonly IWidgetHost _widgetHost;
    private SidebarPanel _sidebarPanel;
    /// <summary>
    /// This field is static, so every Sidebar and every nested panel shares the instance from the
    /// most recent ThemeInit call.
    /// </summary>
    private static ThemeSupport _themeSupport;
    private bool _isDisposed;

    /// <summary>
    /// The host fields are set first because RestoreSize reads SidebarKind, which needs
    /// _widgetHost. ThemeInit must run before Attach, since the panels that Attach builds read
    /// _themeSupport in their constructors. The mode starts as Closed until RestoreState picks the
    /// real one.
    /// </summary>
    public Sidebar(IWidgetHost host, IHarmony harmony, ICTPFactory factory)
    {
        CollapsedWidth = UIUtil.scale(81);
        _harmony = harmony;
        _widgetHost = host;
        _outlookHost = host.OutlookWindow.OutlookObj;
        _factory = factory;
        _widgetHost.OutlookWindow.Closed += OutlookHost_Closed;
        Widgets = new List<IWidget>();
        _mode = SidebarMode.Closed;
        RestoreSize();
        ThemeInit(harmony);
    }

    /// <summary>
    /// Dark mode selects WinThemeSupport whatever the Office version. Otherwise Office 2013 and
    /// later share one theme, and unknown versions fall back to the 2010 theme. The result also
    /// replaces the static that every instance uses.
    /// </summary>
    public ThemeSupport ThemeInit(IHarmony harmony)
    {
        if (ThemeUtils.IsDarkMode())
        {
            _themeSupport = new WinThemeSupport(harmony);
        }
        else
		{
			switch(harmony.OfficeType)
			{
			case OfficeVersionEnum.Office2007:
				_themeSupport = new O2K7ThemeSupport(harmony);
				break;
			case OfficeVersionEnum.Office2010:
				_themeSupport = new O2K10ThemeSupport(harmony);
				break;
			case OfficeVersionEnum.Office2013:
			case OfficeVersionEnum.Office2016OrLater:
				_themeSupport = new O2K13ThemeSupport(harmony);
				break;
			default:
				_themeSupport = new O2K10ThemeSupport(harmony);
				break;
			}
		}
        return _themeSupport;
    }

    /// <summary>
    /// Replaces the threshold used by SetWidth and by the resize drag. It changes neither the
    /// current width nor the mode.
    /// </summary>
    public void ResetCollapsedWidth(int minWidth)
    {
        CollapsedWidth = minWidth;
    }

    /// <summary>
    /// The strategy is created before the panel because the SidebarPanel constructor reads
    /// _positionStrategy to decide whether to add its own resize handle. If creating the task pane
    /// fails, the strategy is null: the panel is still built but never attached, and no focus
    /// handler is added.
    /// </summary>
    public void Attach()
    {
        _positionStrategy = CreatePositionStartegy();
        _sidebarPanel = new SidebarPanel(this);
        if (_positionStrategy != null) _positionStrategy.Attach(SidebarMode);
        // When focus enters the content, SidebarTabToJava fires with no direction argument.
        if (_positionStrategy != null) _positionStrategy.ContentControl.FocusIn += delegate { this.FireEvent(new SidebarTabToJava()); };
    }

    /// <summary>
    /// A Left or Right dock setting wins, and any other value follows the UI direction. For
    /// example, with no explicit setting a right-to-left UI docks left and a left-to-right UI docks
    /// right.
    /// </summary>
    public static MsoCTPDockPosition DockPosition
    {
        get {
            var rtl = BiDiForm.IsRightToLeft;
            var dp = SidebarDockPosition.FromSettings();
            if (dp == SidebarDockPosition.Right) return MsoCTPDockPosition.msoCTPDockPositionRight;
            if (dp == SidebarDockPosition.Left) return MsoCTPDockPosition.msoCTPDockPositionLeft;
            return rtl ? MsoCTPDockPosition.msoCTPDockPositionLeft : MsoCTPDockPosition.msoCTPDockPositionRight;
        }
    }

    /// <summary>
    /// Valid only after Attach, because it reads the panel created there.
    /// </summary>
    public bool HasResizePanel
    {
        get
        {
            return _sidebarPanel.HasResizePanel;
        }
    }

    #region ISidebar Members

    public EventsDispatcher Events
    {
        get
        {
            return _widgetHost.Events;
        }
    }

    public IHarmony Addin
    {
        get
        {
            return _harmony;
        }
    }
    /// <summary>
    /// IntPtr.Zero until Attach creates the panel.
    /// </summary>
    public IntPtr Handle
    {
        get
        {
            return ContentControl != null ? ContentControl.Handle : IntPtr.Zero;
        }
    }

    public IntPtr MainWindowHandle
    {
        get
        {
            return _widgetHost.MainWindow;
        }
    }

    /// <summary>
    /// True before Attach as well as after disposal, since neither has a live panel.
    /// </summary>
    public bool IsDisposed
    {
        get
        {
            return ContentControl == null || ContentControl.IsDisposed;
        }
    }

    public bool IsO2K13
    {
        get
        {
            return Addin.IsO2K13;
        }
    }

    private int _lastNormalWidth;

    /// <summary>
    /// The setter goes through SetWidth with saving on. Assignments are therefore dropped outside
    /// Normal mode and at or below CollapsedWidth.
    /// </summary>
    public int LastNormalWidth
    {
        get { return _lastNormalWidth; }
        set { SetWidth(value, true); }
    }

    private SidebarMode _mode;

    public SidebarMode SidebarMode
    {
        get { return _mode; }
    }

    public static ThemeSupport Theme
    {
        get { return _themeSupport; }
    }

    /// <summary>
    /// Saves the new mode. SetMode describes the event order and cancellation.
    /// </summary>
    public bool SetSidebarMode(SidebarMode mode)
    {
        return SetMode(mode, true);
    }
    #endregion

    /// <summary>
    /// Accepts a width only when it is above CollapsedWidth and the mode is Normal. With
    /// CollapsedWidth 81, a width of 81 is ignored. A width of 82 is stored, saved when asked, and
    /// announced together with the panel's current height.
    /// </summary>
    private void SetWidth(int width, bool save)
    {
        if (width <= CollapsedWidth) return;
        if (_mode != SidebarMode.Normal) return;

        _lastNormalWidth = width;
        Log.DebugFormat("Setting size to {0}", width);
        if (save) SaveState();

        // ContentControl is the panel created by Attach, so Attach must have run before this line.
        this.FireEvent(new SidebarResized(width, ContentControl.Height));
    }

    /// <summary>
    /// Returns true only when the mode actually changes. A SidebarModeChanging handler can veto by
    /// setting Cancel, before any state changes. After the switch, the state is saved if asked,
    /// then the Before, main and After events fire in that order. Any exception is logged and the
    /// method returns false. If the exception comes from a handler after the assignment, _mode
    /// keeps the new value.
    /// </summary>
    private bool SetMode(SidebarMode value, bool save)
    {
        if (_mode != value)
        {
            try
            {
                var args = new SidebarModeChanging(_mode, value);
                this.FireEvent(args);
                if (args.Cancel) return false;

                var oldMode = _mode;
                _mode = value;
                // The state is saved before the change events, so handlers run with the new mode
                // already written to configuration.
                if (save) SaveState();
                this.FireEvent(new SidebarModeChanged.Before(value, oldMode));
                this.FireEvent(new SidebarModeChanged(value, oldMode));
                this.FireEvent(new SidebarModeChanged.After(value, oldMode));
                return true;
            }
            catch (Exception x)
            {
                string msg = string.Format("Failed reading sidebar mode from value '{0}'", value);
                Log.Error(msg, x);
            }
        }
        return false;
    }

    public IWidgetHost WidgetHost
    {
        get
        {
            return _widgetHost;
        }
    }

    public List<IWidget> Widgets { get; private set; }

    internal System.Windows.Forms.ContainerControl ContentControl
    {
        get
        {
            return _sidebarPanel;
        }
    }

    internal bool HostIsExplorer
    {
        get
        {
            return _widgetHost.OutlookWindow.IsExplorer;
        }
    }

    /// <summary>
    /// Uses the strategy's width, which the resize drag compares against, and falls back to the
    /// panel's width when there is no strategy.
    /// </summary>
    private int Width
    {
        get
        {
            return _positionStrategy != null ? _positionStrategy.Width : ContentControl.Width;
        }
    }

    /// <summary>
    /// Every width and mode read or write goes through this choice, so explorer and inspector
    /// windows keep separate entries.
    /// </summary>
    private IHarmonyConfiguration SidebarKind
    {
        get
        {
            return HostIsExplorer ? IHarmonyConfiguration.SidebarExplorer : IHarmonyConfiguration.SidebarInspector;
        }
    }

    /// <summary>
    /// Runs only once: the flag turns later calls, including the one from OutlookHost_Closed, into
    /// no-ops. Widgets go first and the list becomes null, so GetWidget then returns null and
    /// ShouldClose treats the sidebar as empty. The task pane is deleted last, after the controls
    /// it hosted.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed) return;
        _isDisposed = true;
        DisposeWidgets();
        UnregisterHostEvents();
        if (_positionStrategy != null) _positionStrategy.Dispose();
        if (ContentControl != null)
            ContentControl.Dispose();
        if(_ctp != null)
            _ctp.Delete();
    }

    public void AddBanner(IBanner banner)
    {
        _sidebarPanel.AddBanner(banner);
    }

    /// <summary>
    /// The list is updated before the panel, so ContentPanel.AddWidget already sees the new count
    /// when it decides whether a shelf is needed.
    /// </summary>
    public void AddWidget(IWidget widget)
    {
        Widgets.Add(widget);
        _sidebarPanel.AddWidget(widget);
    }

    /// <summary>
    /// Enables or disables the title bar.
    /// </summary>
    public void EnableToolbar(bool enabled)
    {
        _sidebarPanel.TitlePanelEnabled = enabled;
    }

    private CustomTaskPane _ctp;
    /// <summary>
    /// Set while widgets are being asked in ShouldClose, so a nested call can be detected.
    /// </summary>
    private bool _checkingClosability = false;

    /// <summary>
    /// Matches on the widget's Module using Equals and returns the first match. Returns null when
    /// nothing matches or after disposal.
    /// </summary>
    public IWidget GetWidget(IModule module)
    {
        return Widgets != null ? Widgets.Find(w => w.Module.Equals(module)) : null;
    }

    /// <summary>
    /// Unlike SetWidth, this stores the width in any mode, with no threshold check and no event.
    /// Only the width key is written, in unscaled form.
    /// </summary>
    public void SaveWidth(int newWidth)
    {
        _lastNormalWidth = newWidth;

        Log.DebugFormat("SaveWidth: size={0}", UIUtil.unscale(LastNormalWidth));
        SidebarKind.setProperty(StrWidthValueName, UIUtil.unscale(LastNormalWidth));
    }

    /// <summary>
    /// The width is written only in Normal mode. The mode is not written while it still equals the
    /// mode RestoreState applied, so an inspector that opened collapsed for one mail keeps the
    /// stored Normal preference. Once the mode differs, _restoredMode is cleared and every later
    /// call writes the mode.
    /// </summary>
    public void SaveState()
    {
        bool saveSize = SidebarMode == SidebarMode.Normal;
        bool saveMode = !_restoredMode.HasValue || SidebarMode != _restoredMode.Value;
        if (saveMode) _restoredMode = null;

        Log.DebugFormat("SaveState: saveSize={0}. saveMode={1}. size={2}, mode={3}", saveSize, saveMode, UIUtil.unscale(LastNormalWidth), SidebarMode);
        if (saveSize) SidebarKind.setProperty(StrWidthValueName, UIUtil.unscale(LastNormalWidth));
        if (saveMode) SidebarKind.setProperty(SidebarModeValueName, SidebarMode.ToString());
    }

    public void SelectWidget(IWidget widget)
    {
        _sidebarPanel.SelectWidget(widget);
    }

    /// <summary>
    /// With no widgets the close is allowed at once. Otherwise each widget is asked in order, and
    /// the loop stops at the first one that sets Cancel. A call arriving while another check runs
    /// is not passed to the widgets; it only sets InTaxonomy and returns, leaving Cancel as the
    /// caller had it.
    /// </summary>
    public void ShouldClose(CloseArgs closeArgs)
    {
        if (Widgets == null || Widgets.Count == 0)
        {
            closeArgs.Cancel = false;
            return;
        }
        // The lock covers only testing and setting the flag. The widget loop runs outside it, so
        // no widget is asked while the lock is held.
        lock (_lockObject)
        {
            if (_checkingClosability)
            {
                Log.Debug("In taxonomy");
                closeArgs.InTaxonomy = true;
                return;
            }
            _checkingClosability = true;
        }
        foreach (IWidget widget in Widgets)
        {
            widget.ShouldClose(closeArgs);
            if (closeArgs.Cancel)
            {
                Log.DebugFormat("Widget {0} canceled close", widget.Title);
                break;
            }
        }
        lock (_lockObject)
        {
            _checkingClosability = false;
        }
    }

    private static IntPtr Get2K7ExplorerMiddleHandle(IntPtr parentHandle)
    {
        return Win32.FindWindowEx(parentHandle, IntPtr.Zero, ExplorerSiblingWindowClass, null);
    }

    private static IntPtr Get2K7InterceptorMiddleHandle(IntPtr parentHandle)
    {
        return Win32.FindWindowEx(parentHandle, IntPtr.Zero, InspectorSiblingWindowClass, null);
    }

    private BaseCTPPositionStrategy _positionStrategy;
    /// <summary>
    /// Creates the custom task pane titled with the product name, then picks the strategy from
    /// configuration: "ctp" selects SimpleCTPPositionStrategy and any other value selects
    /// CTPPositionStrategy. Any exception is logged and null is returned, which Attach and Dispose
    /// check for. If CreateCTP succeeded but a strategy constructor threw, _ctp stays set and
    /// Dispose deletes it.
    /// </summary>
    private BaseCTPPositionStrategy CreatePositionStartegy()
    {
        try
        {
            _ctp = _factory.CreateCTP(
                "Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx",
                _harmony.ConfigurationProvider.BrandingConfiguration.ProductName,
                _outlookHost);

            return SidebarConfiguration.SidebarReparentToControl.getValue() == "ctp"
                   ? new SimpleCTPPositionStrategy(this, _ctp, DockPosition)
                   : (BaseCTPPositionStrategy)new CTPPositionStrategy(this, _ctp, DockPosition);
        }
        catch (Exception e)
        {
            Log.Error("could not attach sidebar", e);
        }

        return null;
    }

    /// <summary>
    /// Disposes every widget, then drops the list. Only Dispose calls it.
    /// </summary>
    private void DisposeWidgets()
    {
        foreach (IWidget widget in Widgets)
            widget.Dispose();
        Widgets = null;
    }

    private void OutlookHost_Closed(object sender, EventArgs args)
    {
        Dispose();
    }

    /// <summary>
    /// Tries three keys in turn and keeps the scaled default when none gives a positive result. For
    /// example, if StrWidthValueName holds 0 and WidthValueName holds 400, the width becomes
    /// UIUtil.scale(400). A value found only under the oldest key is unscaled, copied to
    /// StrWidthValueName for later runs, then scaled back.
    /// </summary>
    private void RestoreSize()
    {
        _lastNormalWidth = UIUtil.scale(DefaultNormalWidth);

        int width = SidebarKind.getIntProperty(StrWidthValueName);
        if (width == 0) width = SidebarKind.getIntProperty(WidthValueName);
        if (width == 0)
        {
            width = UIUtil.unscale(SidebarKind.getIntProperty(UnscaledWidthValueName));
            Log.DebugFormat("RestoreSize upgrading size to {0}", width);
            if (width > 0) SidebarKind.setProperty(StrWidthValueName, width);
        }
        width = UIUtil.scale(width);
        Log.DebugFormat("RestoreSize set width to {0}", width);
        if (width > 0) _lastNormalWidth = width;
    }

    /// <summary>
    /// Mode applied by the last RestoreState. SaveState compares against it and clears it at the
    /// first save whose mode differs.
    /// </summary>
    private SidebarMode? _restoredMode;

    /// <summary>
    /// Explorers default to Normal and inspectors to Collapsed. A stored name overrides the
    /// default, matched without regard to case; a name that fails to parse is logged and ignored.
    /// The mode is applied without saving, so this choice does not overwrite the stored preference.
    /// </summary>
    public void RestoreState(bool fullyOpen)
    {
        SidebarMode mode = HostIsExplorer ? SidebarMode.Normal : SidebarMode.Collapsed;
        string propertyStr = SidebarKind.getProperty(SidebarModeValueName);
        try {
            if (CultureUtils.NotEmpty(propertyStr))
                mode = (SidebarMode)Enum.Parse(typeof(SidebarMode), propertyStr, true);
        }
        catch (Exception x) {
            Log.Warn("Failed reading sidebar mode from value '{0}'".format(propertyStr), x);
        }

        // An inspector with a stored Normal and fullyOpen false starts Collapsed; with fullyOpen
        // true it starts Normal. An explorer keeps whatever was stored.
        bool isExpandOnMail = !HostIsExplorer && mode == SidebarMode.Normal && !fullyOpen;
        _restoredMode = isExpandOnMail ? SidebarMode.Collapsed : mode;

        SetMode(_restoredMode.Value, false);
    }

    /// <summary>
    /// Exceptions here are logged and swallowed, so Dispose still goes on to the strategy, the
    /// panel and the task pane.
    /// </summary>
    private void UnregisterHostEvents()
    {
        try
        {
            _widgetHost.OutlookWindow.Closed -= OutlookHost_Closed;
        }
        catch (Exception x)
        {
            Log.Error("Unregister Host Events failed", x);
        }
    }

    /// <summary>
    /// Messages without a {0} placeholder come back unchanged. Otherwise the placeholder is filled
    /// with one of two product display strings, chosen by a configuration flag.
    /// </summary>
    public static string fixMSProductName(string msg)
    {
        if (msg.Contains("{0}"))
            return string.Format(msg, Office365Configuration.SupportMicrosoftTeams.isTrue() ? DisplayStrings.InfoTip_MSProduct : DisplayStrings.InfoTip_MSProductEnt);
        return msg;
    }

    /// <summary>
    /// View shown in Collapsed mode; clicking its inner content switches the sidebar to Normal. Its
    /// images are added on Load, based on the theme, the host kind and, for inspectors, the current
    /// item.
    /// </summary>
    private class CollapsedContentPanel : CustomDrawButton
    {
        private readonly Sidebar _sidebar;
        private SideContent _content;

        public CollapsedContentPanel(Sidebar sidebar)
        {
            _sidebar = sidebar;
            // The inner content follows the client width here and in the Resize handler. Its top
            // and height are set on Load.
            _content = new SideContent();
            _content.Left = ClientRectangle.Left;
            _content.Width = ClientRectangle.Width;
            _content.MouseUp += (s, e) => { _sidebar.SetSidebarMode(SidebarMode.Normal); };
            Controls.Add(_content);

            Load += CollapsedContentPanel_Load;
            Resize += CollapsedContentPanel_Resize;
        }

        /// <summary>
        /// Content starts UIUtil.scale(245) from the top and fills the rest. Explorers show either
        /// a search image with a tooltip or, when the theme has one, its bottom collapse image. For
        /// inspectors, a sent mail shows an upload image, chosen by whether it has supported
        /// attachments, and an unsent mail shows the attach image. Any other item shows none. The
        /// three logo images or the bottom collapse image are added after that.
        /// </summary>
        private void CollapsedContentPanel_Load(object sender, EventArgs e)
        {
            UIUtil.SetUICulture();

            ThemeSupport theme = _themeSupport;
            _content.Top = UIUtil.scale(245);
            _content.Height = Height - _content.Top;
            _content.Visible = true;
            string tooltip;
            if (_sidebar.WidgetHost.OutlookWindow.IsExplorer)
            {
                if (theme.BottomCollapseImage == null)
                {
                    tooltip = fixMSProductName(DisplayStrings.ExplorerSearchBanner);
                    _content.Add(tooltip, theme.SearchImage, UIUtil.scale(64));
                    _content.DynamicToolTipText = tooltip;
                }
                else
                {
                    _content.Add(theme.BottomCollapseImage, -1, true);
                }
            }
            else {
                IOutlookWindow outlookWindow = _sidebar.WidgetHost.OutlookWindow;
                // When the window object is not an InspectorClass, the content stays empty.
                if (outlookWindow == null || !(outlookWindow.OutlookObj is InspectorClass))
                    return;

                var inspector = (InspectorClass)outlookWindow.OutlookObj;
                Image img = null;
                tooltip = null;
                using(var i = inspector.CurrentItem.RefDisposer())
                {
                    if (i.Item is MailItem)
                    {
                        var mail = (MailItem) i.Item;
                        if (mail.Sent)
                        {
                            if (_sidebar.Addin.HasSupportedAttachments(outlookWindow.OutlookObj, false))
                            {
                                img = theme.UploadImage;
                                tooltip = fixMSProductName(DisplayStrings.InspectorReadWithAttachmentsBanner);
                            }
                            else
                            {
                                img = theme.UploadEmailImage;
                                tooltip = fixMSProductName(DisplayStrings.InspectorReadBanner);
                            }
                        }
                        else
                        {
                            img = theme.AttachImage;
                            tooltip = fixMSProductName(DisplayStrings.InspectorEditBanner);
                        }
                    }
                }
                // The branding bitmap is only tested for null, then disposed by the using block.
                // When present, it suppresses the item image.
                using (Bitmap branding69x210 = _sidebar.Addin.ConfigurationProvider.BrandingConfiguration.SidebarUpper69x210)
                    if (branding69x210 == null && img != null) _content.Add(img, 0, false);
				if (theme.BottomCollapseImage == null)
				{
					_content.Add(theme.TeamsLogoImage, -1, true);
					_content.Add(theme.SharePointLogoImage, -1, true);
					_content.Add(theme.OneDriveLogoImage, -1, true);
				}
				else
				{
					_content.Add(theme.BottomCollapseImage, -1, true);
				}
                // The tooltip is null when the item is not a mail item, so no tooltip appears.
                _content.ToolTipText = tooltip;
            }
        }

        private void CollapsedContentPanel_Resize(object sender, EventArgs e)
        {
            _content.Left = ClientRectangle.Left;
            _content.Width = ClientRectangle.Width;
            _content.Height = Height - _content.Top;
        }

        /// <summary>
        /// Returns the base border rectangle widened by one pixel.
        /// </summary>
        protected override Rectangle GetBorderRectangle()
        {
            //overriding to fix the border and corner glitchs on cosmetic border
            var ans = base.GetBorderRectangle();
            ans.Width += 1;
            return ans;
        }

        /// <summary>
        /// Win32Utils.HandleSetCursor receives the arrow cursor, and default processing is skipped
        /// when it reports the message handled. After default processing, each WM_SHOWWINDOW, which
        /// Windows sends on both show and hide, fires ShownArgs on the add-in.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (Win32Utils.HandleSetCursor(ref m, Win32.IDC_ARROW))
                return;

            base.WndProc(ref m);
            if (m.Msg == (int) WindowsMessages.WM_SHOWWINDOW)
                _sidebar.Addin.FireEvent(new ShownArgs(_sidebar));

        }
    }

    /// <summary>
    /// Lays out the title bar at the top, banners at the top or bottom, and either the collapsed
    /// view or the widget content filling the rest. RefreshContentControls switches between these
    /// on every mode change.
    /// </summary>
    private class ContentPanel : CustomDrawPanel
    {
        private readonly SidebarActiveModuleRestoreLogic _activationLogic;
        private readonly IList<Control> _bannerCotrols;
        private readonly CustomDrawButton _collapsedContentPanel;
        private readonly Sidebar _sidebar;
        private readonly ContentPanelTitle _titlePanel;
        /// <summary>
        /// Makes sure the shelf Paint handler below is attached only once.
        /// </summary>
        private Boolean _addOnce = false;
        private Boolean _selectActiveModule = false;
        private Control _shelfContol;
        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string across the session, so
        /// other code can send this message to the panel by name.
        /// </summary>
        private int WM_TAKEFOCUS = Win32.RegisterWindowMessage("_WM_TAKEFOCUS_");

        public ContentPanel(Sidebar sidebar)
        {
            _sidebar = sidebar;
            _activationLogic = new SidebarActiveModuleRestoreLogic();
            // One scaled pixel of padding, on the left and top only.
            int d = UIUtil.scale(1);
            this.Padding = new Padding(d, d, 0, 0);
            _titlePanel = new ContentPanelTitle(sidebar, UIUtil.scale(28)) { Dock = DockStyle.Top };
            _collapsedContentPanel = new CollapsedContentPanel(_sidebar) { Dock = DockStyle.Fill, Visible = false };
            _collapsedContentPanel.MouseUp += (s, e) => { sidebar.SetSidebarMode(SidebarMode.Normal); };
            UpdateLookAndFeel();
            // Added before the title because docking lays out later-added controls first. The
            // title therefore takes its top strip and the collapsed view fills what remains.
            Controls.Add(_collapsedContentPanel);
            Controls.Add(_titlePanel);
            _themeSupport.ThemeChanged += ThemeSupport_ThemeChanged;
            sidebar.AddHandler<SidebarModeChanged>(sidebarManager_SidebarModeChanged);
            _bannerCotrols = new List<Control>();
        }

        /// <summary>
        /// A WParam of 1 moves focus forward into the title toolbar, and any other value moves it
        /// backward. Other messages get default handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_TAKEFOCUS)
            {
                // Setting focus to proper control
                _titlePanel.SetFocusToActiveControl(m.WParam.ToInt64() == 1);
            }
            else
                base.WndProc(ref m);
        }

        public bool TitlePanelEnabled
        {
            set
            {
                _titlePanel.Enabled = value;
            }
        }

        /// <summary>
        /// Runs on the panel's UI thread. Each banner is wrapped in a panel docked to the top or
        /// bottom at the banner's height. The wrapper is recorded so RefreshContentControls shows
        /// it only in Normal mode.
        /// </summary>
        public void AddBanner(IBanner banner)
        {
            Control control = banner.Control;

            this.Invoke(() =>
            {
                var panel = new CustomDrawPanel { Dock = (banner.Position == BannerPosition.Top)?DockStyle.Top:DockStyle.Bottom, Height = control.Height, BackColor = ThemeUtils.GetAppBgColor() };
                control.Dock = DockStyle.Fill;
                panel.Controls.Add(control);
                Controls.Add(panel);
                _bannerCotrols.Add(panel);
            });
        }

        /// <summary>
        /// With one widget, its control fills the panel directly. When a second arrives, a
        /// ShelfControl is built holding the first widget plus the new one and takes the single
        /// control's place; later widgets join that shelf. Child index 0 makes the content dock
        /// last, so it fills the space the title and banners leave.
        /// </summary>
        public void AddWidget(IWidget widget)
        {
            if (_sidebar.Widgets.Count > 1)
            {
                if (!(_shelfContol is ShelfControl))
                {
                    _shelfContol = new ShelfControl();
                    var w = _sidebar.Widgets[0];
                    ((ShelfControl)_shelfContol).AddControl(w.Title, w.Control);
                    if (!_addOnce)
                    {
                        // On each shelf paint, the active module is reselected unless
                        // _selectActiveModule is set, and the flag is cleared afterwards.
                        _shelfContol.Paint += delegate
                        {
                            if (!_selectActiveModule)
                            {
                                _activationLogic.ReselectActiveModule(_shelfContol, _sidebar);
                            }
                            _selectActiveModule = false;
                        };
                        _addOnce = true;
                    }
                }

                ((ShelfControl)_shelfContol).AddControl(widget.Title, widget.Control);
                ((ShelfControl)_shelfContol).OnControlSelected += ContentPanel_OnControlSelected;

                widget.Control.Dock = DockStyle.Fill;
            }
            else
            {
                _shelfContol = widget.Control;
            }

            Controls.Add(_shelfContol);
            Controls.SetChildIndex(_shelfContol, 0);
            _shelfContol.Dock = DockStyle.Fill;
            RefreshContentControls();
        }

        /// <summary>
        /// Does nothing unless a shelf exists. Otherwise it selects the widget's control and
        /// records its module name as active.
        /// </summary>
        public void SelectWidget(IWidget widget)
        {
            if (_sidebar.Widgets.Count <= 1 || !(_shelfContol is ShelfControl))
            {
                return;
            }

            ((ShelfControl)_shelfContol).SelectedControl = widget.Control;
            _activationLogic.ActiveModule = widget.Module.Name;
        }

        /// <summary>
        /// Finds the widget by control reference. The recorded name is what the restore logic
        /// reselects on paint.
        /// </summary>
        private void ContentPanel_OnControlSelected(Control ctrl)
        {
            _activationLogic.ActiveModule = _sidebar.Widgets.Find(w => w.Control == ctrl).Module.Name;
        }

        /// <summary>
        /// Normal shows widgets and banners, Collapsed shows only the collapsed view, and Closed
        /// hides all of them. The title bar is not touched here; it handles the mode itself.
        /// </summary>
        private void RefreshContentControls()
        {
                bool normal = _sidebar.SidebarMode == SidebarMode.Normal;
                bool collapsed = _sidebar.SidebarMode == SidebarMode.Collapsed;

                _collapsedContentPanel.Visible = collapsed;

                if (_shelfContol != null)
                    _shelfContol.Visible = normal;

                foreach (Control ctrl in _bannerCotrols)
                    ctrl.Visible = normal;
                this.Invalidate();
        }

        private void ThemeSupport_ThemeChanged(object sender, EventArgs e)
        {
            UpdateLookAndFeel();
        }

        /// <summary>
        /// Styles the panel and the collapsed view from the current theme. The End colors are
        /// empty, so hover and pressed states use flat theme colors.
        /// </summary>
        private void UpdateLookAndFeel()
        {
            ThemeSupport theme = _themeSupport;
            BackColor = theme.PanelBegin;
            CustomBorderColor = theme.Border;
            CustomBorderStyle = BorderStyle.FixedSingle;

            _collapsedContentPanel.BackColor = Color.Transparent;
            _collapsedContentPanel.OverBackColor = _themeSupport.ButtonsHotColor;
            _collapsedContentPanel.OverBackColorEnd = Color.Empty;
            _collapsedContentPanel.DownBackColor = _themeSupport.ButtonsHotDownColor;
            _collapsedContentPanel.DownBackColorEnd = Color.Empty;
            _collapsedContentPanel.CustomBorderColor = theme.Border;
            _collapsedContentPanel.CustomBorderStyle = BorderStyle.Fixed3D;
            _collapsedContentPanel.Paint += collapsedContentPanel_Paint;
        }

        /// <summary>
        /// Draws only in Collapsed mode: a vertical gradient over this panel's bounds shifted 5
        /// pixels left, then the top collapse image centered horizontally. For example, bounds 81
        /// wide and an image 21 wide give an inset of 30 on each side, leaving a 21-pixel
        /// rectangle.
        /// </summary>
        private void collapsedContentPanel_Paint(object sender, PaintEventArgs e)
        {
            if (_sidebar.SidebarMode != SidebarMode.Collapsed)
                return;

            Rectangle bounds = Bounds;
            bounds.Offset(-5, 0);
            using (Brush brush = new LinearGradientBrush(bounds, _themeSupport.TopCollapseColor, _themeSupport.BottomCollapseColor, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, bounds);

            // get top arrow image
            ThemeSupport theme = _themeSupport;

            // center horizontally the arrow image
            bounds.Inflate(-(bounds.Width - theme.TopCollapseImage.Width) / 2, 0);
            e.Graphics.DrawImageUnscaled(theme.TopCollapseImage, bounds);
        }

        private void sidebarManager_SidebarModeChanged(object sender, SidebarModeChanged e)
        {
            RefreshContentControls();
        }

        /// <summary>
        /// Removes the subscription from the shared static theme, so the theme neither holds nor
        /// calls the disposed panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            _themeSupport.ThemeChanged -= ThemeSupport_ThemeChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Toolstrip renderer that draws no border on the title strip, and dark or high-contrast
    /// backgrounds for menus and buttons.
    /// </summary>
    private class NoBorderRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Hides the base member of the same name. Returns the system window color in high contrast
        /// and the app background otherwise; the options menu items also use it.
        /// </summary>
        public new static Color MenuColor
        {
            get
            {
                return ThemeUtils.IsHighContrast() ? SystemColors.Window : ThemeUtils.GetAppBgColor();
            }
        }
        private static Color DarkSelectionColor = Color.FromArgb(83, 83, 83);
        /// <summary>
        /// Highlight color for hovered menu items in high contrast and dark mode.
        /// </summary>
        public new static Color MenuHilite
        {
            get
            {
                return ThemeUtils.IsHighContrast() ? SystemColors.Highlight : DarkSelectionColor;
            }
        }
        public NoBorderRenderer()
            : base()
        {
        }

        /// <summary>
        /// Top-level strips get no border at all. Dropdowns get the base border, and the connected
        /// area where the dropdown meets its owner is filled with the dark or high-contrast text
        /// color.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip.IsDropDown) {
                base.OnRenderToolStripBorder(e);
                using (var dkBrush = new SolidBrush(ThemeUtils.IsHighContrast() ? SystemColors.WindowText : DarkSelectionColor)) {
                    e.Graphics.FillRectangle(dkBrush, e.ConnectedArea);
                }
            }
        }

        /// <summary>
        /// Only a selected button in dark mode gets a flat grayed fill one pixel smaller than the
        /// item; every other case uses the base look.
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (!(ThemeUtils.IsDarkMode() && e.Item.Selected)) {
                base.OnRenderButtonBackground(e);
            } else {
                Rectangle bounds = new Rectangle(0, 0, e.Item.Size.Width - 1, e.Item.Size.Height - 1);
                using(var brush= new SolidBrush(ThemeUtils.GetGrayedColor()))
                    e.Graphics.FillRectangle(brush, bounds);
            }
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (!(ThemeUtils.IsDarkMode() && (e.Item.Selected || e.Item.Pressed))) {
                base.OnRenderDropDownButtonBackground(e);
            } else {
                Rectangle bounds = new Rectangle(0, 0, e.Item.Size.Width - 1, e.Item.Size.Height - 1);
                using(var brush = new SolidBrush(DarkSelectionColor))
                    e.Graphics.FillRectangle(brush, bounds);
            }
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            if (ThemeUtils.IsDarkMode())
            {
                // fill in color for image margin
                using (Brush br = new SolidBrush(MenuColor))
                {
                    e.Graphics.FillRectangle(br, e.AffectedBounds);
                }
            }
            else
                base.OnRenderImageMargin(e);
        }
        /// <summary>
        /// In high contrast or dark mode, selected and enabled items get a rounded fill. The fill
        /// is inset UIUtil.scale(4) horizontally and UIUtil.scale(2) vertically, with a corner
        /// radius of UIUtil.scale(3).
        /// </summary>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if ((ThemeUtils.IsHighContrast() || ThemeUtils.IsDarkMode()) &&
                e.Item.Selected && e.Item.Enabled)
            {
                Rectangle bounds = new Rectangle(0, 0, e.Item.Size.Width-1, e.Item.Size.Height-1);
                bounds.Inflate(-UIUtil.scale(4), -UIUtil.scale(2));

                // Rounded corners
                using (GraphicsPath path = GraphicHelpers.RoundedRect(bounds, UIUtil.scale(3)))
                using (Brush backBrush = new SolidBrush(MenuHilite))
                {
                    e.Graphics.FillPath(backBrush, path);
                }
            }
            else
                base.OnRenderMenuItemBackground(e);
        }
    }

    /// <summary>
    /// Title toolbar that can take keyboard focus and opens dropdowns on mouse up.
    /// </summary>
    private class ContentPanelToolStrip : ToolStrip
    {
        public ContentPanelToolStrip()
        {
            Renderer = new NoBorderRenderer();
            this.AccessibleRole = AccessibleRole.ToolBar;

        }

        /// <summary>
        /// Selects the first selectable item going forward or the last going backward.
        /// </summary>
        public void TakeFocus(bool fwd)
        {
            this.Focus();
            this.Select(true, fwd);
            this.Invalidate();
        }

        public void SetFocus(ToolStripItem item)
        {
            this.Focus();
            item.Select();
            this.Invalidate();
        }

        /// <summary>
        /// While a dropdown button is pressed, mouse moves are not passed on, so hovering other
        /// items does not switch the open menu.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs mea)
        {
            // don't activate over dropdown items when a dropdown is already opened
            foreach (ToolStripItem item in Items) {
                if (item is ToolStripDropDownButton && item.Pressed) return;
            }
            base.OnMouseMove(mea);
        }

        /// <summary>
        /// Opens a dropdown button's menu on release, before base handling runs.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mea)
        {
            ToolStripItem item = GetItemAt(mea.X, mea.Y);
            if (item is ToolStripDropDownButton)
                ((ToolStripDropDownButton)item).ShowDropDown();
            base.OnMouseUp(mea);
        }

        /// <summary>
        /// Keys go to ProcessDialogKey first, and base key handling runs only when it declines
        /// them.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!ProcessDialogKey(e.KeyData))
                base.OnKeyDown(e);
        }
    }

    /// <summary>
    /// Title bar with a right-aligned toolbar and, in Normal mode, a logo drawn to its left. The
    /// toolbar holds navigation, options, collapse, expand and optional close buttons. Button
    /// visibility follows mode events. Other components drive the five navigation buttons through
    /// the EnableSidebarButton, ShowSidebarButton and SetFocusToSidebarButton events.
    /// </summary>
    private sealed class ContentPanelTitle : CustomDrawPanel
    {
        /// <summary>
        /// This flag is static, so only the first title created in the process flips its logo for
        /// right-to-left.
        /// </summary>
        private static bool _logoRotated = false;
        private static bool temp = false;
        private readonly Daltedor.Harmony.Preferences.BrandingConfiguration _branding;
        private readonly ContentPanelToolStrip _toolstrip;
        private readonly ToolStripSeparator _separator;
        private readonly ToolStripButton _close;
        private readonly ToolStripButton _collapse;
        private readonly ToolStripButton _expand;
        private readonly ToolStripDropDownButton _options;
        private readonly ToolStripButton _histBack;
        private readonly ToolStripButton _histForeward;
        private readonly ToolStripButton _histHist;
        private readonly ToolStripButton _showNext;
        private readonly ToolStripButton _showPrevious;
        /// <summary>
        /// Navigation buttons that a mode change must not show. A button leaves the list when a
        /// ShowSidebarButton event makes it visible.
        /// </summary>
        private readonly List<ToolStripItem> _excludedControls;
        private readonly Sidebar _sidebar;
        private readonly Bitmap _obvaroLogo;

        public ContentPanelTitle(Sidebar sidebar, int height)
        {
            Log.Info("Creating a new ContentPanelTitle");
            _sidebar = sidebar;
            _excludedControls = new List<ToolStripItem>();
            Height = height;
            // Caps the title at its initial height, so docking cannot stretch it.
            MaximumSize = new Size(MaximumSize.Width, Height);
            ThemeSupport theme = _themeSupport;
            IConfigurationProvider configuration = _sidebar._harmony.ConfigurationProvider;
            _branding = configuration.BrandingConfiguration;

            Font buttonFont = new Font("Lucida Sans Unicode", 10, FontStyle.Bold);


            _histBack = new SkipableToolStripButton();
            _histForeward = new SkipableToolStripButton();
            _histHist = new SkipableToolStripButton();
            _showNext = new SkipableToolStripButton();
            _showPrevious = new SkipableToolStripButton();
            _separator = new ToolStripSeparator();

            _collapse = new SkipableToolStripButton();
            _expand = new SkipableToolStripButton();
            _options = new SkipableToolStripDropDownButton();
            _close = new SkipableToolStripButton();
            _close.Visible = false;
            _close.VisibleChanged += delegate { };

            _toolstrip = new ContentPanelToolStrip();
            _toolstrip.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            _toolstrip.Dock = DockStyle.None;
            _toolstrip.ImageScalingSize = new Size(UIUtil.scale(20), UIUtil.scale(20));
            _toolstrip.Items.AddRange(new ToolStripItem[] { _histBack, _histForeward, _histHist, _showNext, _showPrevious, _separator, _options, _collapse, _expand});
            // The close button goes into the toolbar only when configuration allows it.
            if (SidebarConfiguration.ShowCloseButton.isTrue()) _toolstrip.Items.Add(_close);
            _toolstrip.Location = new Point(0, 0);
            _toolstrip.Size = new Size(UIUtil.scale(120), height);
            _toolstrip.TabIndex = 1;
            _toolstrip.TabStop = true;
            _toolstrip.BackColor = System.Drawing.Color.Transparent;
            _toolstrip.ForeColor = ThemeUtils.GetAppFgColor();
            _toolstrip.GripStyle = ToolStripGripStyle.Hidden;
            // With a left dock, the collapse and expand images swap, so the arrows point the right
            // way for that side.
            bool isLeft = DockPosition == MsoCTPDockPosition.msoCTPDockPositionLeft;
            _histBack.Image = ContentPanelTitle.adjustToTheme(Resources.Back_Enabled);
            _histForeward.Image = ContentPanelTitle.adjustToTheme(Resources.Next_Enabled);
            _histHist.Image = ContentPanelTitle.adjustToTheme(Resources.Hist_Enabled);
            _showNext.Image = ContentPanelTitle.adjustToTheme(Resources.Down_Enabled);
            _showPrevious.Image = ContentPanelTitle.adjustToTheme(Resources.Up_Enabled);
            _separator.Width = 12;

            _options.Text = "⋮";
            _options.Font = new Font(_options.Font, FontStyle.Bold);
            _options.TextAlign = ContentAlignment.MiddleCenter;
            _collapse.Image = ContentPanelTitle.adjustToTheme(isLeft ? Resources.Expand_Enabled : Resources.Collapse_Enabled);
            _expand.Image = ContentPanelTitle.adjustToTheme(isLeft ? Resources.Collapse_Enabled : Resources.Expand_Enabled);
            _close.Image = ContentPanelTitle.adjustToTheme(Resources.Close_Enabled);

            // All five navigation buttons start hidden and disabled, so the separator also starts
            // hidden. They also start in _excludedControls.
            _histBack.Visible = _histForeward.Visible = _histHist.Visible = _showNext.Visible = _showPrevious.Visible = _histBack.Enabled = _histForeward.Enabled = _histHist.Enabled = _showNext.Enabled = _showPrevious.Enabled = false;
            _separator.Visible = _histBack.Visible || _histForeward.Visible || _histHist.Visible || _showNext.Visible || _showPrevious.Visible;
            _excludedControls.AddRange(new ToolStripItem[] { _histBack, _histForeward, _histHist, _showNext, _showPrevious });
            Controls.Add(_toolstrip);
            _toolstrip.ResumeLayout(false);
            _toolstrip.PerformLayout();
            _toolstrip.Top = 0;

            // Keeps the toolbar flush right and vertically centered whenever the title resizes.
            SizeChanged += delegate
                               {
                                   _toolstrip.Left = Width - _toolstrip.Width;
                                   _toolstrip.Top = (Height - _toolstrip.Height)/2;
                               };

            ToolTip tip = new ToolTip();

            _obvaroLogo = CreateObvaroLogo();
            if (BiDiForm.IsRightToLeft && !_logoRotated)
            {
                _obvaroLogo.RotateFlip(RotateFlipType.RotateNoneFlipX);
                _logoRotated = true;
            }

            SetButtonTooltip(tip, _options, formatTooltip(DisplayStrings.ShowMenu, SidebarConfiguration.SidebarHotkeysMenu));
            SetButtonTooltip(tip, _expand, formatTooltip(DisplayStrings.Expand, SidebarConfiguration.SidebarHotkeysFocus));
            SetButtonTooltip(tip, _collapse, formatTooltip(DisplayStrings.Minimize, SidebarConfiguration.SidebarHotkeysMinimize));
            SetButtonTooltip(tip, _close, formatTooltip(DisplayStrings.Close, SidebarConfiguration.SidebarHotkeysClose));
            SetButtonTooltip(tip, _histBack, DisplayStrings.HistoryBackTooltip);
            SetButtonTooltip(tip, _histForeward, DisplayStrings.HistoryForwardTooltip);
            SetButtonTooltip(tip, _histHist, DisplayStrings.HistoryTooltip);
            SetButtonTooltip(tip, _showNext, DisplayStrings.PropertiesShowNext);
            SetButtonTooltip(tip, _showPrevious, DisplayStrings.PropertiesShowPrevious);
            Font = new Font("Calibri", 18, FontStyle.Bold, GraphicsUnit.Pixel, 1, true);
            UpdateLookAndFeel();
            theme.ThemeChanged += ThemeManager_ThemeChanged;
            sidebar.AddHandler<SidebarModeChanged>(sidebarManager_SidebarModeChanged);
            _collapse.Click += (s, e) => _sidebar.SetSidebarMode(SidebarMode.Collapsed);
            _expand.Click += (s, e) => _sidebar.SetSidebarMode(SidebarMode.Normal);
            _close.Click += (s, e) => _sidebar.SetSidebarMode(SidebarMode.Closed);
            initOptions();
            AddHistMouseListeners(_histBack, NavigationButton.Back);
            AddHistMouseListeners(_histForeward, NavigationButton.Foreward);
            AddHistMouseListeners(_histHist, NavigationButton.History);
            AddHistMouseListeners(_showNext, NavigationButton.Next);
            AddHistMouseListeners(_showPrevious, NavigationButton.Previous);

            // Maps the event's enum value to its navigation button and sets whether it is enabled.
            _sidebar.AddHandler<EnableSidebarButton>(delegate(object sender, EnableSidebarButton args)
            {
                var button = GetHistroyButton(args.Button);
                button.Enabled = args.Enabled;
                button.Invalidate();
            });

            // A button shown here appears at once only in Normal mode; otherwise it appears at the
            // next switch to Normal, because it is no longer excluded. Hiding adds the button to
            // the exclusion list at most once.
            _sidebar.AddHandler<ShowSidebarButton>(delegate(object sender, ShowSidebarButton args)
            {
                var button = GetHistroyButton(args.Button);
                if (args.Visible) _excludedControls.Remove(button);
                else if (!_excludedControls.Contains(button)) _excludedControls.Add(button);
                button.Visible = args.Visible && _sidebar.SidebarMode == SidebarMode.Normal;
                showSeparatorIfNeeded(false);
                Invalidate();
            });

            _sidebar.AddHandler<SetFocusToSidebarButton>(delegate(object sender, SetFocusToSidebarButton args)
            {
                var button = GetHistroyButton(args.Button);
                _toolstrip.SetFocus(button);
            });
        }
        
        /// <summary>
        /// Builds the options menu once, from the add-in's UI commands. Commands not visible at
        /// that moment are left out for good, and a caption of "-" becomes a separator. Every other
        /// command becomes an item that calls Execute when clicked. Enabled state and colors are
        /// refreshed at every opening, and a ShowOptionsMenu event opens the menu from elsewhere.
        /// </summary>
        private void initOptions()
        {
            var dropdown = new CustomToolStripDropDownMenu();
            dropdown.AutoClose = true;
            // When the menu closes for any reason other than an item click, Close is called on it
            // again.
            dropdown.Closed += delegate(object s, ToolStripDropDownClosedEventArgs e) { if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked) dropdown.Close(); };
            _options.ShowDropDownArrow = false;
            _options.DropDown = dropdown;
            _options.DropDown.ImageScalingSize = new Size(UIUtil.scale(14), UIUtil.scale(14));
            foreach (IUICommand command in _sidebar._harmony.UICommands)
            {
                // The click lambda captures this copy.
                var commandCopy = command;
                if (!command.IsVisible) continue;
                string text = commandCopy.Caption;
                if (commandCopy.Caption == "-") // Sorry, but that's life.
                {
                    _options.DropDownItems.Add(new ToolStripSeparator());
                    continue;
                }
                EventHandler handler = (s1, e1) => commandCopy.Execute();

                var menuItem = new CommandToolStripItem(text, commandCopy.Icon, handler, commandCopy);
                _options.DropDownItems.Add(menuItem);
                menuItem.Font = new Font(menuItem.Font, FontStyle.Regular);
                menuItem.BackColor = NoBorderRenderer.MenuColor;
                menuItem.ForeColor = ThemeUtils.GetAppFgColor();
            }
            _options.DropDownOpening += delegate
                                            {
                                                _options.DropDown.BackColor = NoBorderRenderer.MenuColor;
                                                _options.DropDown.ForeColor = ThemeUtils.GetAppFgColor();
                                                foreach (ToolStripItem mi in _options.DropDownItems) {
                                                    if (mi is CommandToolStripItem) mi.Enabled = ((CommandToolStripItem)mi).UICommand.IsEnabled;
                                                }
                                            };
            // Gives focus and mouse capture to the open menu, so keyboard input and outside clicks
            // reach it.
            _options.DropDownOpened+= delegate {
                _options.DropDown.Focus();
                _options.DropDown.Capture = true;
            };
            _options.RightToLeft = BiDiForm.IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;
            _options.DisplayStyle = ToolStripItemDisplayStyle.Text;
            // Makes the button square.
            _options.Width = _options.Height;
            _sidebar.AddHandler<ShowOptionsMenu>((object sender, ShowOptionsMenu args) => options_Click(sender, args));
        }
        
        /// <summary>
        /// The tooltip text is also used as the accessible name. The ToolTip argument is unused.
        /// </summary>
        private void SetButtonTooltip(ToolTip tip, ToolStripItem c, String tooltip)
        {
            c.ToolTipText = tooltip;
            c.AccessibleName = tooltip;
        }

        /// <summary>
        /// Fills {0} with the full product name, then appends a hotkey hint when the configured
        /// mnemonic is not empty. For example, a mnemonic of "m" appends a space and AltCtrl
        /// formatted with 'M'.
        /// </summary>
        private String formatTooltip(String tooltip, SidebarConfiguration mnemonics)
        {
            var ans = tooltip.format(_branding.FullProductName);
            if (mnemonics.getValue().NotEmpty())
                ans += " " + DisplayStrings.AltCtrl.format(char.ToUpper(mnemonics.getValue()[0]));
            return ans;
        }

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            _themeSupport.ThemeChanged -= ThemeManager_ThemeChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The branding logo comes first and the theme's title logo is the fallback. The result can
        /// still be null, which OnPaint checks.
        /// </summary>
        private Bitmap CreateObvaroLogo()
        {
            float scalingFactor = UIUtil.DpiScalingFactor;
            Bitmap res = _branding.Logo83x14;
            if (res == null)
                res = Sidebar._themeSupport.TitleLogoImage;
            return res;
        }

        protected override Rectangle GetBorderRectangle()
        {
            //overriding to fix the border and corner glitchs on cosmetic border
            var ans = base.GetBorderRectangle();
            ans.Width += 1;
            return ans;
        }

        /// <summary>
        /// Draws the logo only in Normal mode, and only when the room left beside the visible
        /// children is at least half the scaled logo width plus 5 scaled pixels. The logo is drawn
        /// UIUtil.scale(16) high, vertically centered, with its width from the aspect ratio. For
        /// example, an 83 by 14 logo at height 16 gets 83*16/14, which integer division makes 94.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (SidebarMode.Normal != _sidebar.SidebarMode || _obvaroLogo == null)
                return;

            Rectangle rect = Bounds;

            int w = 0;
            foreach (Control ctrl in Controls)
                if (ctrl.Visible)
                    w += ctrl.Bounds.Width;

            int logoWidth = UIUtil.scale(_obvaroLogo.Width) / 2;
            rect.Width -= w; 
            if (rect.Width < logoWidth + UIUtil.scale(5)) // 5 = padding
                return;

            // The offset sets the left inset. Its vertical part is overwritten by the centering
            // two lines below.
            rect.Offset(UIUtil.scale(5), UIUtil.scale(7));
            rect.Height = UIUtil.scale(16);
            rect.Y = (Bounds.Height - rect.Height) / 2;
            rect.Width = (_obvaroLogo.Width * rect.Height / _obvaroLogo.Height);
            e.Graphics.InterpolationMode = InterpolationMode.High;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawImage(_obvaroLogo, rect);
        }
        
        /// <summary>
        /// Outside dark mode, the source image itself is returned. In dark mode, a new bitmap is
        /// drawn through a matrix that maps each color channel c to 1 - c and keeps alpha. Black
        /// becomes white, and a channel of 0.2 becomes 0.8.
        /// </summary>
        private static Image adjustToTheme(Image src)
        {
            if (src == null) return null;
            Image img = src;
            if (ThemeUtils.IsDarkMode())
            {
                img = new Bitmap(src.Width, src.Height);
                // invert the colors
                float[][] ptsArray = {
               new float[] {-1, 0,  0,  0, 0},
               new float[] {0, -1,  0,  0, 0},
               new float[] {0,  0, -1,  0, 0},
               new float[] {0,  0,  0,  1, 0},
               new float[] {1,  1,  1,  0, 1}
           };
                ColorMatrix clrMatrix = new ColorMatrix(ptsArray);
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(clrMatrix);
                    using (Graphics g = Graphics.FromImage(img))
                    {
                        g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height), 0, 0, src.Width, src.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
            }
            return img;

        }

        private void ThemeManager_ThemeChanged(object sender, EventArgs e)
        {
            UpdateLookAndFeel();
        }

        /// <summary>
        /// Child CustomDrawButton controls take the collapse color and the close button its own
        /// color. The title background is a gradient from TitleBegin to TitleEnd.
        /// </summary>
        private void UpdateLookAndFeel()
        {
            ThemeSupport theme = _themeSupport;
            CustomBorderStyle = BorderStyle.Fixed3D;
            CustomBorderColor = System.Drawing.Color.Empty;

            foreach (var i in Controls)
                if (i is CustomDrawButton) ((CustomDrawButton)i).ForeColor = theme.CollapseColor;
            _close.ForeColor = theme.CloseColor;
            BackColor = theme.TitleBegin;
            BackColorEnd = theme.TitleEnd;
        }

        private void options_Click(object sender, EventArgs e)
        {
            _options.ShowDropDown();
        }

        /// <summary>
        /// Walks from the focused window up through its parents. Returns true if the given window
        /// is the focused one or any of its ancestors.
        /// </summary>
        private bool childHasFocus(IntPtr hwnd)
        {
            for (IntPtr focus = Win32.GetFocus(); focus != IntPtr.Zero; focus = Win32.GetParent(focus))
            {
                if (focus == hwnd) return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the separator exactly when at least one navigation button is visible.
        /// </summary>
        private void showSeparatorIfNeeded(bool collapsed)
        {
            if (collapsed) _separator.Visible = false;
            _separator.Visible = _histBack.Visible || _histForeward.Visible || _histHist.Visible || _showNext.Visible || _showPrevious.Visible;
        }

        /// <summary>
        /// Toolbar buttons that are not excluded show only in Normal. Collapse shows in every mode
        /// but Collapsed, expand only in Collapsed, and close in Normal or Collapsed when
        /// configuration allows. The options dropdown is not a ToolStripButton and keeps its
        /// visibility. If focus was inside the parent panel when collapsing, it moves to the
        /// toolbar.
        /// </summary>
        private void sidebarManager_SidebarModeChanged(object sender, SidebarModeChanged e)
        {
            bool normal = e.NewMode == SidebarMode.Normal;
            bool collapsed = e.NewMode == SidebarMode.Collapsed;

            foreach (ToolStripItem c in _toolstrip.Items)
            {
                if (c is ToolStripButton && !_excludedControls.Contains(c)) c.Visible = normal;
            }

            showSeparatorIfNeeded(collapsed);
            _expand.Visible = collapsed;
            _collapse.Visible = !collapsed;
            _close.Visible = SidebarConfiguration.ShowCloseButton.isTrue() && (normal || collapsed);

            PerformLayout();
            Invalidate();

            if (collapsed && childHasFocus(this.Parent.Handle))
                SetFocusToActiveControl(true);
        }

        /// <summary>
        /// Tab on the last enabled, visible child, or Shift+Tab on the first, fires
        /// SidebarTabToJava with the direction and consumes the key. Any other case goes to base
        /// handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Tab)
            {
                bool fwd = ((keyData & Keys.Shift) == 0);
                Control first = null, last = null;

                foreach (Control c in this.Controls)
                {
                    if (c.Enabled && c.Visible)
                    {
                        if (first == null) first = c;
                        last = c;
                    }
                }
                if ((fwd == true  && this.ActiveControl == last) ||
                   (fwd == false && this.ActiveControl == first))
                {
                    _sidebar.FireEvent(new SidebarTabToJava(fwd));
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Called after collapsing and when WM_TAKEFOCUS arrives.
        /// </summary>
        public void SetFocusToActiveControl(bool fwd)
        {
            // select toolstrip and toolbuttons
            this.ActiveControl = _toolstrip;
            _toolstrip.TakeFocus(fwd);
        }

        private ToolStripItem GetHistroyButton(NavigationButton button)
        {
            switch (button)
            {
                case NavigationButton.Back:
                    return _histBack;

                case NavigationButton.Foreward:
                    return _histForeward;

                case NavigationButton.History:
                    return _histHist;

                case NavigationButton.Next:
                    return _showNext;

                case NavigationButton.Previous:
                    return _showPrevious;
            }
            
            return null;
        }

        private void AddHistMouseListeners(ToolStripItem histButton, NavigationButton button)
        {
            // Each click fires SidebarButtonClick with the Up action and the button's bottom-left
            // corner in screen coordinates.
            histButton.Click += delegate { _sidebar.FireEvent(new SidebarButtonClick(button, NavigationMouseAction.Up, ScreenLeftBottom(histButton))); };
        }

        private Point ScreenLeftBottom(ToolStripItem button)
        {
            return _toolstrip.PointToScreen(new Point(button.Bounds.Left, button.Bounds.Bottom));
        }
    }

    /// <summary>
    /// provides a custom tool strip that can be focused (because of buttons)
    /// but it doesnt select them, just enables them (dito)
    /// </summary>
    private class SkipableToolStripButton : ToolStripButton
    {
        /// <summary>
        /// A disabled button cannot be selected, so keyboard navigation skips it.
        /// </summary>
        public override Boolean CanSelect
        {
            get
            {
                return this.Enabled;
            }
        }

        /// <summary>
        /// When the base handled the key, the owning toolbar focuses this button, so toolbar focus
        /// follows the keyboard.
        /// </summary>
        protected override Boolean ProcessDialogKey(Keys keyData)
        {
            Boolean res = base.ProcessDialogKey(keyData);
            if (res && this.Parent is ContentPanelToolStrip)
                ((ContentPanelToolStrip)this.Parent).SetFocus(this);
            return res;
        }
    }

    private class SkipableToolStripDropDownButton : ToolStripDropDownButton
    {
        public override Boolean CanSelect
        {
            get
            {
                return this.Enabled;
            }
        }

        protected override Boolean ProcessDialogKey(Keys keyData)
        {
            Boolean res = base.ProcessDialogKey(keyData);
            return res;
        }
    }
    
    /// <summary>
    /// Dropdown for the options menu. It closes when focus moves to another window, first returning
    /// focus to the toolbar that owns it.
    /// </summary>
    private class CustomToolStripDropDownMenu : ToolStripDropDownMenu
    {
        public CustomToolStripDropDownMenu()
        {
            Renderer = new NoBorderRenderer();
        }
        protected override void WndProc(ref Message m)
        {
            // WParam holds the window that receives focus. Focus moving to the menu's own window
            // does not close it.
            if (m.Msg == (int)WindowsMessages.WM_KILLFOCUS && m.WParam != m.HWnd)
            {
                if (!IsDisposed && OwnerItem != null && OwnerItem.Owner != null)
                    OwnerItem.Owner.Focus();
                Close();
            }
            else
                base.WndProc(ref m);
        }
    }
    
    private class CommandToolStripItem : ToolStripMenuItem
    {
        /// <summary>
        /// The icon is recolored before it reaches the base constructor.
        /// </summary>
        public CommandToolStripItem(string caption, Image image, EventHandler handler, IUICommand command)
            : base(caption, adjust(image), handler)
        {
            UICommand = command;
        }
        public IUICommand UICommand { get; set; }
        
        private static Image adjust(Image image)
        {
            // A nonzero configured icon color wins; zero falls back to the active color.
            int iconsColor = FabricIconsManager.FabricIconsColor != 0?FabricIconsManager.FabricIconsColor:FabricIconsManager.ActiveColor;
            return FabricIconsManager.changeImageColor(image, iconsColor);
        }
    }

    /// <summary>
    /// Thin docked strip for resizing the sidebar by dragging. While the mouse is held, a
    /// translucent borderless form follows the pointer as a guide. On release, the sidebar
    /// collapses, switches to Normal, or takes the new width.
    /// </summary>
    private sealed class ResizeHandlePanel : CustomDrawPanel
    {
        /// <summary>
        /// These colors are chosen once, when the type is first used, from the dark-mode state at
        /// that moment.
        /// </summary>
        private static Color gripColor = ThemeUtils.IsDarkMode() ? Color.FromArgb(160,160,160): Color.FromArgb(212, 212, 212);
        private static Color backColor = ThemeUtils.IsDarkMode() ? Color.FromArgb(32,32,32) : Color.White;
        private readonly Form _resizeHintForm;
        private readonly Sidebar _sidebar;
        private Rectangle _boundsBeforeResize;
        private int _collpasibleX;
        private int _maxResizeX;
        private int _minResizeX;

        public ResizeHandlePanel(Sidebar sidebar)
        {
            _sidebar = sidebar;
            Width = UIUtil.scale(4);
            Cursor = Cursors.SizeWE;
            Dock = DockStyle.Left;
            _resizeHintForm = new Form { BackColor = backColor, FormBorderStyle = FormBorderStyle.None, Opacity = 0.7, ShowInTaskbar = false };
            // Width and Height here belong to the panel, not the form, so the guide line sits at
            // half the panel's width.
            _resizeHintForm.Paint += delegate(object sender, PaintEventArgs e)
                                         {
                                             using (var resizeGripPen = new Pen(gripColor, 2))
                                             e.Graphics.DrawLine(resizeGripPen, Width / 2, 0, Width / 2, Height);
                                         };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Visual resize indicator
            using (var resizeGripPen = new Pen(gripColor))
            e.Graphics.DrawLine(resizeGripPen, Width / 2, 0, Width / 2, Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Capture = true;
            // Screen bounds of the handle before dragging. The guide form starts on top of them.
            _boundsBeforeResize = RectangleToScreen(Bounds);
            _resizeHintForm.Show();
            _resizeHintForm.Bounds = _boundsBeforeResize;
            Rectangle outlookRect = Win32Utils.GetWindowRectangle(_sidebar.MainWindowHandle);
            // Limits in screen coordinates, taken from the Outlook main window. The guide stays at
            // least UIUtil.scale(200) from its left edge. Past UIUtil.scale(150) from its right
            // edge, it jumps to where a collapsed sidebar would start.
            _minResizeX = outlookRect.Left + UIUtil.scale(200);
            _maxResizeX = outlookRect.Right - UIUtil.scale(150);
            _collpasibleX = outlookRect.Right - _sidebar.CollapsedWidth;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!Capture)
                return;
            // With Direction 1, a window spanning 0 to 1000 and CollapsedWidth 81, the limits are
            // 200 and 850. A guide that would land at 900 jumps to 919, and one at 100 is held at
            // 200.
            int left = _boundsBeforeResize.Left + e.X*BiDiForm.Direction;
            if (left < _minResizeX)
                left = _minResizeX;
            else if (left > _maxResizeX)
                left = _collpasibleX;
            _resizeHintForm.Left = left;
        }

        /// <summary>
        /// The new width is Width plus Direction times the guide's shift. For example, with
        /// Direction 1, a 350-wide sidebar whose guide moved from 650 to 600 becomes 400. A guide
        /// that jumped to 919 gives 350 + 650 - 919 = 81, not above 81, so the sidebar collapses.
        /// An unchanged width does nothing, and any other change from Collapsed just switches to
        /// Normal.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!Capture)
                return;
            Capture = false;
            _resizeHintForm.Hide();
            // The BiDiForm.Direction *should* be a multiplier passed to the compiler before running.
            // Because it's not - we have to multiply all subsequent math by BiDiFrom.Direction to handle
            // the locations properly.
            int width = _sidebar.Width + BiDiForm.Direction*(_boundsBeforeResize.Left - _resizeHintForm.Bounds.Left);
            // If we haven't added anything, then get out.
            if (width == _sidebar.Width)
                return;
            // If we got here by resizing the ctl to be less than minimum - just collapse
            if (!(width > _sidebar.CollapsedWidth))
            {
                _sidebar.SetSidebarMode(SidebarMode.Collapsed);
                return;
            }
            // We're expanding the form
            if (_sidebar.SidebarMode == SidebarMode.Collapsed)
            {
                _sidebar.SetSidebarMode(SidebarMode.Normal);
                return;
            }
            _sidebar.LastNormalWidth = width;
        }
    }

    /// <summary>
    /// Root control placed in the task pane. A content panel fills it, and a resize handle sits on
    /// the left only when configuration disables task pane resizing and a strategy exists that is
    /// not in CTP mode.
    /// </summary>
    private class SidebarPanel : CustomDrawPanel
    {
        private readonly ContentPanel _contentPanel;
        private readonly ResizeHandlePanel _resizeHandlePanel;
        private readonly Sidebar _sidebar;

        public SidebarPanel(Sidebar sidebar)
        {
            _sidebar = sidebar;
            // Double buffering reduces flicker when the gradient children repaint.
            DoubleBuffered = true;
            this.CreateControl();
            Dock = DockStyle.Fill;
            if (SidebarConfiguration.TaskPaneResize.isFalse() && _sidebar._positionStrategy != null && !_sidebar._positionStrategy.IsCtpMode)
                _resizeHandlePanel = new ResizeHandlePanel(sidebar) { Dock = DockStyle.Left };

            _contentPanel = new ContentPanel(sidebar) { Dock = DockStyle.Fill };
            UpdateLookAndFeel();
            if (_resizeHandlePanel != null) Controls.Add(_resizeHandlePanel);
            Controls.Add(_contentPanel);
            _themeSupport.ThemeChanged += ThemeManager_ThemeChanged;
        }

        public ContentPanel ContentPanel { get { return _contentPanel; } }
        public bool HasResizePanel { get { return _resizeHandlePanel != null; } }

        public bool TitlePanelEnabled
        {
            set
            {
                _contentPanel.TitlePanelEnabled = value;
            }
        }

        public void AddBanner(IBanner banner)
        {
            _contentPanel.AddBanner(banner);
        }

        public void AddWidget(IWidget widget)
        {
            _contentPanel.AddWidget(widget);
        }

        public void SelectWidget(IWidget widget)
        {
            _contentPanel.SelectWidget(widget);
        }

        private void ThemeManager_ThemeChanged(object sender, EventArgs e)
        {
            UpdateLookAndFeel();
        }

        /// <summary>
        /// Styles only the resize handle, using the explorer or inspector gradient colors. Without
        /// a handle there is nothing to style.
        /// </summary>
        private void UpdateLookAndFeel()
        {
            if (_resizeHandlePanel == null)
                return;
            ThemeSupport theme = _themeSupport;
            if (_sidebar.HostIsExplorer)
            {
                _resizeHandlePanel.BackColor = theme.ExplorerResizeBegin;
                _resizeHandlePanel.BackColorEnd = theme.ExplorerResizeEnd;
            }
            else
            {
                _resizeHandlePanel.BackColor = theme.InspectorResizeBegin;
                _resizeHandlePanel.BackColorEnd = theme.InspectorResizeEnd;
            }
        }

        /// <summary>
        /// Removes the subscription from the shared static theme before disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            _themeSupport.ThemeChanged -= ThemeManager_ThemeChanged;
            base.Dispose(disposing);
        }
    }
}
}
