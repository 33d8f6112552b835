/*
 * Keeps keyboard focus consistent around native dialogs by combining two inherited dialog
 * callbacks, a display-wide activation filter and a deferred restore task. When a dialog is
 * created, onCreateDialog records the focused control's handle and an "activated = false" flag,
 * both keyed by the dialog handle. The first time a shell with that handle reports activation
 * under an EmbeddedShell parent, the listener raises the parent window and flips the flag. When
 * the dialog is destroyed, its window is tagged with a property and its entries are dropped. If
 * nothing else has focus, focus is handed back to the recorded control or, failing that, to the
 * embedded shell's default. Both maps and both atoms are static, so every watcher instance shares
 * them.
 */
using System;
namespace com.daltedor.sharepoint.sidebar.rcphost {
    public class DialogFocusWatcher : com.daltedor.common.win32.BaseDialogCBTHook {
        
        /// <summary>
        /// Atom returned by GlobalAddAtom for the name "SPIN_DLG_POPUP_KEY", used as a
        /// window-property key. onDestroyDialog only reads this property here and counts a value of
        /// 1 as "focus is handled elsewhere".
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static int SPIN_DLG_POPUP_KEY;
        
        /// <summary>
        /// Dialog handle to the handle of the control that had focus when that dialog was created.
        /// Entries exist only if some control was focused at creation time, and onDestroyDialog
        /// removes them.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/HashMap<Lorg/eclipse/swt/internal/LONG;Lorg/eclipse/swt/internal/LONG;>;")]
        private static java.util.HashMap _lastFocusMap;
        
        /// <summary>
        /// Dialog handle to whether the activation listener has already raised that dialog's parent
        /// window. A handle that is absent is ignored by the listener, so only dialogs seen by
        /// onCreateDialog are ever raised.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/HashMap<Lorg/eclipse/swt/internal/LONG;Ljava/lang/Boolean;>;")]
        private static java.util.HashMap _activationMap;
        
        /// <summary>
        /// Atom for "SPIN_DLG_DESTROYED_KEY". onDestroyDialog sets it to 1 on every destroyed
        /// dialog window.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static int SPIN_DLG_DESTROYED_KEY;
        
        /// <summary>
        /// The base class receives the given display, but the activation filter is registered on
        /// Display.getDefault(), so the two only match when the given display is the default one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 134, 130, 106, 245, 77})]
        internal DialogFocusWatcher(global::org.eclipse.swt.widgets.Display display) : 
                base(display) {
            // Registered as a display filter, so the listener sees every activation event before
            // any widget listener runs.
            global::org.eclipse.swt.widgets.Display.getDefault().addFilter(global::org.eclipse.swt.SWT.Activate, new global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.ShellActivationListener(this));
            return;
        }
        
        /// <summary>
        /// Static accessor that lets the nested listener reach the shared activation map.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute(((ushort)(30)))]
        internal static global::java.util.HashMap getActivationMap() {
            return com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._activationMap;
        }
        
        /// <summary>
        /// Static entry point that lets the nested listener call the private activateWindow.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute(((ushort)(50)))]
        internal static void activateWindowOf(global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher dfw, global::org.eclipse.swt.widgets.Control c) {
            dfw.activateWindow(c);
            return;
        }
        
        /// <summary>
        /// Brings the given control's native window forward: shows it, restores it if minimised,
        /// then forces a repaint.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 129, 66, 110, 110, 104, 142, 115})]
        private void activateWindow(global::org.eclipse.swt.widgets.Control hwnd) {
            // The show command here is applied before the minimised check, so a hidden window is
            // shown first.
            global::org.eclipse.swt.@internal.win32.OS.ShowWindow(hwnd.handle, 5);
            // Only a minimised (iconic) window gets the extra bring-to-top call and the
            // SW_SHOWNORMAL restore; a window that is already visible skips both.
            if (global::org.eclipse.swt.@internal.win32.OS.IsIconic(hwnd.handle)) {
                global::com.daltedor.common.win32.NativeWindowManager.bringWindowToTop(hwnd, false);
                global::org.eclipse.swt.@internal.win32.OS.ShowWindow(hwnd.handle, global::org.eclipse.swt.@internal.win32.OS.SW_SHOWNORMAL);
            }
            // SendMessage delivers WM_PAINT synchronously, so the repaint is handled before this
            // method returns.
            global::org.eclipse.swt.@internal.win32.OS.SendMessage(hwnd.handle, global::org.eclipse.swt.@internal.win32.OS.WM_PAINT, 0, 0);
        }
        
        /// <summary>
        /// Gives focus to the control, or to its nearest ancestor that accepts it. If the control
        /// refuses, the loop climbs the parent chain until forceFocus succeeds, a disposed parent
        /// is reached, or the chain ends. In those last two cases focus is left wherever it was.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 118, 98, 105, 104, 99, 40, 180})]
        private void setFocus(global::org.eclipse.swt.widgets.Control ctrl) {
            if (!ctrl.forceFocus()) {
                // The loop's work is done entirely in its condition, so the body is empty.
                for (global::org.eclipse.swt.widgets.Composite c = ctrl.getParent(); c != null && !c.isDisposed() && !c.forceFocus(); c = c.getParent()) {
                    ;
                }
            }
        }
        
