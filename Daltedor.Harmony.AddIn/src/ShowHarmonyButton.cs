/*
 * A ribbon toggle button that shows or collapses the sidebar belonging to the interceptor behind
 * the clicked ribbon control. Its pressed state is read live from that interceptor's
 * IWidgetHost.SidebarMode. Label, screentip and supertip all follow the pressed state, taking
 * branding values from _bconf first and DisplayStrings as the fallback. A click asks the host to
 * switch modes and calls Invalidate on the add-in when SetSidebarMode returns false.
 */
using System;
using Daltedor.Harmony;
using com.daltedor.configurations;
using Microsoft.Office.Core;
using Daltedor.Harmony.AddIn.Properties;

namespace Daltedor.Harmony.AddIn
{
    public class ShowHarmonyButton : RibbonButtonBase
    {
        private readonly bool _visible;

        /// <summary>
        /// Uses the id "ShowHarmony" and makes the button visible.
        /// </summary>
        public ShowHarmonyButton(HarmonyAddIn harmony) : this(harmony, "ShowHarmony", true) { }

        public ShowHarmonyButton(HarmonyAddIn harmony, String id, bool visible) : base(harmony, id, false)
        {
            this._visible = visible;
            // The branded 32x32 icon is used when configured, otherwise the bundled HarmonyBig
            // image; BrandedImage reports which one was chosen.
            _image = _bconf.ObvaroIcon32x32 ?? Resources.HarmonyBig;
            _keyTip = "SH";
        }

        public HarmonyAddIn Harmony => (HarmonyAddIn) _harmony;

        protected override bool BrandedImage()
        {
            return _bconf.ObvaroIcon32x32 != null;
        }

        public override bool GetPressed(IRibbonControl control)
        {
            IWidgetHost sidebar = GetInterceptor(control) as IWidgetHost;
            // Reads as not pressed when there is no interceptor or it is not an IWidgetHost.
            return sidebar != null && sidebar.SidebarMode == SidebarMode.Normal;
        }

        public override String GetScreentip(IRibbonControl control)
        {
            // When pressed, the text ends with " (Ctrl+Alt+" plus the close hotkey value and ")";
            // when not pressed, it shows the focus hotkey instead.
            return base.GetScreentip(control) + " (Ctrl+Alt+" +
                   (GetPressed(control)
                       ? SidebarConfiguration.SidebarHotkeysClose.getValue()
                       : SidebarConfiguration.SidebarHotkeysFocus.getValue()) + ")";
        }

        public override string GetSupertip(IRibbonControl control)
        {
            // ProductName fills the {0} placeholder in either the branded template or the default
            // string.
            return GetPressed(control)
                ? String.Format(_bconf.ShowExpandedSidebarSuperTip ?? DisplayStrings.Hide__0__Sidebar, _bconf.ProductName)
                : String.Format(_bconf.ShowCollapsedSidebarSuperTip ?? DisplayStrings.ShowDocumentsInSidebar, _bconf.ProductName);
        }

        public override String GetLabel(IRibbonControl control)
        {
            // Ids starting with "Inner" always show the product name; other ids use a single
            // branded ShowSidebarLabel for both states when one is set.
            if (Id.StartsWith("Inner"))
                _label = _bconf.ProductName;
            else
            {
                if (GetPressed(control))
                    _label = _bconf.ShowSidebarLabel ?? DisplayStrings.HideSidebar;
                else
                    _label = _bconf.ShowSidebarLabel ?? DisplayStrings.ShowSidebar;

            }
            // _label is set above before delegating to the base implementation.
            return base.GetLabel(control);
        }

        public override bool GetVisible(IRibbonControl control)
        {
            return _visible;
        }

        public override void OnAction(IRibbonControl control, bool pressed)
        {
            IWidgetHost sidebar = GetInterceptor(control) as IWidgetHost;

            // A pressed button requests Normal and a released one requests Collapsed; nothing
            // happens without an IWidgetHost.
            if (sidebar != null && !sidebar.SetSidebarMode(pressed ? SidebarMode.Normal : SidebarMode.Collapsed))
                _harmony.Invalidate();
        }

        public override UsageInfo GetUsageInfoVisibility()
        {
            return UsageInfo.ShowHarmonyVisiblility;
        }
    }
}
