using ikvm.@internal;
using java.lang;
using java.util.logging;

using org.eclipse.core.runtime;
using org.eclipse.e4.ui.css.swt.dom;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.contexts;

using com.daltedor.common.controls;
using com.daltedor.configurations;
using com.daltedor.utils;
using Resource = org.eclipse.swt.graphics.Resource;

namespace com.daltedor.common
{
    public partial class JUIUtil : java.lang.Object
    {
        public static int getSWTOrientation()
        {
            return !areDialogsRightToLeft() ? 0x02000000 : 0x04000000;
        }

        /// <summary>
        /// Each FontData of the source font is edited in place by the handler before the cache
        /// lookup; the cache then creates or reuses a font for the edited descriptions.
        /// </summary>
        private static Font changeFont(Font font, FontHandler handler)
        {
            var fontData = font.getFontData();
            for (var i = 0; i < fontData.Length; i++)
            {
                handler.changeFont(fontData[i]);
            }
            // The result comes from the shared cache, so it is a different object from the input
            // font and lives as long as the cache.
            return rawGetFontFromCache(font.getDevice(), fontData);
        }

        /// <summary>The font made bold and/or italic as asked, its height moved by heightDelta points.</summary>
        public static Font changeFont(Font font, bool bold, bool italic, int heightDelta)
        {
            return changeFont(font, new FontChangeHandler(heightDelta, bold, italic));
        }

        /// <seealso cref="FontHandler"/>
        public static Font createBoldFont(Font font)
        {
            return changeFont(font, new FontBoldHandler());
        }

        public static Control resizeFont(Control ctrl, int shift, int style)
        {
            ctrl.setFont(resizeFont(ctrl.getFont(), shift, style));
            return ctrl;
        }

        public static Font resizeFont(Font font, int shift, int style)
        {
            return changeFont(font, new FontResize(shift, style));
        }

        public static Font scaleFont(Font font)
        {
            return changeFont(font, new FontScaler());
        }

        /// <summary>
        /// Fonts are cached by the concatenated string form of every FontData entry, so two
        /// requests with identical data share one Font instance; an empty array yields null and
        /// caches nothing.
        /// </summary>
        private static Font rawGetFontFromCache(Device device, FontData[] fontData)
        {
            // The class-wide lock makes the contains-then-put pair atomic, so two threads asking
            // for the same description never create and leak a second native Font.
            lock (ClassLiteral<JUIUtil>.Value)
            {
                if (fontData.Length == 0)
                {
                    return null;
                }
                else
                {
                    string cacheKey = fontData[0].ToString();
                    for (int i = 1; i < fontData.Length; i++)
                    {
                        cacheKey += fontData[i].ToString();
                    }

                    if (!_fontCache.containsKey(cacheKey))
                    {
                        // Cached fonts are never removed or disposed here; callers share them and
                        // must not dispose the returned Font themselves.
                        _fontCache.put(cacheKey, new Font(device, fontData));
                    }

                    return (Font) _fontCache.get(cacheKey);
                }
            }
        }

        /// <summary>
        /// The height is the system font height plus shift, e.g. a 9 point system font with shift 2
        /// gives 11 points. Must run on a UI thread, since Display.getCurrent() is null elsewhere.
        /// </summary>
        public static Font getFontFromCache(string name, int shift, int style)
        {
            var systemFont = Display.getCurrent().getSystemFont();
            return
                rawGetFontFromCache(
                    Display.getCurrent(),
                    new[]{
                        new FontData(name, (int) systemFont.getFontData()[0].height + shift, style)
                    });
        }

        /// <summary>The named font at the system font's height.</summary>
        public static Font getFontFromCache(string name, int style)
        {
            return getFontFromCache(name, 0, style);
        }

        public static void asyncExec(Logger logger, Runnable task)
        {
            // Falls back to the default display when called from a non-UI thread; the task is
            // silently dropped if that display is gone or disposed.
            var display = Display.getCurrent() == null ? Display.getDefault() : Display.getCurrent();
            if (display != null && !display.isDisposed())
            {
                display.asyncExec(new AsyncExecRunnable(logger, task));
            }
        }