        /// <summary>
        /// Creates both atoms and both maps when the class is initialised, before any callback can
        /// use them.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 135, 66, 119, 107, 235, 102, 247, 22})]
        static DialogFocusWatcher() {
            // GlobalAddAtom registers the name in the system atom table and returns its numeric
            // atom, which then serves as the property key for GetPropA and SetPropA.
            com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.SPIN_DLG_POPUP_KEY = global::org.eclipse.swt.@internal.win32.OS.GlobalAddAtom(new global::org.eclipse.swt.@internal.win32.TCHAR(0, "SPIN_DLG_POPUP_KEY", true));
            com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._lastFocusMap = new global::java.util.HashMap();
            com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._activationMap = new global::java.util.HashMap();
            com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.SPIN_DLG_DESTROYED_KEY = global::org.eclipse.swt.@internal.win32.OS.GlobalAddAtom(new global::org.eclipse.swt.@internal.win32.TCHAR(0, "SPIN_DLG_DESTROYED_KEY", true));
        }
        
        /// <summary>
        /// Called before the first watcher is made: the call alone runs the static initializer, so
        /// both window-property atoms exist before the hook is installed.
        /// </summary>
        internal static void ClassInit() {
        }
        
        /// <summary>
        /// Dialog-creation callback. wParam carries the new dialog's handle, and the focus is
        /// captured here, while the control that had it before the dialog opened still holds it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 127, 130, 103, 125, 100, 127, 3})]
        protected internal override void onCreateDialog(global::org.eclipse.swt.@internal.LONG wParam) {
            global::org.eclipse.swt.widgets.Control c = global::com.daltedor.common.JUIUtil.getCurrentFocus();
            // The flag starts at false for every created dialog, which is what makes the
            // activation listener act on it exactly once.
            com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._activationMap.put(new global::com.daltedor.common.ExtLONG(wParam.value), java.lang.Boolean.valueOf(false));
            // If nothing has focus, no restore target is stored, so onDestroyDialog will later
            // skip the restore for this dialog.
            if (c != null) {
                com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._lastFocusMap.put(new global::com.daltedor.common.ExtLONG(wParam.value), new global::com.daltedor.common.ExtLONG(c.handle));
            }
        }
        
