/*
 * Collects static SWT helpers for placing shells, redrawing controls, sizing text by character
 * count, overlaying images, copying events, switching the CSS theme and reading dialog button
 * labels. It also holds small nested classes that carry arguments captured by other JUIUtil
 * methods into message dialogs, synchronous or delayed UI execution, child-job threads and
 * busy-indicator job runs. Several helpers share static fields of the class: the image resource
 * manager, the caller-ID object, the theme engine and the global CSS colour manager. The resource
 * manager and the caller-ID object are created on first use, and the theme fields are replaced
 * each time a theme manager is found.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.common.jface;
using com.daltedor.common.ui;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using ikvm.extensions;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.eclipse.core.runtime;
using org.eclipse.e4.ui.css.swt.theme;
using org.eclipse.jface.preference;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.browser;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.forms.widgets;
using org.osgi.framework;
using GC = org.eclipse.swt.graphics.GC;
using Rectangle = org.eclipse.swt.graphics.Rectangle;
using Resource = org.eclipse.swt.graphics.Resource;
using RECT = org.eclipse.swt.@internal.win32.RECT;

namespace com.daltedor.common
{
	public partial class JUIUtil : java.lang.Object
	{
		[LineNumberTable(new byte[]
			{
				157, 249, 130, 109, 114, 104, 120, 55, 166, 104,
				105, 112, 112, 126, 156, 112, 112, 126, 156
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Point getParentCenterPoint(Shell shell)
		{
			// Both rectangles are needed: the parent's bounds decide the centre, and the monitor's
			// client area limits where the shell may end up. A shell without a parent cannot take
			// this path.
			Rectangle rectangle = ((Control)shell.getParent()).getBounds();
			Rectangle rectangle2 = ((Control)shell.getParent()).getMonitor().getClientArea();
			Point point = shell.getSize();
			((Control)shell).setLocation(rectangle.x + (rectangle.width - point.x) / 2, rectangle.y + (rectangle.height - point.y) / 2);
			Point size = shell.getSize();
			Point location = shell.getLocation();
			// Clamping changes only the returned point and not the shell's location. The x and y
			// axes are handled separately, and on each axis only one edge is corrected. For
			// example, in a client area (0,0,1920,1040) a 200-wide shell at x=1800 ends at 2000,
			// so x becomes 1920-200 = 1720.
			if (location.x < rectangle2.x)
			{
				location.x = rectangle2.x;
			}
			else
			{
				if (location.x + size.x > rectangle2.x + rectangle2.width)
				{
					location.x = rectangle2.x + rectangle2.width - size.x;
				}
			}
			if (location.y < rectangle2.y)
			{
				location.y = rectangle2.y;
			}
			else
			{
				if (location.y + size.y > rectangle2.y + rectangle2.height)
				{
					location.y = rectangle2.y + rectangle2.height - size.y;
				}
			}
			return location;
		}
		
        [LineNumberTable(new byte[]
                {
	                157, 243, 98, 105, 143
                })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void addRedrawOnScroll(Control ctl, ScrollBar scroll)
		{
			// The listener is attached only while the scroll bar is not disposed; otherwise the
			// call does nothing. Each call adds another listener, so calling it twice for the same
			// pair gives two listeners.
			if (JUIUtil.notDisposed(scroll))
			{
				scroll.addSelectionListener(new JUIUtil.ScrollRedrawListener(ctl));
			}
		}

		[LineNumberTable(new byte[]
                {
	                157, 240, 129, 67, 105, 98, 104, 99, 103, 104,
	                105, 110, 106, 106, 107, 113, 113, 103, 223, 21,
	                200, 100, 107, 114
                })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void redraw(Control ctl, bool all)
		{
			// A hidden control is not redrawn at all.
			if (!ctl.isVisible())
			{
				return;
			}
			Composite parent = ctl.getParent();
			RECT rect = null;
			if (parent != null)
			{
				// The control's bounds and the parent's client area are both in the parent's
				// coordinates, so they can be intersected directly. The overlap is then shifted
				// into the control's own coordinates.
				Rectangle clientArea = parent.getClientArea();
				Rectangle bounds = ctl.getBounds();
				if (bounds.intersects(clientArea))
				{
					int x = bounds.x;
					int y = bounds.y;
					// For example, with bounds (-20,10,100,50) and a client area of (0,0,300,200),
					// the overlap is (0,10,80,50). Subtracting the old x and y gives (20,0,80,50),
					// so the rectangle runs from (20,0) to (100,50).
					bounds = bounds.intersection(clientArea);
					bounds.x -= x;
					bounds.y -= y;
					rect = new RECT();
					OS.SetRect(rect, bounds.x, bounds.y, bounds.x + bounds.width, bounds.y + bounds.height);
				}
			}
			// When rect is still null, because there is no parent or no overlap, the whole window
			// is redrawn.
			int flags = 1285;
			if (all)
			{
				// Passing all=true ORs bit 128 into the base flags; the base flags themselves are
				// the same on every call.
				flags |= 128;
			}
			OS.RedrawWindow(ctl.handle, rect, 0L, flags);
		}

		[LineNumberTable(new byte[]
                {
	                157, 233, 161, 67, 104, 125
                })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setEditableAndEnabled(TextualField txtField, bool value)
		{
			txtField.setEditable(value);
			// The field is disabled only when it is both not editable and empty. A read-only field
			// that still holds text stays enabled.
			txtField.setEnabled(value || JTextUtil.notEmpty(txtField.getText()));
		}

		[LineNumberTable(new byte[] {157, 230, 65, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool setVisibleAndExclude(Control ctl, bool visible)
		{
			// Uses true as the third argument of the three-argument overload.
			return JUIUtil.setVisibleAndExclude(ctl, visible, true);
		}

		[LineNumberTable(new byte[]
                {
	                157, 223, 98, 136, 104, 104, 132, 109, 102, 143,
	                123, 191, 0, 103, 38, 231, 61, 164, 135
                })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int calculateNofCharacters(Control ctrl, int defaultValue)
		{
			// The GC is created on the control itself, so the font metrics come from the control's
			// current font. The finally block disposes it on every path, including exceptions.
			GC gc = new GC(ctrl);
			int result;
			try
			{
				FontMetrics fontMetrics = gc.getFontMetrics();
				int charWidth = fontMetrics.getAverageCharWidth();
				// When the average character width comes back as 0, the width is taken from the
				// first FontData of the control's font. If the font has no FontData, or that width
				// is also 0, the default is returned.
				if (charWidth == 0)
				{
					FontData[] fontData = ctrl.getFont().getFontData();
					if (fontData.Length > 0)
					{
						charWidth = fontData[0].data.lfWidth;
					}
				}
				if (charWidth > 0 && ctrl.getBounds() != null && ctrl.getBounds().width > 0)
				{
					// This is integer division, so the result is rounded down. A 250-pixel control
					// with 7-pixel characters gives 35.
					result = (ctrl.getBounds().width / charWidth);
				}
				else
				{
					result = defaultValue;
				}
			}
			finally
			{
				((Resource) gc).dispose();
			}
			return result;
		}

		[LineNumberTable(new byte[]
                {
	                157, 218, 130, 137, 48, 171, 105
                })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Image decorateImage(Image baseImage, ImageDescriptor overlayDesc)
		{
			// The manager is created on the first call and kept in the static field, so every
			// image made here belongs to that one manager for the life of the class.
			if (JUIUtil._resourceManager == null)
			{
				JUIUtil._resourceManager = new LocalResourceManager(JFaceResources.getResources(PlatformUI.getWorkbench().getDisplay()));
			}
			// The result is the base image with the overlay descriptor drawn on top. Its creation
			// goes through the shared manager rather than straight onto the display.
			OverlayIcon descriptor = new OverlayIcon(baseImage, overlayDesc);
			return JUIUtil._resourceManager.createImage(descriptor);
		}

		[LineNumberTable(new byte[]
                {
	                157, 195, 98, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109,
	                109, 109, 109, 109, 109, 109, 109, 109, 109
                })]
		public static void copyBaseEvent(Event from, Event to)
		{
			// Copies every field shown here by plain assignment. Reference fields such as data,
			// gc, item and widget end up shared between the two events.
			to.button = from.button;
			to.character = from.character;
			to.count = from.count;
			to.data = from.data;
			to.detail = from.detail;
			to.display = from.display;
			to.doit = from.doit;
			to.end = from.end;
			to.gc = from.gc;
			to.height = from.height;
			to.index = from.index;
			to.item = from.item;
			to.keyCode = from.keyCode;
			to.start = from.start;
			to.stateMask = from.stateMask;
			to.text = from.text;
			to.time = from.time;
			to.type = from.type;
			to.widget = from.widget;
			to.width = from.width;
			to.x = from.x;
			to.y = from.y;
		}

		[LineNumberTable(1863)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)TT;")]
		public static object getBridge(java.lang.Class cls)
		{
			// The lookup uses only the simple class name, without the package. For example, a
			// class a.b.FooBridge is looked up as "FooBridge", so two classes with the same simple
			// name map to the same key.
			return BridgeContainer.GetBridge(cls.getSimpleName());
		}

		[LineNumberTable(new byte[]
                {
	                157, 187, 66, 104, 104
                })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Point getLocation(Control item)
		{
			Rectangle bounds = item.getBounds();
			Composite parent = item.getParent();
			// Returns the control's bottom-left corner in display coordinates. For example, bounds
			// (10,20,100,30) are converted through the parent at (10,50), the point just below the
			// control.
			return ((Control)parent).toDisplay(bounds.x, bounds.y + bounds.height);
		}

		[LineNumberTable(new byte[]
                {
	                157, 179, 98, 109, 114, 100, 110, 113, 109, 144
                })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setApplicationTheme(java.lang.Class clazz, string theme)
		{
			org.osgi.framework.BundleContext bundleContext = FrameworkUtil.getBundle(clazz).getBundleContext();
			// The theme manager is found as an OSGi service through the bundle that owns the given
			// class. If no service is registered, the method changes nothing.
			org.osgi.framework.ServiceReference serviceReference = bundleContext.getServiceReference(ClassLiteral<IThemeManager>.Value.getName());
			if (serviceReference != null)
			{
				IThemeManager themeManager = (IThemeManager)bundleContext.getService(serviceReference);
				// The engine is taken for the current display, so this has to run on the UI
				// thread. The second argument of setTheme is passed as true.
				themeEngine = themeManager.getEngineForDisplay(Display.getCurrent());
				themeEngine.setTheme(theme, true);

				// A new colour manager replaces the shared one each time a theme is set, so
				// callers should read it again afterwards.
				cssGlobalColors = new CSSColorManager("GlobalColors");
			}
		}

		[LineNumberTable(1937)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSystemDarkMode()
		{
			// Dark mode is reported only when all three hold: high contrast is off, the sidebar
			// setting to use theme colours is on, and the system itself is dark.
			if (!JUIUtil.isHighContrast() && SidebarConfiguration.UseThemeColor.isTrue() && ThemeUtils.IsSystemDarkMode())
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[] { 157, 169, 129, 67, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetCurrentDialogAsSystem(bool set)
		{
			ThemeUtils.SetCurrentDialogAsSystem(set);
		}

		internal static CallerID GetCallerID()
		{
			// Created on first use and reused afterwards.
			if (JUIUtil._callerID == null) JUIUtil._callerID = new JUIUtil.CallerIdImpl();
			return JUIUtil._callerID;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static bool Is32Bit { [HideFromJava] get => JUIUtil._internalFlag; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] YesNoStrings { [HideFromJava] get => JUIUtil._yesNoLabels; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] YesAllYesNoStrings { [HideFromJava] get => JUIUtil._buttonLabels2; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] YesAllYesNoCancelStrings { [HideFromJava] get => JUIUtil._buttonLabels3; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] YesNoCancelStrings { [HideFromJava] get => JUIUtil._yesNoCancelLabels; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] OkStrings { [HideFromJava] get => JUIUtil._buttonLabels5; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] OkCancelStrings { [HideFromJava] get => JUIUtil._buttonLabels6; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] OkOkToAllCancelStrings { [HideFromJava] get => JUIUtil._buttonLabels7; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] OkSkipStrings { [HideFromJava] get => JUIUtil._buttonLabels8; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] OkSkipCancelStrings { [HideFromJava] get => JUIUtil._buttonLabels9; }
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] OkOkToAllSkipCancelStrings { [HideFromJava] get => JUIUtil._buttonLabels10; }
		/// <summary>Continue / Back / Cancel, for questions that can send the user back to a form.</summary>
		public static string[] LABELS_CONTINUE_BACK_CANCEL { [HideFromJava] get => JUIUtil._continueBackCancelLabels; }
		// A failed attachment upload: skip all the failed ones without asking again (0), skip this one (1), cancel (2);
		// on the last attachment: go on (0), cancel (1), where going on while sending sends the mail.
		public static string[] ATTACHMENT_RETRY_CANCEL_BUTTONS { [HideFromJava] get => JUIUtil._skipAllSkipCancelLabels; }
		/// <summary>
		/// Returns the stored array directly, like the properties above.
		/// </summary>
		public static string[] ATTACHMENT_RETRY_CANCEL_SKIP_BUTTONS { [HideFromJava] get => JUIUtil._continueCancelLabels; }
		public static string[] ATTACHMENT_RETRY_CANCEL_SKIP_SEND_BUTTONS { [HideFromJava] get => JUIUtil._sendCancelLabels; }

		/// <summary>setBackroundRecurse with the foreground colours left as they are.</summary>
		public static bool setBackroundRecurse(global::org.eclipse.swt.widgets.Composite control, global::org.eclipse.swt.graphics.Color bgColor)
		{
			return setBackroundRecurse(control, bgColor, null);
		}


		[InnerClass(null, default(Modifiers))]
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/RunnableWithResult<Ljava/lang/Integer;>;")]
		[EnclosingMethod(null, "showMessageDialog", "(Lorg.eclipse.swt.widgets.Shell;Ljava.lang.String;Lorg.eclipse.swt.graphics.Image;Ljava.lang.String;I[Ljava.lang.String;[Ljava.lang.String;II)I")]
		internal class MessageDialogRunnable : java.lang.Object, com.daltedor.common.RunnableWithResult
		{
			/// <summary>
			/// The nine fields hold the arguments of a message-dialog request until run executes,
			/// typically on the UI thread.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private Shell shell;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private string title;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private Image image;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private string message;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private int kind;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private string[] buttonLabels;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private string[] secondaryLabels;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private int defaultIndex;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private int flags;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    159, 28, 162, 119, 135, 109, 115, 26, 167, 178,
	                    112, 104, 4, 227, 61
                    })]
			[Signature("()Ljava/lang/Integer;")]
			public virtual java.lang.Integer run()
			{
				// A null shell falls back to whichever shell is active when the runnable executes,
				// not when it was created.
				Shell shell = (this.shell != null) ? this.shell : JUIUtil.getActiveShell();
				// Focus is captured before the dialog opens so that it can be restored afterwards.
				Control currentFocus = JUIUtil.getCurrentFocus();
				java.lang.Integer result;
				try
				{
					// The dialog class is initialised before its constructor is called. The
					// seventh constructor argument is always null.
					ImprovedMessageDialog.ClassInit();
					ImprovedMessageDialog improvedMessageDialog = new ImprovedMessageDialog(shell, this.title, this.image, this.message, this.kind, this.buttonLabels, null, this.secondaryLabels, this.defaultIndex, this.flags);
					// The index returned by open is boxed as an Integer, which run returns.
					result = java.lang.Integer.valueOf(improvedMessageDialog.open());
				}
				finally
				{
					// Focus is restored only for embedded windows, and only if the remembered
					// control still exists. Because this is in finally, it also happens when
					// opening the dialog throws.
					if (JUIUtil.EMBEDDED_WINDOW && JUIUtil.notDisposed(currentFocus))
					{
						currentFocus.setFocus();
					}
				}
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    159, 142, 98, 255, 39, 161, 200
                    })]
			internal MessageDialogRunnable(Shell shell, string title, Image image, string message, int kind, string[] buttonLabels, string[] secondaryLabels, int defaultIndex, int flags)
			{
				this.shell = shell;
				this.title = title;
				this.image = image;
				this.message = message;
				this.kind = kind;
				this.buttonLabels = buttonLabels;
				this.secondaryLabels = secondaryLabels;
				this.defaultIndex = defaultIndex;
				this.flags = flags;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			object com.daltedor.common.RunnableWithResult.run()
			{
				return this.run();
			}
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "changeFont", "(Lorg.eclipse.swt.graphics.Font;ZZI)Lorg.eclipse.swt.graphics.Font;")]
		internal class FontChangeHandler : FontHandler
		{
			/// <summary>
			/// The change that changeFont applies to each FontData it is given.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private int heightDelta;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private bool bold;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private bool italic;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    159, 142, 97, 69, 246, 162, 113
                    })]
			internal FontChangeHandler(int heightDelta, bool bold, bool italic)
			{
				this.heightDelta = heightDelta;
				this.bold = bold;
				this.italic = italic;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    158, 241, 66, 105, 121, 105, 111, 105, 113
                    })]
			public override void changeFont(FontData fontData)
			{
				// A delta of 0 leaves the height as it is. Otherwise the float height is truncated
				// to an int before the delta is added, so 9.5 with +2 becomes 11.
				if (this.heightDelta != 0)
				{
					fontData.setHeight(ByteCodeHelper.f2i(fontData.height) + this.heightDelta);
				}
				if (this.bold)
				{
					// Bold and italic are ORed into the existing style. False values never remove
					// a style that is already set.
					fontData.setStyle(fontData.getStyle() | SWT.BOLD);
				}
				if (this.italic)
				{
					fontData.setStyle(fontData.getStyle() | SWT.ITALIC);
				}
			}
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "syncExec", "(Lcom.daltedor.common.RunnableWithResult;)Ljava.lang.Object;")]
		internal class SyncResultRunnable : java.lang.Object, java.lang.Runnable
		{
			/// <summary>
			/// This array is shared with the caller that created the runnable. It must have at
			/// least one slot, because the result of the wrapped runnable is written into slot 0
			/// for the caller to read after a synchronous run.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private object[] result;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private RunnableWithResult runnable;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    159, 142, 98, 239, 162, 176
                    })]
			internal SyncResultRunnable(object[] result, RunnableWithResult runnable)
			{
				this.result = result;
				this.runnable = runnable;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(690)]
			public virtual void run()
			{
				this.result[0] = this.runnable.run();
			}
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "runAsyncExecs", "()V")]
		internal class DoneFlagRunnable : java.lang.Object, java.lang.Runnable
		{
			/// <summary>
			/// Shared with the waiting caller. The array is both the flag holder and the monitor
			/// used for waiting.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private bool[] done;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] {159, 142, 98, 232, 162, 198})]
			internal DoneFlagRunnable(bool[] done)
			{
				this.done = done;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    158, 220, 98, 110, 106, 12, 214
                    })]
			public virtual void run()
			{
				// The flag is set and notify is called while holding the same array's lock, so a
				// waiter that waits on this array wakes up and sees done[0] true. notify wakes
				// only one waiting thread.
				lock (this.done)
				{
					this.done[0] = true;
					done.notify();
				}
			}
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "asyncExec", "(Ljava.util.logging.Logger;Ljava.lang.Runnable;)V")]
		internal class AsyncExecRunnable : com.daltedor.common.SRunnable
		{
			/// <summary>
			/// The logger goes to the SRunnable base class; this class runs only the wrapped
			/// runnable.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private java.lang.Runnable runnable;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    159, 142, 98, 232, 162, 242
                    })]
			internal AsyncExecRunnable(java.util.logging.Logger logger, java.lang.Runnable runnable) : base(logger)
			{
				this.runnable = runnable;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(756)]
			public override void unsafeRun()
			{
				this.runnable.run();
			}
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "asyncExec", "(JLjava.util.logging.Logger;Ljava.lang.Runnable;)V")]
		internal class DelayedAsyncExecJob : com.daltedor.common.SecondJob
		{
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private java.util.logging.Logger logger;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private java.lang.Runnable runnable;

			/// <summary>
			/// noThrow is passed to the SecondJob base class; logger and runnable are kept for run.
			/// </summary>
			internal DelayedAsyncExecJob(bool noThrow, java.util.logging.Logger logger, java.lang.Runnable runnable) : base(noThrow)
			{
				this.logger = logger;
				this.runnable = runnable;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(767)]
			protected internal override void run()
			{
				// When the job runs, it does not execute the runnable itself but posts it through
				// asyncExec. Any delay comes from when the job is scheduled.
				JUIUtil.asyncExec(this.logger, this.runnable);
			}
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "execChildJob", "(Lorg.eclipse.core.runtime.IProgressMonitor;Lcom.daltedor.common.SecondJob;)V")]
		internal class ChildJobThread : java.lang.Thread
		{
			/// <summary>
			/// The job runs on this separate thread with the monitor given at creation.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private com.daltedor.common.SecondJob job;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private IProgressMonitor monitor;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    159, 142, 98, 239, 163, 33
                    })]
			internal ChildJobThread(com.daltedor.common.SecondJob job, IProgressMonitor monitor)
			{
				this.job = job;
				this.monitor = monitor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(803)]
			public override void run()
			{
				// Runs the job on this thread, not on the thread that created it.
				this.job.run(this.monitor);
			}
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "execJobWithBusyIndicator", "(Lcom.daltedor.common.SecondJob;Lorg.eclipse.ui.IWorkbenchWindow;)V")]
		internal partial class BusyJobRunnable : com.daltedor.common.SRunnable
		{
			/// <summary>
			/// A null window, or an embedded window, makes unsafeRun use the busy indicator instead
			/// of the window.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private IWorkbenchWindow window;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
			private com.daltedor.common.SecondJob job;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
                    {
	                    159, 142, 98, 239, 163, 50
                    })]
			internal BusyJobRunnable(IWorkbenchWindow window, com.daltedor.common.SecondJob job)
			{
				this.window = window;
				this.job = job;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[]
                    {
	                    "java.lang.Throwable"
                    })]
			[LineNumberTable(new byte[]
                    {
	                    158, 193, 98, 142, 112, 113, 130, 148
                    })]
			public override void unsafeRun()
			{
				// The same progress wrapper is used on both paths.
				JUIUtil.BusyJobRunnable.JobWithProgress job = new JUIUtil.BusyJobRunnable.JobWithProgress(this, this.job);
				if (this.window != null && !JUIUtil.EMBEDDED_WINDOW)
				{
					// Runs the wrapper through the workbench window with fork and cancelable both
					// true, and returns right after.
					this.window.run(true, true, job);
					return;
				}
				// Runs the wrapper inside a busy cursor on the default display, wrapped once more
				// in a ModalRunnable.
				BusyIndicator.showWhile(Display.getDefault(), new JUIUtil.BusyJobRunnable.ModalRunnable(this, job));
			}

			[InnerClass(null, default(Modifiers))]
			[EnclosingMethod(null, "unsafeRun", "()V")]
			internal partial class JobWithProgress : java.lang.Object, org.eclipse.jface.operation.IRunnableWithProgress
			{
				/// <summary>
				/// Reference back to the enclosing BusyJobRunnable instance.
				/// </summary>
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal JUIUtil.BusyJobRunnable outer;

				/// <summary>
				/// The job that this wrapper runs when called with a progress monitor.
				/// </summary>
				[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
				private com.daltedor.common.SecondJob job;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[]
                        {
	                        159, 142, 98, 239, 163, 52
                        })]
				internal JobWithProgress(JUIUtil.BusyJobRunnable outer, com.daltedor.common.SecondJob job)
				{
					// Keeps the enclosing runnable and the job to run.
					this.outer = outer;
					this.job = job;
				}
			}
		}
	}
}