        public static void asyncExec(long delay, Logger logger, Runnable task)
        {
            // The delayed variant goes through a job instead of the display, so it is scheduled
            // even when no display is current.
            new DelayedAsyncExecJob(true, logger, task).schedule(delay);
        }

        private static void setupJobFromExec(SecondJob job)
        {
            job.setRunFromExecJob();
        }

        private static void checkExceptions(SecondJob job)
        {
            if (job.getExecJobException() != null)
            {
                // Re-raises on the caller any exception recorded by the job while it ran.
                Utils.rethrow(job.getExecJobException());
            }
        }

        /// <param name="contextId">must not be null</param>
        public static void deactivateContext(string contextId)
        {
            // Lookup and removal happen under the same lock so a context is deactivated at most
            // once; an id that is not active is ignored.
            lock (ClassLiteral<JUIUtil>.Value)
            {
                var activation = (IContextActivation) _activeContexts.get(contextId);
                if (activation != null)
                {
                    var contextService = (IContextService)PlatformUI.getWorkbench().getService(ClassLiteral<IContextService>.Value);
                    contextService.deactivateContext(activation);
                    _activeContexts.remove(contextId);
                }
            }
        }

        /// <summary>
        /// </summary>
        /// <param name="inHandle"> a window handle </param>
        /// <returns>the top-level window which owns the given window handle. The top-level window is the first ancestor window found
        /// which does not have a parent window. In most cases, this should be a Shell, however there are cases (eg. SWT's
        /// <see cref="OS.HWND_MESSAGE">HWND_MESSAGE</see>) where the top most window does not have a parent window.</returns>
        public static LONG getTopLevelWindow(LONG inHandle)
        {
            // A copy is walked so the caller's handle is left unchanged.
            var topWin = new LONG(inHandle.value);
            // Stops at the first ancestor without a parent; a handle with no parent is returned as
            // is.
            while (OS.GetParent(topWin.value) != 0L)
            {
                topWin.value = OS.GetParent(topWin.value);
            }
            return topWin;
        }

        public static bool isEmbeddedWindow(LONG handle)
        {
            // A window counts as embedded only if the property is set to a non-zero value on that
            // exact handle, not on its ancestors.
            return OS.GetPropA(handle.value, SPIN_EMBEDDED_PROPERTY) != 0;
        }

        public static bool notDisposed(Resource r)
        {
            return r != null && !r.isDisposed();
        }

        public static bool notDisposed(Disposable d)
        {
            return d != null && !d.isDisposed();
        }

        public static bool isDisposedOrNull(Widget w)
        {
            return w == null || w.isDisposed();
        }

        /// <summary>
        /// </summary>
        /// <param name="src"> the source control </param>
        /// <param name="dst"> the destination control </param>
        /// <returns>coordinates of a point <code>p</code> relative to the control <code>src</code> to be relative to control <code>dst</code>.</returns>
        /// <see cref="Control">Control</see>
        public static Point toControl(Point p, Control src, Control dst)
        {
            return dst.toControl(src.toDisplay(p));
        }

        /// <summary>
        /// </summary>
        /// <param name="parent"> </param>
        /// <param name="child"> </param>
        /// <returns>true iff parent is an ancestor of child.</returns>
        /// <see cref="Widget.isDisposed()">Widget.isDisposed()</see>
        /// <see cref="Control.getParent()">Control.getParent()</see>
        public static bool isControlParent(Control parent, Control child)
        {
            // A disposed or null end gives false before the walk, because getParent() cannot be
            // called on a disposed control.
            if (isDisposedOrNull(child) || isDisposedOrNull(parent))
                return false;
            while (child != null)
            {
                if (child == parent)
                    return true;
                child = child.getParent();
            }
            return false;
        }

