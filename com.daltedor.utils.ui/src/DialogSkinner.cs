/*
 * Skins native Win32 dialogs and common controls by subclassing their window procedures. SubClass
 * swaps in a managed procedure that first offers each message to a caller-supplied callback and,
 * unless that callback returns false, forwards the message to the saved original procedure.
 * HeaderCustomDraw and ToolbarCustomDraw subclass a control's parent and answer its NM_CUSTOMDRAW
 * notifications. DialogPainter subclasses the dialog itself to paint its background and
 * static-control colors from a theme. Each wrapper must stay referenced while its window lives,
 * because its SubClass holds the delegate that native code calls; WM_NCDESTROY restores the
 * original procedure. The structs and enums mirror Win32 layouts and constants passed to these
 * calls.
 */
using com.daltedor.settings;
using com.daltedor.utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace com.daltedor.utils.ui
{
    #region Win32 Support

    /// <summary>
    /// Sequential layout of four 32-bit ints in Left, Top, Right, Bottom order matches the native
    /// RECT, so it can go by ref or out to GetClientRect and FillRect and sit inside the
    /// notification structs below.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>
    /// Values jump from 0x09 to 0x0C, with no members for 0x0A and 0x0B.
    /// </summary>
    internal enum ButtonStyle
    {
        BS_PUSHBUTTON = 0x00000000,
        BS_DEFPUSHBUTTON = 0x00000001,
        BS_CHECKBOX = 0x00000002,
        BS_AUTOCHECKBOX = 0x00000003,
        BS_RADIOBUTTON = 0x00000004,
        BS_3STATE = 0x00000005,
        BS_AUTO3STATE = 0x00000006,
        BS_GROUPBOX = 0x00000007,
        BS_USERBUTTON = 0x00000008,
        BS_AUTORADIOBUTTON = 0x00000009,
        BS_SPLITBUTTON = 0x0000000C,
        BS_DEFSPLITBUTTON = 0x0000000D,
        BS_COMMANDLINK = 0x0000000E,
        BS_DEFCOMMANDLINK = 0x0000000F,
    }

    /// <summary>
    /// Bit flags combined with |; DialogPainter uses Validate | NoInternalPaint | NoChildren on the
    /// dialog and AllChildren | UpdateNow on each child.
    /// </summary>
    public enum RedrawWindowFlags : uint
    {
        Invalidate = 0x0001,
        InternalPaint = 0x0002,
        Erase = 0x0004,
        Validate = 0x0008,
        NoInternalPaint = 0x0010,
        NoErase = 0x0020,
        NoChildren = 0x0040,
        AllChildren = 0x0080,
        UpdateNow = 0x0100,
        EraseNow = 0x0200,
        Frame = 0x0400,
        NoFrame = 0x0800,
    }

    /// <summary>
    /// GW_CHILD followed by repeated GW_HWNDNEXT walks a window's direct children in z order until
    /// GetWindow returns a zero handle, as DialogPainter does on WM_PAINT.
    /// </summary>
    public enum GetWindowType : uint
    {
        GW_HWNDFIRST = 0,
        GW_HWNDLAST = 1,
        GW_HWNDNEXT = 2,
        GW_HWNDPREV = 3,
        GW_OWNER = 4,
        GW_CHILD = 5,
        GW_ENABLEDPOPUP = 6,
    }

    public enum EnableThemeDialogTextureFlags : uint
    {
        Disable = 0x00000001,
        Enable = 0x00000002,
        /// <summary>
        /// Apply transparency to tab controls
        /// </summary>
        UseTabTexture = 0x00000004,
        /// <summary>
        /// Apply transparency to tab controls
        /// </summary>
        EnableTab = Enable | UseTabTexture
    }

    /// <summary>
    /// Members without an explicit value count up from the previous one: the first run covers 1 to
    /// 17, and after the explicit 33 come 34, 35, 36 and 37, leaving DWMWA_LAST at 38.
    /// </summary>
    public enum DwmWindowAttributes
    {
        DWMWA_NCRENDERING_ENABLED = 1,
        DWMWA_NCRENDERING_POLICY,
        DWMWA_TRANSITIONS_FORCEDISABLED,
        DWMWA_ALLOW_NCPAINT,
        DWMWA_CAPTION_BUTTON_BOUNDS,
        DWMWA_NONCLIENT_RTL_LAYOUT,
        DWMWA_FORCE_ICONIC_REPRESENTATION,
        DWMWA_FLIP3D_POLICY,
        DWMWA_EXTENDED_FRAME_BOUNDS,
        DWMWA_HAS_ICONIC_BITMAP,
        DWMWA_DISALLOW_PEEK,
        DWMWA_EXCLUDED_FROM_PEEK,
        DWMWA_CLOAK,
        DWMWA_CLOAKED,
        DWMWA_FREEZE_REPRESENTATION,
        DWMWA_PASSIVE_UPDATE_MODE,
        DWMWA_USE_HOSTBACKDROPBRUSH,
        DWMWA_USE_IMMERSIVE_DARK_MODE = 20,
        DWMWA_WINDOW_CORNER_PREFERENCE = 33,
        DWMWA_BORDER_COLOR,
        DWMWA_CAPTION_COLOR,
        DWMWA_TEXT_COLOR,
        DWMWA_VISIBLE_FRAME_BORDER_THICKNESS,
        DWMWA_LAST
    }

    /// <summary>
    /// LVM_GETHEADER is computed from the list-view message base: 0x1000 + 31 = 0x101F.
    /// </summary>
    internal enum WinMessage : uint
    {
        WM_CREATE = 0x0001,
        WM_DESTROY = 0x0002,
        WM_PAINT = 0x000F,
        WM_ERASEBKGND = 0x0014,
        WM_NOTIFY = 0x004E,
        WM_NCDESTROY = 0x0082,
        WM_THEMECHANGED = 0x031A,
        WM_CTLCOLORMSGBOX = 0x0132,
        WM_CTLCOLOREDIT = 0x0133,
        WM_CTLCOLORLISTBOX = 0x0134,
        WM_CTLCOLORBTN = 0x0135,
        WM_CTLCOLORDLG = 0x0136,
        WM_CTLCOLORSCROLLBAR = 0x0137,
        WM_CTLCOLORSTATIC = 0x0138,
        LVM_GETHEADER = 0x1000 + 31,
    }

    public enum HookType
    {
        WH_MSGFILTER = -1,
        WH_JOURNALRECORD = 0,
        WH_JOURNALPLAYBACK = 1,
        WH_KEYBOARD = 2,
        WH_GETMESSAGE = 3,
        WH_CALLWNDPROC = 4,
        WH_CBT = 5,
        WH_SYSMSGFILTER = 6,
        WH_MOUSE = 7,
        WH_HARDWARE = 8,
        WH_DEBUG = 9,
        WH_SHELL = 10,
        WH_FOREGROUNDIDLE = 11,
        WH_CALLWNDPROCRET = 12,
        WH_KEYBOARD_LL = 13,
        WH_MOUSE_LL = 14
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]  public struct HIGHCONTRAST
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint cbSize;
        [MarshalAs(UnmanagedType.U4)]
        public int dwFlags;
        public System.IntPtr lpszDefaultScheme;
    }

    /// <summary>
    /// No StructLayout attribute is given, but C# structs default to sequential layout, so the
    /// fields map in the declared order.
    /// </summary>
    internal struct CWPRETSTRUCT
    {
        public System.IntPtr lResult;
        public System.IntPtr lParam;
        public System.IntPtr wParam;
        public uint message;
        public System.IntPtr hWnd;
    }

    public enum GetWindowLongTypes
    {
        GWL_WNDPROC = -4,
        GWL_HINSTANCE = -6,
        GWL_HWNDPARENT = -8,
        GWL_STYLE = -16,
        GWL_EXSTYLE = -20,
        GWL_USERDATA = -21,
        GWL_ID = -12,
    }
    /// <summary>
    /// Same names and values as GetWindowLongTypes; SubClass uses this one for GWL_WNDPROC.
    /// </summary>
    public enum GWL
    {
        GWL_WNDPROC = -4,
        GWL_HINSTANCE = -6,
        GWL_HWNDPARENT = -8,
        GWL_STYLE = -16,
        GWL_EXSTYLE = -20,
        GWL_USERDATA = -21,
        GWL_ID = -12,
    }

    #endregion

    /// <summary>
    /// Replaces a window's procedure with WndProc from construction until WM_NCDESTROY or Dispose.
    /// Whichever of those comes first restores the old procedure, and the SubClassed flag makes the
    /// restore run at most once.
    /// </summary>
    public class SubClass : IDisposable
    {
        /// <summary>
        /// Callback contract: return true to let the original procedure handle the message, whose
        /// return value then wins, or false to skip it and return whatever was written to result.
        /// </summary>
        public delegate bool UserProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref IntPtr result);
        /// <summary>
        /// Kept in a field because native code holds only the function pointer from
        /// GetFunctionPointerForDelegate; if this delegate were collected, the window would call
        /// into freed code.
        /// </summary>
        private User32.WndProcDelegate _proc = null;
        /// <summary>
        /// Procedure that was active before subclassing; it is used both to forward messages and to
        /// restore the window.
        /// </summary>
        private IntPtr _origProc = IntPtr.Zero;
        private SubClass.UserProc _userProc;
        /// <summary>
        /// Records which installation path was taken, so UnSubClass undoes the matching one.
        /// </summary>
        private bool _listView = false;

        public SubClass(IntPtr window, UserProc proc)
        {
            SubClassed = false;
            Handle = window;
            _userProc = proc;
            _proc = new User32.WndProcDelegate(WndProc);
            // we will ignore some of the core senstive features on list view forms
            if (ListViewSubClass.IsValidListView(window))
            {
                _listView = true;
                // get orginal window proc and set listview proc
                _origProc = ListViewSubClass.OrigProc;
                // List views are registered with ListViewSubClass instead of having GWL_WNDPROC
                // overwritten here, and their previous procedure comes from
                // ListViewSubClass.OrigProc.
                ListViewSubClass.Add(window, _proc);
            }
            else
            {
                // get orginal window proc and set new proc
                _origProc = User32.GetWindowLongPtr(window, (int)GWL.GWL_WNDPROC);
                User32.SetWindowLongPtr(window, (int)GWL.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(_proc));
            }
            // Set only after installation succeeds, so if a call above throws, UnSubClass has
            // nothing to undo.
            SubClassed = true;
        }

        private bool _subClassed;
        public bool SubClassed
        {
            get { return _subClassed; }
            private set { _subClassed = value; }
        }

        private IntPtr _handle;
        public IntPtr Handle
        {
            get { return _handle; }
            private set { _handle = value; }
        }

        /// <summary>
        /// Runs for every message: the callback first, then unhooking on WM_NCDESTROY, then
        /// forwarding. Example: DialogPainter answers WM_ERASEBKGND with false and result 1, so 1
        /// goes back to Windows and the original procedure never sees the message.
        /// </summary>
        private IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            // default to pass on message if we fail to ask the user
            bool bCallOrigProc = true;
            IntPtr result = IntPtr.Zero;

            if (_userProc != null)
            {
                // call sub-class function if user added it
                try
                {
                    // If the callback throws, the assignment never completes, so bCallOrigProc
                    // stays true, the message still reaches the original procedure, and any
                    // partial result is discarded.
                    bCallOrigProc = _userProc(hWnd, (int)msg, wParam, lParam, ref result);
                }
                catch { }
            }

            // _origProc stays in its field after unhooking, so the CallWindowProc below still
            // forwards WM_NCDESTROY to the original procedure.
            if (msg == (uint)WinMessage.WM_NCDESTROY)
            {
                // window is going away, remove subwindow proc and stop! 
                UnSubClass();
            }

            // If the callback declined, the result it set is returned directly; otherwise the
            // original procedure's return value replaces it.
            return bCallOrigProc ? User32.CallWindowProc(_origProc, hWnd, msg, wParam, lParam) : result;
        }

        /// <summary>
        /// Reverses whichever path the constructor took. After WM_NCDESTROY, a later Dispose, or a
        /// second Dispose, finds SubClassed false and does nothing.
        /// </summary>
        private void UnSubClass()
        {
            if (SubClassed)
            {
                if (_listView)
                    ListViewSubClass.Remove(Handle);
                else
                    User32.SetWindowLongPtr(Handle, (int)GWL.GWL_WNDPROC, _origProc);
                SubClassed = false;
            }
        }

        public void Dispose() { UnSubClass(); }
    }

    /// <summary>
    /// Sets the text color of custom-drawn items by subclassing the parent of window, because
    /// NM_CUSTOMDRAW reaches the parent as WM_NOTIFY. Unlike ToolbarCustomDraw, it does not compare
    /// hdr.hwndFrom with window, so custom-draw notifications from any child of that parent take
    /// this path.
    /// </summary>
    public class HeaderCustomDraw
    {
        private SubClass _subClass;
        public HeaderCustomDraw(IntPtr window, Color fg, Color bg)
        {
            _subClass = new SubClass(User32.GetParent(window),
                        (IntPtr hWnd, int msg, IntPtr wp, IntPtr lp, ref IntPtr res) =>
                        {
                            if (msg == (int)WinMessage.WM_NOTIFY)
                            {
                                // Every notification's lParam starts with an NMHDR, so that header
                                // is read first to check the code before the larger NMCUSTOMDRAW
                                // is read from the same address.
                                NMHDR hdr = (NMHDR)Marshal.PtrToStructure(lp, typeof(NMHDR));
                                if (hdr.code == -12 /* NM_CUSTOMDRAW */)
                                {
                                    NMCUSTOMDRAW nmcd = (NMCUSTOMDRAW)Marshal.PtrToStructure(lp, typeof(NMCUSTOMDRAW));

                                    // Stages other than item prepaint answer 0x20, labelled
                                    // CDRF_NOTIFYITEMDRAW in ToolbarCustomDraw, so the prepaint
                                    // stage asks for per-item notifications. The item stage then
                                    // sets the text color on the supplied DC and returns
                                    // CDRF_DODEFAULT.
                                    int ret = 0x00000020;
                                    switch (nmcd.dwDrawStage)
                                    {
                                        case 0x10001 /* CDDS_ITEMPREPAINT */:
                                            {
                                                Gdi32.SetTextColor(nmcd.hdc, Gdi32.toWin32Color(fg));
                                                ret = 0x00000000; /* CDRF_DODEFAULT */
                                                break;
                                            }

                                    }
                                    res = new IntPtr(ret);
                                    // Returning false makes SubClass hand res back without calling
                                    // the parent's original procedure.
                                    return false;
                                }
                            }
                            return true;
                        });
        }

        public SubClass SubClass { get { return _subClass; } }
    }

    public delegate void WindowCreateHandler(object sender, NewWindowCreatedArgs e);

    /// <summary>
    /// Colors a dialog from the ReadingPane theme class: the fill color of part BP_PUSHBUTTON state
    /// 1 becomes the background, and the text color of part 2 state 1 becomes the foreground. This
    /// object owns a solid brush made from the background and frees it, along with the theme, on
    /// WM_NCDESTROY.
    /// </summary>
    public class DialogPainter
    {
        private SubClass _subClass;
        private Color _bgColor;
        private Color _fgColor;
        /// <summary>
        /// Zero once WM_NCDESTROY has run; WM_CTLCOLORSTATIC checks for that before handing the
        /// brush out.
        /// </summary>
        private IntPtr _brush = IntPtr.Zero;
        private Theme _theme = null;


        public DialogPainter(IntPtr dialog)
        {
            _theme = new Theme(dialog, "ReadingPane");
            _bgColor = _theme.GetColor((int)ThemeParts.BP_PUSHBUTTON, 1, ThemeProperties.TMT_FILLCOLOR);
            _fgColor = _theme.GetColor(2, 1, ThemeProperties.TMT_TEXTCOLOR);
            _brush = Gdi32.CreateSolidBrush(Gdi32.toWin32Color(_bgColor));
            _subClass = new SubClass(dialog,
                        (IntPtr hWnd, int msg, IntPtr wp, IntPtr lp, ref IntPtr res) =>
                        {
                            switch ((WinMessage)msg)
                            {
                                case WinMessage.WM_ERASEBKGND:
                                    {
                                        RECT rect;
                                        User32.GetClientRect(hWnd, out rect);
                                        // wParam of WM_ERASEBKGND is the device context to erase.
                                        // Returning 1 tells Windows the background is done, so
                                        // default erasing does not paint over this fill.
                                        User32.FillRect(wp, ref rect, _brush);
                                        res = new IntPtr(1);
                                        return false;
                                    }
                                case WinMessage.WM_PAINT:
                                    {
                                        // Validates the dialog's own update region without
                                        // painting it or its children, which consumes the
                                        // WM_PAINT. Each direct child is then redrawn at once with
                                        // all its descendants, moving to the next sibling until
                                        // GetWindow returns zero; res stays zero.
                                        User32.RedrawWindow(hWnd, IntPtr.Zero, IntPtr.Zero, RedrawWindowFlags.Validate | RedrawWindowFlags.NoInternalPaint | RedrawWindowFlags.NoChildren);
                                        IntPtr window = User32.GetWindow(hWnd, GetWindowType.GW_CHILD);
                                        while (window != IntPtr.Zero)
                                        {
                                            User32.RedrawWindow(window, IntPtr.Zero, IntPtr.Zero, RedrawWindowFlags.AllChildren | RedrawWindowFlags.UpdateNow);
                                            window = User32.GetWindow(window, GetWindowType.GW_HWNDNEXT);
                                        }
                                        return false;
                                    }
                                case WinMessage.WM_CTLCOLORSTATIC:
                                    {
                                        if (_brush != IntPtr.Zero)
                                        {
                                            // For static controls, wParam is the control's DC.
                                            // Setting its background and text colors and returning
                                            // the brush makes the control paint with the dialog's
                                            // colors.
                                            Gdi32.SetBkColor(wp, Gdi32.toWin32Color(_bgColor));
                                            Gdi32.SetTextColor(wp, Gdi32.toWin32Color(_fgColor));
                                            res = _brush;
                                            return false;
                                        }
                                        break;
                                    }
                                case WinMessage.WM_NCDESTROY:
                                    {
                                        // This cleanup runs before SubClass unhooks. Breaking out
                                        // to return true still lets the original procedure process
                                        // WM_NCDESTROY.
                                        Gdi32.DeleteObject(_brush);
                                        _brush = IntPtr.Zero;
                                        _theme.Dispose();
                                        _theme = null;
                                        break;
                                    }
                            }

                            return true;
                        });
        }

        public SubClass SubClass { get { return _subClass; } }
    }

    /// <summary>
    /// Recolors a toolbar's buttons by subclassing its parent and answering only NM_CUSTOMDRAW
    /// notifications whose hwndFrom is this toolbar.
    /// </summary>
    public class ToolbarCustomDraw
    {
        private SubClass _subClass;
        public ToolbarCustomDraw(IntPtr window)
        {
            var clsname = new System.Text.StringBuilder(1000);
            User32.GetClassName(User32.GetParent(window), clsname, clsname.Capacity);
            _subClass = new SubClass(User32.GetParent(window),
                        (IntPtr hWnd, int msg, IntPtr wp, IntPtr lp, ref IntPtr res) =>
                        {
                            if (msg == (int)WinMessage.WM_NOTIFY)
                            {
                                NMHDR hdr = (NMHDR)Marshal.PtrToStructure(lp, typeof(NMHDR));
                                if (hdr.hwndFrom == window && hdr.code == -12 /* NM_CUSTOMDRAW */)
                                {
                                    NMTBCUSTOMDRAW nmtb = (NMTBCUSTOMDRAW)Marshal.PtrToStructure(lp, typeof(NMTBCUSTOMDRAW));

                                    int ret = 0;
                                    // At prepaint, ret becomes 0x20 to request per-item
                                    // notifications. At item prepaint, the colors inside the
                                    // notification are edited and the toolbar is asked to use
                                    // them.
                                    switch (nmtb.nmcd.dwDrawStage)
                                    {
                                        case 0x10001 /* CDDS_ITEMPREPAINT */:
                                            {
                                                // autmatically use dark mode  
                                                if (ThemeUtils.IsDarkDialogMode())
                                                {
                                                    // In dark mode, items with bit 0x0004 of uItemState
                                                    // set get text 0x808080 and all others get 0xdedede;
                                                    // the hot-track color, clrBtnHighlight and
                                                    // transparent string backgrounds are set for every
                                                    // item. Otherwise only clrText is set, to 0.
                                                    if ((nmtb.nmcd.uItemState & 0x0004) == 0x0004)
                                                        nmtb.clrText = 0x808080;
                                                    else
                                                        nmtb.clrText = 0xdedede;
                                                    nmtb.clrHighlightHotTrack = 0x3D3D3D;
                                                    nmtb.clrBtnHighlight = 0xff;
                                                    nmtb.nStringBkMode = nmtb.nHLStringBkMode = 1; /* TRANSPARENT */
                                                }
                                                else
                                                {
                                                    nmtb.clrText = 0;
                                                }
                                                // Copies the edited struct back into the sender's
                                                // buffer at lp; without this, the toolbar would
                                                // never see the new colors.
                                                Marshal.StructureToPtr(nmtb, lp, true);
                                                ret = 0x00830000; /* TBCDRF_USECDCOLORS | TBCDRF_HILITEHOTTRACK | TBCDRF_NOEDGES */
                                                break;
                                            }
                                        case 0x00000001 /* CDDS_PREPAINT */:
                                            ret = 0x00000020; /* CDRF_NOTIFYITEMDRAW */
                                            res = new IntPtr(ret);
                                            break;
                                    }
                                    res = new IntPtr(ret);
                                    // Handled stages return nonzero flags with false, so res
                                    // reaches the toolbar; any other stage leaves ret at 0 and
                                    // returns true, letting the original procedure answer.
                                    // Example: CDDS_PREPAINT sets ret to 0x20, so res is 0x20 and
                                    // the parent's procedure is skipped.
                                    return ret == 0;
                                }
                            }
                            return true;
                        });
        }

        public SubClass SubClass { get { return _subClass; } }
    }

    /// <summary>
    /// Begins with NMCUSTOMDRAW, which begins with NMHDR, so one lParam can be read as any of the
    /// three. Field order and types must match the native struct for PtrToStructure and
    /// StructureToPtr to line up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct NMTBCUSTOMDRAW
    {
        public NMCUSTOMDRAW nmcd;
        public IntPtr hbrMonoDither;
        public IntPtr hbrLines;
        public IntPtr hpenLines;
        public uint clrText;
        public uint clrMark;
        public uint clrTextHighlight;
        public uint clrBtnFace;
        public uint clrBtnHighlight;
        public uint clrHighlightHotTrack;
        public RECT rcText;
        public int nStringBkMode;
        public int nHLStringBkMode;
        public int iListGap;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct NMCUSTOMDRAW
    {
        public NMHDR hdr;
        public int dwDrawStage;
        public IntPtr hdc;
        public RECT rc;
        public IntPtr dwItemSpec;
        public int uItemState;
        public IntPtr lItemlParam;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct NMHDR
    {
        public IntPtr hwndFrom;
        public IntPtr idFrom;
        public int code;
    }

    public enum ThemeParts
    {
        BP_PUSHBUTTON = 1
    }

    public enum ThemeStates
    {
        PBS_HOT = 2,
        PBS_PRESSED = 3,
    }

    public enum ThemeProperties
    {
        TMT_TEXTCOLOR = 3803,
        TMT_FILLCOLOR = 3802,
    }

    internal interface IThemer
    {
        bool ThemeWindow(IntPtr window);
        bool IsOfClass(IntPtr window, string className);
    }
}