        /// <summary>
        /// Dialog-destruction callback. It tags the window as destroyed, drops the shared entries
        /// and, when needed, schedules the focus restore.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 124, 66, 99, 127, 3, 117, 114, 109, 100, 
                109, 100, 240, 77})]
        protected internal override void onDestroyDialog(global::org.eclipse.swt.@internal.LONG wParam) {
            global::org.eclipse.swt.@internal.LONG key = wParam;
            // wasFocused is 1 if some control currently has focus or the dialog carries the popup
            // property with value 1. Example: a dialog opened from a focused text box closes while
            // nothing has focus, so wasFocused is 0 and a restore is scheduled.
            int wasFocused = (global::com.daltedor.common.JUIUtil.getCurrentFocus() != null 
                        || global::org.eclipse.swt.@internal.win32.OS.GetPropA(((global::org.eclipse.swt.@internal.LONG)(wParam)).value, com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.SPIN_DLG_POPUP_KEY) 
                                == 1) ? 1 : 0;
            // Tags the dying window with the destroyed property set to 1, and this happens whether
            // or not a restore follows.
            global::org.eclipse.swt.@internal.win32.OS.SetPropA(((global::org.eclipse.swt.@internal.LONG)(wParam)).value, com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.SPIN_DLG_DESTROYED_KEY, 1);
            // The saved handle is read before any removal; after that the activation entry is
            // dropped.
            global::org.eclipse.swt.@internal.LONG focusWindow = ((global::org.eclipse.swt.@internal.LONG)(com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._lastFocusMap.get(key)));
            com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._activationMap.remove(wParam);
            // A dialog created while nothing had focus has no saved handle, so nothing is removed
            // from the focus map and nothing is restored.
            if (focusWindow != null) {
                com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher._lastFocusMap.remove(key);
                // The restore is handed to JUIUtil.asyncExec instead of running inside this
                // callback, and carries both the saved focus handle and the dialog handle for the
                // fallback.
                if (wasFocused == 0) {
                    global::com.daltedor.common.JUIUtil.asyncExec(new global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.RestoreFocusRunnable(this, focusWindow, wParam));
                }
            }
        }
        
        /// <summary>
        /// Static accessor that exposes the base class's _display to the restore task.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute(((ushort)(26)))]
        internal static global::org.eclipse.swt.widgets.Display getDisplayOf(global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher dfw) {
            return dfw._display;
        }
        
        /// <summary>
        /// Static entry point that lets the restore task call the private setFocus.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute(((ushort)(95)))]
        internal static void setFocusOf(global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher dfw, global::org.eclipse.swt.widgets.Control c) {
            dfw.setFocus(c);
            return;
        }
        
        /// <summary>
        /// Raises the hosting window the first time a tracked dialog's shell reports activation.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::IKVM.Attributes.EnclosingMethodAttribute(null, "<init>", "(Lorg.eclipse.swt.widgets.Display;)V")]
        internal class ShellActivationListener : java.lang.Object, global::org.eclipse.swt.widgets.Listener {
            
            /// <summary>
            /// Watcher that registered this listener, used to call activateWindow.
            /// </summary>
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher owner;
            
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    159, 142, 98, 232, 98})]
            internal ShellActivationListener(global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher dfw) : 
                    base() {
                this.owner = dfw;
                return;
            }
            
            /// <summary>
            /// Acts only on Activate events for shells whose parent is an EmbeddedShell and whose
            /// handle is in the activation map with the value false.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    159, 133, 98, 110, 98, 109, 121, 124, 108, 114, 
                    189})]
            public virtual void handleEvent(global::org.eclipse.swt.widgets.Event @event) {
                // Activate events for widgets that are not shells are ignored.
                if (!(((global::org.eclipse.swt.widgets.Event)@event).widget is global::org.eclipse.swt.widgets.Shell)) {
                    return;
                }
                global::org.eclipse.swt.widgets.Shell s = ((global::org.eclipse.swt.widgets.Shell)((global::org.eclipse.swt.widgets.Event)@event).widget);
                if (s.getParent() != null && s.getParent() is global::com.daltedor.sharepoint.sidebar.EmbeddedShell) {
                    java.lang.Boolean activated = ((java.lang.Boolean)(com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.getActivationMap().get(new global::com.daltedor.common.ExtLONG(s.handle))));
                    // A null value means the shell was never recorded as a dialog, and true means
                    // it was already handled, so only the first activation raises the parent.
                    if (activated != null && !activated.booleanValue()) {
                        com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.activateWindowOf(this.owner, s.getParent());
                        // Setting the flag to true after raising the parent makes later
                        // activations of the same shell do nothing.
                        com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.getActivationMap().put(new global::com.daltedor.common.ExtLONG(s.handle), java.lang.Boolean.valueOf(true));
                    }
                }
            }
        }
        
        /// <summary>
        /// Deferred step of onDestroyDialog that moves focus back to where it was before the dialog
        /// opened.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::IKVM.Attributes.EnclosingMethodAttribute(null, "onDestroyDialog", "(Lorg.eclipse.swt.internal.LONG;)V")]
        internal class RestoreFocusRunnable : java.lang.Object, java.lang.Runnable {
            
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher owner;
            
            /// <summary>
            /// Handle of the control that had focus when the dialog was created.
            /// </summary>
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private global::org.eclipse.swt.@internal.LONG focusHandle;
            
            /// <summary>
            /// Handle of the destroyed dialog, used only to find its top-level window for the
            /// fallback.
            /// </summary>
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private global::org.eclipse.swt.@internal.LONG dialogHandle;
            
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    159, 142, 98, 246, 160, 79})]
            internal RestoreFocusRunnable(global::com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher dfw, global::org.eclipse.swt.@internal.LONG long1, global::org.eclipse.swt.@internal.LONG long2) : 
                    base() {
                this.owner = dfw;
                this.focusHandle = long1;
                this.dialogHandle = long2;
                return;
            }
            
            /// <summary>
            /// Resolves the saved handle against the watcher's display at run time, because the
            /// control may have been disposed between scheduling and running.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                    159, 122, 130, 127, 3, 108, 143, 114, 100, 137})]
            public virtual void run() {
                global::org.eclipse.swt.widgets.Control c = ((global::org.eclipse.swt.widgets.Control)(com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.getDisplayOf(this.owner).findWidget(((global::org.eclipse.swt.@internal.LONG)(this.focusHandle)).value)));
                // A live control gets focus through setFocus, so if it refuses, an ancestor is
                // tried in its place.
                if (c != null && !c.isDisposed()) {
                    com.daltedor.sharepoint.sidebar.rcphost.DialogFocusWatcher.setFocusOf(this.owner, c);
                }
                else {
                    // The fallback looks up the EmbeddedShell registered for the destroyed
                    // dialog's top-level window. If none is registered, focus is left unchanged.
                    global::com.daltedor.sharepoint.sidebar.EmbeddedShell eb = global::com.daltedor.sharepoint.sidebar.EmbeddedShell.getRegisteredEmbeddedShell(global::com.daltedor.common.JUIUtil.getTopLevelWindow(((global::org.eclipse.swt.@internal.LONG)(this.dialogHandle))));
                    if (eb != null) {
                        eb.focusDefault();
                    }
                }
            }
        }
    }
}