        /// <summary>
        /// </summary>
        /// <param name="parent"> </param>
        /// <param name="child"> </param>
        /// <returns>true iff parent is an ancestor of child.</returns>
        /// <seealso cref="Composite.getChildren()">Composite.getChildren()</seealso>
        public static bool isWidgetParent(Composite parent, Widget child)
        {
            // Controls are checked upward through getParent(); items and other widgets with an
            // owning control are checked through that control, the rest by a depth-first search
            // of the parent's children.
            if (child is Control)
                return isControlParent(parent, (Control)(child));
            if (isDisposedOrNull(child) || isDisposedOrNull(parent))
                return false;
            var owner = getOwnerControl(child);
            if (owner != null)
                return isControlParent(parent, owner);
            var children = parent.getChildren();
            for (var i = 0; i < children.Length; i++)
            {
                Control c = children[i];
                if (c == child)
                    return true;
                if (c is Composite && isWidgetParent((Composite)(c), child))
                    return true;
            }
            return false;
        }

        private static Control getOwnerControl(Widget w)
        {
            if (w is ToolItem) return ((ToolItem)w).getParent();
            if (w is TreeItem) return ((TreeItem)w).getParent();
            if (w is TableItem) return ((TableItem)w).getParent();
            if (w is TreeColumn) return ((TreeColumn)w).getParent();
            if (w is TableColumn) return ((TableColumn)w).getParent();
            if (w is CoolItem) return ((CoolItem)w).getParent();
            if (w is ScrollBar) return ((ScrollBar)w).getParent();
            if (w is Menu) return ((Menu)w).getParent();
            if (w is MenuItem) return ((MenuItem)w).getParent().getParent();
            return null;
        }

