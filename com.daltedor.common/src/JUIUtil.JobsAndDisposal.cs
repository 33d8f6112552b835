/*
 * Static SWT and Eclipse workbench helpers that run jobs, manage context activations, handle
 * disposal, read and write widget text, and scale images. execChildJob and
 * execJobWithBusyIndicator both call setupJobFromExec before the job runs and checkExceptions
 * after it finishes. execChildJob runs the job on its own thread and polls that thread, passing
 * the caller's cancellation on to a ChildMonitor. activateContext is the only method here that
 * touches shared state: the _activeContexts map, read and written under a lock on the JUIUtil
 * class object. The ensureDisposed overloads tie a resource's lifetime to a widget: the resource
 * is disposed now if the widget is already gone, or otherwise when the widget is disposed.
 */
namespace com.daltedor.common {
    
    using System.Runtime.CompilerServices;
    using global::System;
    using org.eclipse.swt;
    
    
    public partial class JUIUtil : global::java.lang.Object {
        
        /// <summary>
        /// A null monitor becomes a NullProgressMonitor, so the rest of the method never checks for
        /// null. The job runs on a ChildJobThread while the calling thread waits in 100 ms joins.
        /// Interrupts during a join are swallowed, so an interrupt cannot end the wait early. After
        /// each join, cancellation of the outer monitor is copied onto cMonitor and then tested
        /// there. A cancel is therefore noticed within about 100 ms. Once the thread has ended,
        /// checkExceptions(job) runs on the calling thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void execChildJob(global::org.eclipse.core.runtime.IProgressMonitor monitor, global::com.daltedor.common.SecondJob job) {
            if (monitor == null) {
                monitor = new global::org.eclipse.core.runtime.NullProgressMonitor();
            }
            // Cancellation is tested before setupJobFromExec, so an already canceled monitor is
            // checked before any thread is created.
            global::com.daltedor.common.OperationBase.testCanceled(monitor);
            global::com.daltedor.common.JUIUtil.setupJobFromExec(job);

            com.daltedor.common.JUIUtil.ChildMonitor cMonitor = new com.daltedor.common.JUIUtil.ChildMonitor(monitor);
            global::com.daltedor.common.JUIUtil.ChildJobThread t = new com.daltedor.common.JUIUtil.ChildJobThread(job, cMonitor);
            t.start();

            while (t.isAlive()) {
                try {
                    t.join(100);
                } catch (global::java.lang.InterruptedException) {
                }
                // Cancellation flows one way only, from the caller's monitor to the child monitor.
                // The job only ever sees cMonitor.
                if (monitor.isCanceled())
                    ((global::org.eclipse.core.runtime.IProgressMonitor)cMonitor).setCanceled(true);
                com.daltedor.common.OperationBase.testCanceled(cMonitor);
            }

            com.daltedor.common.JUIUtil.checkExceptions(job);
        }
        
