/*
 * Filters and routes window messages for an SWT display that can run inside another top-level
 * window. createDisplay builds a SidebarDisplay, whose readAndDispatch first runs beforeDispatch:
 * when the embedded flag is set, some keystroke messages are posted to the top-level window and
 * dropped locally instead of dispatched. Tab presses on the last control in the tab order are
 * turned into a registered message that hands focus to the hosting window. After a normal
 * dispatch, messages 513 through 518 are copied and passed to any PrivateHook registered for the
 * target control. Static tables of popups and hooks are filled through popupCreated/popupDestroyed
 * and addPrivateHook/removePrivateHook, and the dispatch code reads them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Text;

using global::IKVM.Attributes;
using global::IKVM.Runtime;

using global::System.Runtime.InteropServices;

using global::com.daltedor.common;
using global::com.daltedor.configurations;
using global::com.daltedor.sharepoint.sidebar.extensions;
using global::org.eclipse.swt;
using global::org.eclipse.swt.graphics;
using global::org.eclipse.swt.widgets;
using global::org.eclipse.swt.@internal.win32;
using global::org.eclipse.ui;
using java.util;
using java.util.logging;

#pragma warning disable CS1591
#pragma warning disable CS0109

namespace com.daltedor.sharepoint.sidebar.toolkit
{
    /// <summary>
    /// Holds only static state and helpers shared by the nested SidebarDisplay; the public
    /// constructor does nothing.
    /// </summary>
    public class DisplayMessagesHandler : global::java.lang.Object
    {
        /// <summary>
        /// Maps a popup window handle to its parent handle, both as LONG keys and values;
        /// parentHasVisiblePopup scans it on each filtered keystroke.
        /// </summary>
        private static global::java.util.Hashtable _popups = new global::java.util.Hashtable();
        /// <summary>
        /// Maps a Control to its PrivateHook, one hook per control; adding a second hook for the
        /// same control replaces the first.
        /// </summary>
        private static global::java.util.HashMap _privateHooks = new global::java.util.HashMap();
        private static readonly global::java.util.logging.Logger Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler>.Value.getName());
        /// <summary>
        /// Read once, when the class is first initialized, so a later configuration change has no
        /// effect until restart.
        /// </summary>
        private static bool ReadAndDispatchEmptyQueue = global::com.daltedor.sharepoint.sidebar.extensions.ApplicationConfiguration.getApplicationConfiguration().readAndDispatchEmptyQueue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.widgets.Display createDisplay(global::org.eclipse.swt.graphics.DeviceData deviceData)
        {
            // These two settings are applied before the SidebarDisplay is constructed so that they
            // are already in place when the Display is built.
            global::org.eclipse.swt.graphics.Device.DEBUG = true;
            global::org.eclipse.swt.widgets.Display.setAppName(null);
            // Construction alone is what brings the SidebarDisplay into use; the reference is only
            // kept here long enough to attach the dispose listener.
            var display = new global::com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.SidebarDisplay(deviceData);
            display.addListener(global::org.eclipse.swt.SWT.Dispose, new global::com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.DisplayDisposeListener());
            return global::org.eclipse.ui.PlatformUI.createDisplay();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static global::org.eclipse.swt.@internal.win32.MSG cloneMsg(global::org.eclipse.swt.@internal.win32.MSG msg)
        {
            // Copies the seven fields that sameMsg compares, so a stored copy keeps its values
            // even after the inherited msg buffer is filled again by later PeekMessage calls.
            var clone = new global::org.eclipse.swt.@internal.win32.MSG();
            clone.x = msg.x;
            clone.y = msg.y;
            clone.message = msg.message;
            clone.hwnd = msg.hwnd;
            clone.wParam = msg.wParam;
            clone.lParam = msg.lParam;
            clone.time = msg.time;
            return clone;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void process(global::org.eclipse.swt.widgets.Display display, global::org.eclipse.swt.@internal.win32.MSG msg)
        {
            // The hook table is keyed by Control, so the handle is first mapped back to its SWT
            // widget; the match below is by reference.
            global::org.eclipse.swt.widgets.Widget widget = display.findWidget(msg.hwnd);
            global::java.util.Iterator iterator = _privateHooks.keySet().iterator();
            while (iterator.hasNext())
            {
                global::org.eclipse.swt.widgets.Control next = (global::org.eclipse.swt.widgets.Control)iterator.next();
                // Every registered key is checked, and each one identical to the target widget has
                // its hook called with the copied message.
                if ((object)widget == (object)next)
                {
                    global::com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.PrivateHook privateHook = (global::com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.PrivateHook)_privateHooks.get(next);
                    privateHook.onMSG(msg);
                }
            }
        }

        public interface PrivateHook
        {
            void onMSG(global::org.eclipse.swt.@internal.win32.MSG msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool parentHasVisiblePopup(global::org.eclipse.swt.@internal.win32.MSG msg)
        {
            // Scans every registered popup and returns true at the first one whose parent is the
            // sender's top-level window and which is currently visible.
            global::java.util.Enumeration enumeration = _popups.keys();
            while (enumeration.hasMoreElements())
            {
                global::org.eclipse.swt.@internal.LONG next = (global::org.eclipse.swt.@internal.LONG)enumeration.nextElement();
                global::org.eclipse.swt.@internal.LONG parent = (global::org.eclipse.swt.@internal.LONG)_popups.get(next);
                // The top-level window of the message is looked up again for each popup entry that
                // is checked.
                if (parent.value == global::com.daltedor.common.JUIUtil.getTopLevelWindow(msg).value && global::org.eclipse.swt.@internal.win32.OS.IsWindowVisible(next.value))
                {
                    Log.info(new global::java.lang.StringBuilder("Parent has visible popup: ").append(next.value).toString());
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void postKeyStrokeToParent(global::org.eclipse.swt.@internal.win32.MSG msg, bool ctrl, bool alt, bool shift)
        {
            // The modifier flags are accepted here, but the message itself is forwarded unchanged
            // by postToParent.
            postToParent(msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void postToParent(global::org.eclipse.swt.@internal.win32.MSG msg)
        {
            global::org.eclipse.swt.@internal.LONG topLevelWindow = global::com.daltedor.common.JUIUtil.getTopLevelWindow(msg);
            // PostMessage queues the message for the top-level window and returns without waiting
            // for it to be handled, so the sidebar can drop its own copy straight away.
            global::org.eclipse.swt.@internal.win32.OS.PostMessage(topLevelWindow.value, msg.message, msg.wParam, msg.lParam);
        }

        private static bool isHookable(int msg)
        {
            // Only the six message numbers 513 through 518 are hookable; every other value returns
            // false.
            switch (msg)
            {
                case 513:
                case 514:
                case 515:
                case 516:
                case 517:
                case 518:
                    return true;
                default:
                    return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void addPrivateHook(global::org.eclipse.swt.widgets.Control ctrl, global::com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.PrivateHook hook)
        {
            // A null control is still stored, but process never matches it because findWidget
            // results are compared by reference.
            _privateHooks.put(ctrl, hook);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisplayMessagesHandler()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void removePrivateHook(global::org.eclipse.swt.widgets.Control ctrl)
        {
            _privateHooks.remove(ctrl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void popupCreated(global::org.eclipse.swt.@internal.LONG popupHandle, global::org.eclipse.swt.@internal.LONG parent)
        {
            // Called when a popup appears, so keystrokes from its parent window are redirected
            // while it stays visible.
            _popups.put(popupHandle, parent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void popupDestroyed(global::org.eclipse.swt.@internal.LONG popupHandle)
        {
            // Removing a handle that was never registered changes nothing.
            _popups.remove(popupHandle);
        }

        /// <summary>
        /// SWT Display whose readAndDispatch filters keystrokes before the base dispatch and calls
        /// private hooks after it, and whose system font can be enlarged by configuration.
        /// </summary>
        internal class SidebarDisplay : global::org.eclipse.swt.widgets.Display
        {
            /// <summary>
            /// The last keystroke message beforeDispatch acted on, kept so the same queued message
            /// is not forwarded twice.
            /// </summary>
            private global::org.eclipse.swt.@internal.win32.MSG _lastMessage;

            private global::org.eclipse.swt.graphics.Font _newSystemFont;

            private global::org.eclipse.swt.graphics.Font _origSystemFont;

            /// <summary>
            /// Zero means the focus message id has not been registered yet; setFocusToHost
            /// registers it on first use.
            /// </summary>
            private int WM_TAKEFOCUS;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool setFocusToHost(global::org.eclipse.swt.@internal.LONG hwnd, bool fwd)
            {
                if (WM_TAKEFOCUS == 0)
                {
                    // RegisterWindowMessage returns the same id for the same string in every
                    // process, so the host window can recognize this message.
                    WM_TAKEFOCUS = global::org.eclipse.swt.@internal.win32.OS.RegisterWindowMessage(new global::org.eclipse.swt.@internal.win32.TCHAR(0, "_WM_TAKEFOCUS_", true));
                }
                int found = 0;
                // Climbs the parent chain while each handle maps to an SWT control. At the first
                // handle without a control the walk stops and hwnd becomes that handle's parent:
                // for mapped A, mapped B and unmapped C under D, the message goes to D. If the
                // chain reaches handle 0 first, the method returns false.
                do
                {
                    global::org.eclipse.swt.widgets.Control control = global::com.daltedor.common.TabOrder.controlFromHandle(hwnd.value);
                    if (control == null)
                    {
                        found = 1;
                        hwnd = new global::org.eclipse.swt.@internal.LONG(global::org.eclipse.swt.@internal.win32.OS.GetParent(hwnd.value));
                    }
                    else
                    {
                        hwnd = new global::org.eclipse.swt.@internal.LONG(global::org.eclipse.swt.@internal.win32.OS.GetParent(hwnd.value));
                    }
                } while (found == 0 && hwnd.value != 0L);
                if (found == 0)
                {
                    return false;
                }
                // wParam carries the direction: 1 when fwd is true, 0 otherwise.
                global::org.eclipse.swt.@internal.win32.OS.SendMessage(hwnd.value, WM_TAKEFOCUS, (long)((!fwd) ? 0 : 1), 0L);

                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool beforeDispatch()
            {
                // Returning true lets readAndDispatch dispatch normally; returning false makes it
                // drop the queued message instead.
                if (!global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
                {
                    return true;
                }
                // Looks at the head of the queue through the inherited msg buffer; with nothing
                // queued there is nothing to filter.
                if (!global::org.eclipse.swt.@internal.win32.OS.PeekMessage(msg, 0L, 0, 0, 458752))
                {
                    return true;
                }
                // Only message numbers 256 and 260 are filtered; every other message is dispatched
                // as usual.
                if (msg.message != 256 && msg.message != 260)
                {
                    return true;
                }
                if (isDialogOpened())
                {
                    return true;
                }
                // A message identical to the one already forwarded is still at the head of the
                // queue, so it is dropped again without a second post.
                if (sameMsg())
                {
                    return false;
                }
                // Later checks and posts use this copy rather than the shared msg buffer.
                _lastMessage = cloneMsg(msg);
                int ctrl = (global::org.eclipse.swt.@internal.win32.OS.GetKeyState(17) < 0) ? 1 : 0;
                int alt = (global::org.eclipse.swt.@internal.win32.OS.GetKeyState(18) < 0) ? 1 : 0;
                int shift = (global::org.eclipse.swt.@internal.win32.OS.GetKeyState(16) < 0) ? 1 : 0;
                // While a popup of the host window is visible, every filtered keystroke goes to
                // the host. When wParam is 27, focus also moves to the top-level window.
                if (parentHasVisiblePopup(_lastMessage))
                {
                    postKeyStrokeToParent(_lastMessage, ctrl != 0, alt != 0, shift != 0);
                    if (_lastMessage.wParam == 27L)
                    {
                        global::org.eclipse.swt.@internal.win32.OS.SetFocus(global::com.daltedor.common.JUIUtil.getTopLevelWindow(_lastMessage).value);
                    }
                    return false;
                }
                // A key and modifier combination listed in ShortcutsMap stays in the sidebar; any
                // other is posted to the host window and dropped here.
                if (ShortcutsMap.contains((int)_lastMessage.wParam, ctrl != 0, alt != 0, shift != 0))
                {
                    return true;
                }
                postKeyStrokeToParent(_lastMessage, ctrl != 0, alt != 0, shift != 0);
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool handleTraversal(global::org.eclipse.swt.@internal.win32.MSG msg)
            {
                // Acts only on message 256 whose wParam is 9. shiftState is 1 when the key read
                // through GetKeyState(16) is up and 0 when it is down, so shiftState != 0 is
                // passed on as the forward direction.
                if (msg.message == 256 && msg.wParam == 9L)
                {
                    bool handleTabKey = true;
                    int shiftState = global::org.eclipse.swt.@internal.win32.OS.GetKeyState(16) < 0 ? 0 : 1;
                    // WM_GETDLGCODE: if the control claims Tab (bits 6), it keeps plain Tab;
                    // with bit 8 also set, only Shift+Tab or Ctrl+Tab leave it.
                    long nextTab = global::org.eclipse.swt.@internal.win32.OS.SendMessage(msg.hwnd, global::org.eclipse.swt.@internal.win32.OS.WM_GETDLGCODE, 0L, 0L);
                    if ((nextTab & 6L) != 0L)
                    {
                        if ((nextTab & 8L) != 0L)
                        {
                            if (shiftState != 0 && global::org.eclipse.swt.@internal.win32.OS.GetKeyState(17) >= 0)
                            {
                                handleTabKey = false;
                            }
                        }
                        else
                        {
                            handleTabKey = false;
                        }
                    }
                    // Focus leaves the sidebar only when the control lets Tab through and it is
                    // the last stop in that direction.
                    if (handleTabKey && global::com.daltedor.common.TabOrder.isLastTab(global::com.daltedor.common.TabOrder.controlFromHandle(msg.hwnd), shiftState != 0))
                    {
                        // The Tab message is taken off the queue and msg.message cleared, so it is
                        // not dispatched, and a true result makes readAndDispatch skip the base
                        // dispatch.
                        global::org.eclipse.swt.@internal.win32.OS.PeekMessage(msg, 0L, msg.message, msg.message, 1);
                        msg.message = 0;
                        return setFocusToHost(new global::org.eclipse.swt.@internal.LONG(msg.hwnd), shiftState != 0);
                    }
                }
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool isDialogOpened()
            {
                // Returns true only for a visible application-modal shell that sits below an
                // EmbeddedShell, so beforeDispatch leaves its keystrokes alone.
                global::org.eclipse.swt.widgets.Shell activeShell = getActiveShell();
                // A modal dialog inside the sidebar keeps its own
                // keystrokes.
                if (activeShell != null && activeShell.isVisible() && (activeShell.getStyle() & global::org.eclipse.swt.SWT.APPLICATION_MODAL) > 0 && childOfEmbedded(activeShell))
                    return true;
                return false;
            }

            private bool sameMsg()
            {
                // All seven fields copied by cloneMsg must match; before the first keystroke is
                // stored, _lastMessage is null and this returns false.
                if (_lastMessage != null
                    && _lastMessage.hwnd == msg.hwnd
                    && _lastMessage.lParam == msg.lParam
                    && _lastMessage.wParam == msg.wParam
                    && _lastMessage.message == msg.message
                    && _lastMessage.time == msg.time
                    && _lastMessage.x == msg.x
                    && _lastMessage.y == msg.y)
                    return true;
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool childOfEmbedded(global::org.eclipse.swt.widgets.Shell shell)
            {
                // The walk starts at the shell's parent, so the shell itself being an
                // EmbeddedShell does not count.
                for (global::org.eclipse.swt.widgets.Composite parent = shell.getParent(); parent != null; parent = parent.getParent())
                {
                    if (parent is EmbeddedShell)
                        return true;
                }
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SidebarDisplay(global::org.eclipse.swt.graphics.DeviceData deviceData)
            : base(deviceData)
            {
                WM_TAKEFOCUS = 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override global::org.eclipse.swt.graphics.Font getSystemFont()
            {
                // The resized font is recomputed only when the base returns a different Font
                // object. With DPIFontIncrease set to 2, the result comes from
                // resizeFont(original, 2); with 0, the base font itself is returned.
                var systemFont = base.getSystemFont();
                if ((object)systemFont != (object)_origSystemFont)
                {
                    _origSystemFont = systemFont;
                    if (((global::com.daltedor.configurations.BaseConfigurationElement)global::com.daltedor.configurations.DPIConfiguration.DPIFontIncrease).getInt() != 0)
                    {
                        _newSystemFont = global::com.daltedor.common.JUIUtil.resizeFont(_origSystemFont, ((global::com.daltedor.configurations.BaseConfigurationElement)global::com.daltedor.configurations.DPIConfiguration.DPIFontIncrease).getInt());
                    }
                    else
                    {
                        _newSystemFont = systemFont;
                    }
                }
                return _newSystemFont;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool readAndDispatch()
            {
                // A rejected message is logged, removed from the queue by the second PeekMessage,
                // and true is returned, so the caller's loop runs again rather than sleeping.
                if (!beforeDispatch())
                {
                    Log.fine(global::com.daltedor.common.JTextUtil.format("The message does not dispatched. Hwnd: {0}, msg: {1}, lp: {2}, rp: {3}, time: {4}", new object[5]
                    {
                        global::java.lang.Long.valueOf(msg.hwnd),
                        global::java.lang.Integer.valueOf(msg.message),
                        global::java.lang.Long.valueOf(msg.lParam),
                        global::java.lang.Long.valueOf(msg.wParam),
                        global::java.lang.Integer.valueOf(msg.time)
                    }));
                    global::org.eclipse.swt.@internal.win32.OS.PeekMessage(msg, 0L, 0, 0, 1);
                    return true;
                }
                try
                {
                    bool dispatched = false;
                    // With ReadAndDispatchEmptyQueue set, the base dispatch runs even when the
                    // queue is empty; otherwise it runs only when a message is waiting.
                    if (ReadAndDispatchEmptyQueue || global::org.eclipse.swt.@internal.win32.OS.PeekMessage(msg, 0L, 0, 0, 0))
                    {
                        if (!handleTraversal(msg))
                        {
                            dispatched = base.readAndDispatch();
                        }
                        else
                        {
                            dispatched = false;
                        }
                    }
                    // Hooks run only after a successful base dispatch, and they get a copy because
                    // the msg buffer is reused on the next call.
                    if (dispatched && isHookable(msg.message))
                    {
                        process(this, cloneMsg(msg));
                    }
                    return dispatched;
                }
                catch (global::System.Exception e)
                {
                    Log.log(global::java.util.logging.Level.SEVERE, "", e);
                    return true;
                }
            }

            /// <summary>
            /// Left empty so that SWT's subclass check does not reject SidebarDisplay.
            /// </summary>
            protected internal override void checkSubclass()
            {
            }
        }

        internal class DisplayDisposeListener : global::java.lang.Object, global::org.eclipse.swt.widgets.Listener
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DisplayDisposeListener() { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void handleEvent(global::org.eclipse.swt.widgets.Event @event)
            {
                // The new exception is created only so that the log record carries the stack trace
                // of whatever code disposed the display.
                Log.log(global::java.util.logging.Level.FINE, "Display disposed", new global::java.lang.Exception("Stack"));
            }
        }
    }
}