        /// <summary>
        /// </summary>
        /// <param name="force"> </param>
        /// <returns>true iff <code>c</code> has successfully received focus.</returns>
        /// <see cref="Control.setFocus()">Control.setFocus()</see>
        public static bool setFocus(Control c, bool force)
        {
            bool forceFocus = force;
            // Without force, focus is only taken when the focused control is already in the same
            // shell, so another window is not brought forward.
            if (forceFocus || isFocusInCurrentWindow(c))
            {
                // forceFocus() is tried only when force is set and the ordinary setFocus() was
                // refused.
                if (!c.setFocus())
                    if (!forceFocus || !c.forceFocus())
                        return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// </summary>
        /// <param name="c"> </param>
        /// <returns>true iff the current focused control of the display for <code>c</code> is within the shell of <code>c</code> or
        /// is <code>c</code> itself.</returns>
        /// <see cref="Control.getShell()">Control.getShell()</see>
        public static bool isFocusInCurrentWindow(Control c)
        {
            if (isDisposedOrNull(c))
            {
                return false;
            }
            var focus = getCurrentFocus();
            // A null or disposed focus control counts as being outside the window.
            return notDisposed(focus) && focus.getShell() == c.getShell();
        }

        public static bool verifyLicense()
        {
            var regs = org.eclipse.core.runtime.Platform.getExtensionRegistry();

            // When the extension point is absent, result stays 1 and the licence counts as
            // verified.
            var extPoint = regs.getExtensionPoint("com.daltedor.common.licenseVerifer");
            var result = 1;
            if (extPoint != null)
            {
                var extensions = extPoint.getExtensions();
                // An extension point with no contributions also counts as verified.
                if (extensions.Length == 0)
                {
                    return true;
                }
                foreach (var ext in extensions)
                {
                    try
                    {
                        // Only the first configuration element of each extension is used.
                        var confExt = ext.getConfigurationElements()[0];
                        var id = confExt.getAttribute("id");
                        var component = (LicenseVerifer)confExt.createExecutableExtension("class");
                        // All verifiers must pass; one false result makes the whole check fail,
                        // while later verifiers still run.
                        result &= component.verifyLicense() ? 1 : 0;
                    }
                    catch (System.Exception)
                    {
                        // A verifier that cannot be created or that throws counts as a failure
                        // rather than aborting the loop.
                        result = 0;
                    }
                }
            }
            Log.fine("License verified: " + (result != 0 ? "true" : "false"));
            return result != 0;
        }

        public static bool isItalicFontSupported()
        {
            // Italic is reported unsupported for right-to-left layouts.
            return (Utils.IsRightToLeft()) ? false : true;
        }

        /// <returns> the registered default font.</returns>
        public static Font getFont()
        {
            return getFontRegistry().get("");
        }

        /// <returns> the font registry of the current theme of the Workbench.</returns>
        /// <seealso cref="PlatformUI.getWorkbench()">PlatformUI.getWorkbench()</seealso>
        public static FontRegistry getFontRegistry()
        {
            return PlatformUI.getWorkbench().getThemeManager().getCurrentTheme().getFontRegistry();
        }

        public static double getDPIScaleFactorRaw()
        {
            // 96 DPI is the unscaled baseline, e.g. 144 DPI gives 1.5.
            return Display.getDefault().getDPI().y / 96.0;
        }

        /// <returns> a scaled version of <see cref="ImageData"/></returns>
        /// <see cref="ImageData.scaledTo(int, int)">ImageData.scaledTo(int, int)</see>
        public static Image createScaledImage(ImageData imageData, int width, int height)
        {
            // -1 for either size keeps the source dimension, so only one axis can be scaled.
            if (width == -1)
            {
                width = imageData.width;
            }
            if (height == -1)
            {
                height = imageData.height;
            }
            var smoothImageData = imageData.scaledTo(width, height);
            // The new Image belongs to the caller, who must dispose it; it is created on the
            // current display, so this must run on the UI thread.
            return new Image(Display.getCurrent(), smoothImageData);
        }

        /// <param name="r"> resource to check </param>
        /// <returns>true iff the object is null <b>or</b> it's disposed. false otherwise.</returns>
        /// <see cref="Resource.isDisposed()">Resource.isDisposed()</see>
        public static bool isDisposedOrNull(Resource r)
        {
            return r == null || r.isDisposed();
        }

        /// <param name="c"> a widget </param>
        /// <param name="d"> disposable </param>
        public static void ensureDisposed(Widget c, Disposable d)
        {
            // Nothing to do when there is nothing left to dispose.
            if (isDisposedOrNull(d))
            {
                return;
            }
            // If the widget is already gone, no dispose event will ever come, so the disposable is
            // released at once.
            if (isDisposedOrNull(c))
            {
                d.dispose();
                return;
            }
            // DisposableBase already acts as a dispose listener; anything else is wrapped so it is
            // disposed together with the widget.
            if (d is DisposableBase)
            {
                c.addDisposeListener((DisposableBase)d);
            }
            else
            {
                c.addDisposeListener(new DisposableDisposer(d));
            }
        }

        public static bool isDisposedOrNull(Disposable d)
        {
            return d == null || d.isDisposed();
        }

        /// <seealso cref="FontHandler"/>
        public static Font createFont(Control baseControl, bool bold, bool uline, bool italic)
        {
            return changeFont(baseControl.getFont(), new FontStyleHandler(uline, bold, italic));
        }

        /// <seealso cref="OS.COLOR_HOTLIGHT">OS.COLOR_HOTLIGHT</seealso>
        public static Color getLinkColor()
        {
            lock (ClassLiteral<JUIUtil>.Value)
            {
                // When theme colours are in use, no colour is computed and the result may be null.
                // Otherwise the colour is computed once and then reused, with the system hot-light
                // colour as the fallback when CSS gives none.
                if (!SidebarConfiguration.UseThemeColor.isTrue() && _linkColor == null)
                {
                    _linkColor = getCSSColor("link-color", getOSColor(OS.COLOR_HOTLIGHT));
                }
                return _linkColor;
            }
        }

        /// <param name="tooltip"> tool tip text or null for no tooltip </param>
        /// <returns> Hyperlink control which doesn't have neither over nor active border. The mouse cursor will be set to hand</returns>
        public static Text createLink(Composite parent, string text, string tooltip, Color foregroundColor,
            Runnable listener, bool useUnderlineFont)
        {
            return createLink(parent, text, tooltip, foregroundColor, listener, useUnderlineFont, false);
        }

        public static StyledLabel createStyledLink(Composite parent, string text, string tooltip,
            Color foregroundColor, Runnable listener, bool useUnderlineFont)
        {
            var sl =
                new StyledLabel(parent, SWT.READ_ONLY);
            sl.setCursor(sl.getDisplay().getSystemCursor(SWT.CURSOR_HAND));

            sl.setToolTipText(tooltip);
            sl.setText(text);

            if (foregroundColor != null)
            {
                sl.setForeground(foregroundColor);
            }
            if (useUnderlineFont)
            {
                var normalFont = sl.getFont();
                // The plain font is captured before any change so the hover listener can switch
                // back to it on exit.
                var underlineFont = createFont(sl, false, true);

                sl.addMouseTrackListener(new StyledLinkHoverListener(underlineFont, normalFont));
            }
            sl.addMouseListener(new StyledLinkClickListener(listener));

            // Space as well as the activation keys of the listener triggers the link.
            addKeyboardActivation(sl, true, listener);

            setAccessibleRole(sl, ACC.ROLE_LINK);
            sl.getAccessible().addAccessibleListener(new StyledLinkNameAdapter(sl));

            return sl;
        }

        public static void setCssID(Widget w, string cssId)
        {
            WidgetElement.setID(w, cssId);
        }

        public static Font createFont(Control baseControl, bool bold, bool uline)
        {
            return createFont(baseControl, bold, uline, false);
        }

        public static void addKeyboardActivation(Control c, bool allowSpace, Runnable listener)
        {
            c.addKeyListener(new KeyboardActivationListener(allowSpace, listener));
        }

        /// <param name="role"> one of the <see cref="ACC"/> ROLE_ constants </param>
        public static void setAccessibleRole(Control c, int role)
        {
            // The role is given through an accessible control listener on the control.
            c.getAccessible().addAccessibleControlListener(new AccessibleRoleAdapter(role));
        }

        /// <returns> Hyperlink control which doesn't have over nor active border. The mouse cursor will be set to hand</returns>
        public static Text createLink(Composite parent, string text, string tooltip, Color foregroundColor,
            Runnable listener, bool useUnderlineFont, bool useBoldFont)
        {
            return createLink(parent, text, tooltip, foregroundColor, listener, useUnderlineFont, useBoldFont, false);
        }

        public static Text createLink(Composite parent, string text, string tooltip, Color foregroundColor,
            Runnable listener, bool useUnderlineFont, bool useBoldFont, bool wrap)
        {
            var body =
            new Text(parent, SWT.READ_ONLY | (wrap ? SWT.WRAP : 0));

            body.setCursor(body.getDisplay().getSystemCursor(SWT.CURSOR_HAND));

            body.setToolTipText(tooltip);
            body.setText(text);
            // always set the color to have uniform way
            body.setForeground(foregroundColor);

            Font boldFont = null;
            if (useBoldFont)
            {
                boldFont = createFont(body, true, false);
                body.setFont(boldFont);
            }
            if (useUnderlineFont)
            {
                // With bold, the font restored after hover must be the bold one, not the original.
                var normalFont = useBoldFont ? boldFont : body.getFont();

                // The hover font keeps the bold style so only the underline changes when the mouse
                // enters.
                var underlineFont = createFont(body, useBoldFont, true);

                body.addMouseTrackListener(new LinkHoverListener(underlineFont, normalFont));
            }
            body.addMouseListener(new LinkClickListener(listener));

            addKeyboardActivation(body, true, listener);

            setAccessibleRole(body, ACC.ROLE_LINK);
            body.getAccessible().addAccessibleListener(new LinkNameAdapter(body));

            return body;
        }

        /// <seealso cref="org.eclipse.swt.events.PaintListener.paintControl(org.eclipse.swt.events.PaintEvent)"></seealso>
        public static void setFrame(Control c, Color color, int shiftX, int shiftY)
        {
            c.addPaintListener(new FramePainter(color, shiftX, shiftY));
        }
    }
}
