using System;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.utils;
using Daltedor.Native;
using Daltedor.Utils;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// Ctrl+Alt hot-keys of the sidebar in the active Outlook window: focus (expands the sidebar
    /// and moves the focus into it), minimize and close. The keys come from
    /// SidebarConfiguration.SidebarHotkeys*.
    /// </summary>
    class SidebarHotkeyListenerHook : DisposableBase
    {
        private const long KeyUpFlag = 0x80000000L;
        private readonly IHarmony _harmony;
        private readonly Module _module;
        private readonly WindowsHook _hook;

        public SidebarHotkeyListenerHook(IHarmony harmony, Module module, bool enabled)
        {
            _harmony = harmony;
            _module = module;
            if (enabled)
                _hook = new WindowsHook(Win32.HookType.WH_KEYBOARD, OnKey);
        }

        private void OnKey(IntPtr hookId, int nCode, IntPtr wParam, IntPtr lParam)
        {
            if ((lParam.ToInt64() & KeyUpFlag) != 0 || (Control.ModifierKeys & (Keys.Control | Keys.Alt)) != (Keys.Control | Keys.Alt))
                return;
            IWidgetHost host = _harmony.ActiveWidgetHost;
            if (host == null)
                return;
            string key = ((Keys)wParam.ToInt32()).ToString();
            if (IsHotkey(SidebarConfiguration.SidebarHotkeysFocus, key))
            {
                host.SetSidebarMode(SidebarMode.Normal);
                IWidget widget = host.GetWidget(_module);
                var control = widget != null ? widget.Control as SpinControl : null;
                if (control != null && control.MsgHandle != IntPtr.Zero)
                    MSGWrapper.SetFocusOnSidebar(control.MsgHandle, FocusDestination.Default);
            }
            else if (IsHotkey(SidebarConfiguration.SidebarHotkeysMinimize, key))
                host.SetSidebarMode(SidebarMode.Collapsed);
            else if (IsHotkey(SidebarConfiguration.SidebarHotkeysClose, key))
                host.SetSidebarMode(SidebarMode.Closed);
        }

        private static bool IsHotkey(SidebarConfiguration setting, string key)
        {
            return key.EqualsIgnoreCase(setting.getValue());
        }

        protected override void DisposeManaged()
        {
            if (_hook != null)
                _hook.Dispose();
        }
    }
}