        /// <summary>
        /// This uses the same setupJobFromExec and checkExceptions pair as execChildJob, but runs
        /// the job through a BusyJobRunnable passed to syncExec instead of on a polled thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void execJobWithBusyIndicator(global::com.daltedor.common.SecondJob job, global::org.eclipse.ui.IWorkbenchWindow activeWindow) {
            global::com.daltedor.common.JUIUtil.setupJobFromExec(job);
            global::com.daltedor.common.JUIUtil.syncExec(new global::com.daltedor.common.JUIUtil.BusyJobRunnable(activeWindow, job));
            global::com.daltedor.common.JUIUtil.checkExceptions(job);
        }
        
        /// <summary>
        /// This releases the activation by its context id, through the string overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void deactivateContext(global::org.eclipse.ui.contexts.IContextActivation activation) {
            global::com.daltedor.common.JUIUtil.deactivateContext(activation.getContextId());
        }
        
        /// <summary>
        /// Activations are cached per context id. A second call with the same id returns the stored
        /// activation without calling the context service again. The class-wide lock makes the
        /// lookup and the put one step for every caller that uses the same lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.ui.contexts.IContextActivation activateContext(global::System.String contextId) {
            lock (global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.JUIUtil>.Value) {
                global::org.eclipse.ui.contexts.IContextActivation activation = (global::org.eclipse.ui.contexts.IContextActivation)global::com.daltedor.common.JUIUtil._activeContexts.get(contextId);
                if (activation != null) {
                    return activation;
                }
                // The context service is looked up from the workbench only when the id is not
                // cached yet.
                global::org.eclipse.ui.contexts.IContextService service = (global::org.eclipse.ui.contexts.IContextService)((global::org.eclipse.ui.services.IServiceLocator)global::org.eclipse.ui.PlatformUI.getWorkbench()).getService(global::ikvm.@internal.ClassLiteral<global::org.eclipse.ui.contexts.IContextService>.Value);
                activation = service.activateContext(contextId);
                global::com.daltedor.common.JUIUtil._activeContexts.put(contextId, activation);
                return activation;
            }
        }
        
        /// <summary>
        /// The message's hwnd is wrapped in a new LONG and passed to the LONG overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.@internal.LONG getTopLevelWindow(global::org.eclipse.swt.@internal.win32.MSG msg) {
            return global::com.daltedor.common.JUIUtil.getTopLevelWindow(new global::org.eclipse.swt.@internal.LONG(msg.hwnd));
        }
        
        /// <summary>
        /// The walk works on a copy of the handle, so the caller's LONG is never changed. It starts
        /// at the parent, so the handle itself is never tested. It returns true at the first
        /// ancestor for which isEmbeddedWindow holds, and false once GetParent returns 0 at the
        /// top.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool isSpinChild(global::org.eclipse.swt.@internal.LONG inHandle) {
            global::org.eclipse.swt.@internal.LONG handle = new global::org.eclipse.swt.@internal.LONG(inHandle.value);
            while (global::org.eclipse.swt.@internal.win32.OS.GetParent(handle.value) != 0) {
                handle.value = global::org.eclipse.swt.@internal.win32.OS.GetParent(handle.value);
                if (global::com.daltedor.common.JUIUtil.isEmbeddedWindow(handle)) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Only the children are disposed; the panel itself stays. getChildren returns a new array,
        /// so disposing inside the loop does not disturb the iteration. Nothing happens if
        /// notDisposed rejects the panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void disposeChildren(global::org.eclipse.swt.widgets.Composite panel) {
            if (global::com.daltedor.common.JUIUtil.notDisposed((global::org.eclipse.swt.widgets.Widget)panel)) {
                foreach (global::org.eclipse.swt.widgets.Control cmp in panel.getChildren()) {
                    ((global::org.eclipse.swt.widgets.Widget)cmp).dispose();
                }
            }
        }
        
        /// <summary>
        /// The dispose call is skipped whenever notDisposed reports false for r.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void safeDispose(global::org.eclipse.swt.graphics.Resource r) {
            if (global::com.daltedor.common.JUIUtil.notDisposed(r)) {
                r.dispose();
            }
        }
        
        /// <summary>
        /// Only null is guarded here. A MenuManager that was already disposed is disposed again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void safeDispose(global::org.eclipse.jface.action.MenuManager m) {
            if (m != null) {
                m.dispose();
            }
        }
        
        /// <summary>
        /// With isAbsolute set, (e.x, e.y) is converted straight into c's coordinates. Otherwise
        /// the point is taken as relative to the event's widget. For table and tree items, the
        /// owning Table or Tree is used as the source control. Any other widget type yields the
        /// point (-100, -100).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.graphics.Point eventToControl(global::org.eclipse.swt.widgets.Event e, global::org.eclipse.swt.widgets.Control c, bool isAbsolute) {
            global::org.eclipse.swt.graphics.Point p = new global::org.eclipse.swt.graphics.Point(e.x, e.y);
            if (isAbsolute) {
                return c.toControl(p);
            } else if (e.widget is global::org.eclipse.swt.widgets.Control) {
                return global::com.daltedor.common.JUIUtil.toControl(p, (global::org.eclipse.swt.widgets.Control)e.widget, c);
            } else if (e.widget is global::org.eclipse.swt.widgets.TableItem) {
                return global::com.daltedor.common.JUIUtil.toControl(p, ((global::org.eclipse.swt.widgets.TableItem)e.widget).getParent(), c);
            } else if (e.widget is global::org.eclipse.swt.widgets.TreeItem) {
                return global::com.daltedor.common.JUIUtil.toControl(p, ((global::org.eclipse.swt.widgets.TreeItem)e.widget).getParent(), c);
            } else {
                return new global::org.eclipse.swt.graphics.Point(-100, -100);
            }
        }
        
        /// <summary>
        /// This sets a Win32 window property on the handle, keyed by SPIN_EMBEDDED_PROPERTY, with
        /// the value 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void markEmbeddedWindow(global::org.eclipse.swt.@internal.LONG handle) {
            global::org.eclipse.swt.@internal.win32.OS.SetPropA(handle.value, ((long)(global::com.daltedor.common.JUIUtil.SPIN_EMBEDDED_PROPERTY)), 1L);
        }
        
        /// <summary>
        /// Only Label text is passed through JTextUtil.escapeUI. Text, StyledText and Link receive
        /// the string as given. Any other control type is ignored without an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setText(global::org.eclipse.swt.widgets.Control c, global::System.String text) {
            if (c is global::org.eclipse.swt.widgets.Text) {
                ((global::org.eclipse.swt.widgets.Text)c).setText(text);
            } else if (c is global::org.eclipse.swt.widgets.Label) {
                ((global::org.eclipse.swt.widgets.Label)c).setText(global::com.daltedor.common.JTextUtil.escapeUI(text));
            } else if (c is global::org.eclipse.swt.custom.StyledText) {
                ((global::org.eclipse.swt.custom.StyledText)c).setText(text);
            } else if (c is global::org.eclipse.swt.widgets.Link) {
                ((global::org.eclipse.swt.widgets.Link)c).setText(text);
            }
        }
        
        /// <summary>
        /// Labels are read back as stored, so text written by setText comes back in its escaped
        /// form. Unsupported control types return null, not an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::System.String getText(global::org.eclipse.swt.widgets.Control c) {
            if (c is global::org.eclipse.swt.widgets.Text) {
                return ((global::org.eclipse.swt.widgets.Text)c).getText();
            } else if (c is global::org.eclipse.swt.widgets.Label) {
                return ((global::org.eclipse.swt.widgets.Label)c).getText();
            } else if (c is global::org.eclipse.swt.custom.StyledText) {
                return ((global::org.eclipse.swt.custom.StyledText)c).getText();
            } else if (c is global::org.eclipse.swt.widgets.Link) {
                return ((global::org.eclipse.swt.widgets.Link)c).getText();
            } else {
                return null;
            }
        }
        
        /// <summary>
        /// This calls the two-argument setFocus with false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool setFocus(global::org.eclipse.swt.widgets.Control c) {
            return global::com.daltedor.common.JUIUtil.setFocus(c, false);
        }
        
        /// <summary>
        /// If always is true, the isFocusInCurrentWindow check is skipped and focus is forced.
        /// Otherwise the method returns false without touching focus when that check fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool forceFocus(global::org.eclipse.swt.widgets.Control c, bool always) {
            if (always || global::com.daltedor.common.JUIUtil.isFocusInCurrentWindow(c)) {
                return c.forceFocus();
            } else {
                return false;
            }
        }
        
        /// <summary>
        /// verifyLicense is called only when ENTERPRISE is set or EMBEDDED_WINDOW is clear. If
        /// neither holds, the method returns false without calling it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool showEnterpriseContent() {
            if (global::com.daltedor.common.JUIUtil.ENTERPRISE || !global::com.daltedor.common.JUIUtil.EMBEDDED_WINDOW) {
                if (global::com.daltedor.common.JUIUtil.verifyLicense()) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// When italic fonts are not supported, the plain getFont() is returned, so callers always
        /// get a usable font.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.graphics.Font getItalicFont() {
            if (!global::com.daltedor.common.JUIUtil.isItalicFontSupported()) {
                return global::com.daltedor.common.JUIUtil.getFont();
            } else {
                return global::com.daltedor.common.JUIUtil.getFontRegistry().getItalic("");
            }
        }
        
        /// <summary>
        /// SWT cannot create an image with a width or height of 0, so a control that has not been
        /// laid out yet gets no image. With null bounds, the gradient covers the whole image. With
        /// bounds given, the image is first filled with the control's background, and the gradient
        /// covers only that rectangle. For example, a 200x50 control with bounds (0,10,200,30)
        /// keeps background rows 0 to 9 and 40 to 49. Reassigning bounds changes only the local
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setGradientBackgroundImage(global::org.eclipse.swt.widgets.Control control, global::org.eclipse.swt.graphics.Rectangle bounds, global::org.eclipse.swt.graphics.Color gradientTop, global::org.eclipse.swt.graphics.Color gradientBottom, bool vertical) {
            global::org.eclipse.swt.graphics.Point size = control.getSize();
            if (size.x == 0 || size.y == 0) {
                return;
            }
            global::org.eclipse.swt.graphics.Image i = new global::org.eclipse.swt.graphics.Image((global::org.eclipse.swt.graphics.Device)((global::org.eclipse.swt.widgets.Widget)control).getDisplay(), size.x, size.y);
            global::org.eclipse.swt.graphics.GC gc = new global::org.eclipse.swt.graphics.GC((global::org.eclipse.swt.graphics.Drawable)i);
            {
                if (bounds == null) {
                    bounds = new global::org.eclipse.swt.graphics.Rectangle(0, 0, size.x, size.y);
                } else {
                    gc.setForeground(control.getBackground());
                    gc.setBackground(control.getBackground());
                    gc.fillRectangle(0, 0, size.x, size.y);
                }
                // gradientTop is set as the foreground and gradientBottom as the background, since
                // fillGradientRectangle draws from the foreground colour to the background colour.
                // vertical chooses between a top-to-bottom and a left-to-right gradient.
                gc.setForeground(gradientTop);
                gc.setBackground(gradientBottom);
                gc.fillGradientRectangle(bounds.x, bounds.y, bounds.width, bounds.height, vertical);
            }
            ((global::org.eclipse.swt.graphics.Resource)gc).dispose();
            // The GC is disposed before the image is handed to the control. The image replaces
            // any earlier gradient image, which is then disposed, and goes with the control.
            global::org.eclipse.swt.graphics.Resource oldImage = control.getData("JUIUtil.gradientImage") as global::org.eclipse.swt.graphics.Resource;
            control.setBackgroundImage(i);
            control.setData("JUIUtil.gradientImage", i);
            global::com.daltedor.common.JUIUtil.safeDispose(oldImage);
            global::com.daltedor.common.JUIUtil.ensureDisposed((global::org.eclipse.swt.widgets.Widget)control, (global::org.eclipse.swt.graphics.Resource)i);
        }
        
        /// <summary>
        /// The result is truncated toward zero, like a Java cast. For example, 16 at a factor of
        /// 1.5 gives 24, and 15 at a factor of 1.25 gives 18.75, which becomes 18.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int scaleRaw(int sz) {
            return global::IKVM.Runtime.ByteCodeHelper.d2i(((double)sz * global::com.daltedor.common.JUIUtil.getDPIScaleFactorRaw()));
        }
        
        /// <summary>
        /// Null passes through as null. Any other descriptor is wrapped in a ScaledImageDescriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.jface.resource.ImageDescriptor createScaledImageDescriptor(global::org.eclipse.jface.resource.ImageDescriptor desc) {
            if (desc == null) {
                return null;
            }
            return new global::com.daltedor.common.JUIUtil.ScaledImageDescriptor(desc);
        }
        
        /// <summary>
        /// Null and the shared missing-image descriptor are returned unchanged. The missing-image
        /// check compares references.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.jface.resource.ImageDescriptor createScaledImageDescriptor(global::org.eclipse.jface.resource.ImageDescriptor desc, double scale) {
            if (desc == null || global::org.eclipse.jface.resource.ImageDescriptor.getMissingImageDescriptor() == desc) {
                return desc;
            }
            return new global::com.daltedor.common.JUIUtil.FactorScaledImageDescriptor(desc, scale);
        }
        
        /// <summary>
        /// Images are only ever enlarged. A scale of 1 or less, or NaN, returns the same ImageData
        /// instance. For example, 16x16 at a scale of 1.5 becomes 24x24.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.graphics.ImageData createScaledImageData(global::org.eclipse.swt.graphics.ImageData data, double scale) {
            if (!(scale > 1f)) {
                return data;
            }
            return data.scaledTo(global::IKVM.Runtime.ByteCodeHelper.d2i(data.width * scale), global::IKVM.Runtime.ByteCodeHelper.d2i(data.height * scale));
        }
        
        /// <summary>
        /// When the DPI factor is 1 or less, the input instance is returned. Otherwise each side is
        /// sized by scale().
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.graphics.ImageData createScaledImageData(global::org.eclipse.swt.graphics.ImageData data) {
            if (!(global::com.daltedor.common.JUIUtil.getDPIScaleFactor() > 1f)) {
                return data;
            }
            return data.scaledTo(global::com.daltedor.common.JUIUtil.scale(data.width), global::com.daltedor.common.JUIUtil.scale(data.height));
        }
        
        /// <summary>
        /// Unlike the ImageData variants, this does not check for a factor of 1 or less before
        /// calling the three-argument overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.graphics.Image createScaledImage(global::org.eclipse.swt.graphics.Image img) {
            return global::com.daltedor.common.JUIUtil.createScaledImage(img, global::com.daltedor.common.JUIUtil.scale(img.getBounds().width), global::com.daltedor.common.JUIUtil.scale(img.getBounds().height));
        }
        
        /// <summary>
        /// The resource is dropped at once if it is null or already disposed. It is disposed
        /// immediately when the widget is null or disposed. Otherwise a ResourceDisposer on the
        /// widget disposes it later. Each call adds its own listener, so repeating a call registers
        /// another disposer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ensureDisposed(global::org.eclipse.swt.widgets.Widget c, global::org.eclipse.swt.graphics.Resource r) {
            if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(r)) {
                return;
            }
            if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(c)) {
                r.dispose();
                return;
            }
            c.addDisposeListener(new global::com.daltedor.common.JUIUtil.ResourceDisposer(r));
        }
        
        /// <summary>
        /// The ControlEditor is checked for null only, not for being disposed. It is disposed now
        /// if the widget is gone, or later through an EditorDisposer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ensureDisposed(global::org.eclipse.swt.widgets.Widget c, global::org.eclipse.swt.custom.ControlEditor r) {
            if (r == null) {
                return;
            }
            if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(c)) {
                r.dispose();
                return;
            }
            c.addDisposeListener(new global::com.daltedor.common.JUIUtil.EditorDisposer(r));
        }
        
        /// <summary>
        /// The contribution item is checked for null only. It is disposed now if the widget is
        /// gone, or later through a ContributionItemDisposer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ensureDisposed(global::org.eclipse.swt.widgets.Widget c, global::org.eclipse.jface.action.IContributionItem r) {
            if (r == null) {
                return;
            }
            if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(c)) {
                r.dispose();
                return;
            }
            c.addDisposeListener(new global::com.daltedor.common.JUIUtil.ContributionItemDisposer(r));
        }
        
        /// <summary>
        /// Both widgets are checked with isDisposedOrNull. r is disposed when c is disposed, or at
        /// once if c is already gone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ensureDisposed(global::org.eclipse.swt.widgets.Widget c, global::org.eclipse.swt.widgets.Widget r) {
            if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(r)) {
                return;
            }
            if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(c)) {
                r.dispose();
                return;
            }
            c.addDisposeListener(new global::com.daltedor.common.JUIUtil.WidgetDisposer(r));
        }
        
        /// <summary>
        /// The ToolBarManager is checked for null only. It is disposed now if the widget is gone,
        /// or later through a ToolBarManagerDisposer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ensureDisposed(global::org.eclipse.swt.widgets.Widget c, global::org.eclipse.jface.action.ToolBarManager t) {
            if (t == null) {
                return;
            }
            if (global::com.daltedor.common.JUIUtil.isDisposedOrNull(c)) {
                t.dispose();
                return;
            }
            c.addDisposeListener(new global::com.daltedor.common.JUIUtil.ToolBarManagerDisposer(t));
        }
        
        /// <summary>
        /// This builds the link in the standard link colour, passing true as the last argument. It
        /// then tags the link with the CSS class name "Link".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.widgets.Text createLink(global::org.eclipse.swt.widgets.Composite parent, global::System.String text, global::System.String tooltip, global::java.lang.Runnable listener) {
            global::org.eclipse.swt.widgets.Text link = global::com.daltedor.common.JUIUtil.createLink(parent, text, tooltip, global::com.daltedor.common.JUIUtil.getLinkColor(), listener, true);
            global::com.daltedor.common.JUIUtil.setCssClassName(link, "Link");
            return link;
        }
        
        /// <summary>
        /// Unlike createLink, this sets "Link" as the CSS ID instead of the class name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::com.daltedor.common.controls.StyledLabel createStyledLink(global::org.eclipse.swt.widgets.Composite parent, global::System.String text, global::System.String tooltip, global::java.lang.Runnable listener) {
            global::com.daltedor.common.controls.StyledLabel link = global::com.daltedor.common.JUIUtil.createStyledLink(parent, text, tooltip, global::com.daltedor.common.JUIUtil.getLinkColor(), listener, true);
            global::com.daltedor.common.JUIUtil.setCssID(link, "Link");
            return link;
        }
        
        /// <summary>
        /// Each call adds another AccessibleInfoAdapter, so repeated calls leave several listeners
        /// on the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setAccessibleInfo(global::org.eclipse.swt.widgets.Control c, global::System.String name, global::System.String desc) {
            c.getAccessible().addAccessibleListener(new global::com.daltedor.common.JUIUtil.AccessibleInfoAdapter(name, desc, c));
        }
        
        /// <summary>
        /// This gives the total horizontal margin: marginWidth counted once per side, plus
        /// marginLeft and marginRight where the layout has them. For a default GridLayout, that is
        /// 5*2+0+0 = 10. For a default RowLayout, it is 0*2+3+3 = 6. A null or unknown layout gives
        /// 0.
        /// </summary>
        public static int getHorizontalMargin(global::org.eclipse.swt.widgets.Layout l) {
            if (l is global::org.eclipse.swt.layout.GridLayout) {
                global::org.eclipse.swt.layout.GridLayout gridLayout = (global::org.eclipse.swt.layout.GridLayout)l;
                return gridLayout.marginWidth * 2 + gridLayout.marginRight + gridLayout.marginLeft;
            } else if (l is global::org.eclipse.swt.layout.RowLayout) {
                global::org.eclipse.swt.layout.RowLayout rowLayout = (global::org.eclipse.swt.layout.RowLayout)l;
                return rowLayout.marginWidth * 2 + rowLayout.marginRight + rowLayout.marginLeft;
            } else if (l is global::org.eclipse.swt.layout.FormLayout) {
                global::org.eclipse.swt.layout.FormLayout formLayout = (global::org.eclipse.swt.layout.FormLayout)l;
                return formLayout.marginWidth * 2 + formLayout.marginRight + formLayout.marginLeft;
            } else if (l is global::org.eclipse.swt.layout.FillLayout) {
                global::org.eclipse.swt.layout.FillLayout fillLayout = (global::org.eclipse.swt.layout.FillLayout)l;
                return fillLayout.marginWidth * 2;
            } else if (l is global::org.eclipse.swt.custom.StackLayout) {
                global::org.eclipse.swt.custom.StackLayout stackLayout = (global::org.eclipse.swt.custom.StackLayout)l;
                return stackLayout.marginWidth * 2;
            } else {
                return 0;
            }
        }
        
        /// <summary>
        /// This passes 0 and 1 to setFrame, where setFrame(c, color) passes 1 and 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setHorizontalSeparators(global::org.eclipse.swt.widgets.Control c, global::org.eclipse.swt.graphics.Color color) {
            global::com.daltedor.common.JUIUtil.setFrame(c, color, 0, 1);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFrame(global::org.eclipse.swt.widgets.Control c) {
            // With no color given, COLOR_WIDGET_NORMAL_SHADOW is used.
            global::com.daltedor.common.JUIUtil.setFrame(c, global::com.daltedor.common.JUIUtil.getSystemColor(SWT.COLOR_WIDGET_NORMAL_SHADOW), 1, 1);
        }
        
        /// <summary>
        /// This is the four-argument setFrame with both integer arguments set to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFrame(global::org.eclipse.swt.widgets.Control c, global::org.eclipse.swt.graphics.Color color) {
            global::com.daltedor.common.JUIUtil.setFrame(c, color, 1, 1);
        }
        
        /// <summary>
        /// This calls the two-argument overload with true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.widgets.Control enableTabNavigation(global::org.eclipse.swt.widgets.Control c) {
            return global::com.daltedor.common.JUIUtil.enableTabNavigation(c, true);
        }
        
        /// <summary>
        /// The result is never null. A null control and a null text both give "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::System.String getTextOrEmpty(global::org.eclipse.swt.widgets.Text text) {
            if (text == null) {
                return "";
            }
            return global::com.daltedor.common.JTextUtil.nullToEmpty(text.getText());
        }
        
        /// <summary>
        /// A null control counts as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isTextEmpty(global::org.eclipse.swt.widgets.Text text) {
            return text == null || global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text.getText());
        }
        
        /// <summary>
        /// A null control counts as not non-empty, so this returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool textNotEmpty(global::org.eclipse.swt.widgets.Text text) {
            return text != null && global::com.daltedor.common.JTextUtil.notEmpty(text.getText());
        }
        
        /// <summary>
        /// This is the Link version of the Text helper above. A null control or null text gives "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::System.String getTextOrEmpty(global::org.eclipse.swt.widgets.Link text) {
            if (text == null) {
                return "";
            }
            return global::com.daltedor.common.JTextUtil.nullToEmpty(text.getText());
        }
        
        /// <summary>
        /// A null Link counts as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isTextEmpty(global::org.eclipse.swt.widgets.Link text) {
            return text == null || global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text.getText());
        }
        
        /// <summary>
        /// A null Link returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool textNotEmpty(global::org.eclipse.swt.widgets.Link text) {
            return text != null && global::com.daltedor.common.JTextUtil.notEmpty(text.getText());
        }
        
        /// <summary>
        /// The height is measured on the control's shell, so it reflects the shell's font, not a
        /// font set on c itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int getTextHeight(global::org.eclipse.swt.widgets.Control c) {
            return global::com.daltedor.common.JUIUtil.getTextHeight(c.getShell());
        }
        
        /// <summary>
        /// Height of one line of text in the shell's font.
        /// </summary>
        public static int getTextHeight(global::org.eclipse.swt.widgets.Shell shell) {
            global::org.eclipse.swt.graphics.GC gc = new global::org.eclipse.swt.graphics.GC(shell);
            try {
                return gc.getFontMetrics().getHeight();
            } finally {
                gc.dispose();
            }
        }
        
        /// <summary>
        /// This returns a new rectangle moved by the location. The inputs are not changed, and
        /// width and height are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::org.eclipse.swt.graphics.Rectangle addOffset(global::org.eclipse.swt.graphics.Rectangle bounds, global::org.eclipse.swt.graphics.Point location) {
            return new global::org.eclipse.swt.graphics.Rectangle(bounds.x + location.x, bounds.y + location.y, bounds.width, bounds.height);
        }
        
        /// <summary>
        /// The vertical DPI of the default display is divided by 96 as a double. For example, 144
        /// DPI gives 1.5 and 120 DPI gives 1.25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double getRealDPIScaleFactor() {
            return global::org.eclipse.swt.widgets.Display.getDefault().getDPI().y / 96d;
        }
    }
}
