/*
 * Static helpers for an SWT/JFace Windows UI. They cover running work on the display thread,
 * picking colors from system ids or a CSS color manager with fallbacks, a DPI factor computed
 * once, recursive walks over control trees, message dialogs and a single tracked balloon tip. The
 * dialog helpers form chains: openQuestionMessageBox goes through showMessageDialog, which builds
 * the dialog inside the result-returning syncExec, and the getMsgDialog overloads fill in defaults
 * before the last one builds the dialog. State shared across calls lives in static fields: the
 * cached scale factor and its lock, the modal counter, the default CSS color, and the last balloon
 * with its time.
 */
#pragma warning disable 1591

namespace com.daltedor.common
{
	public partial class JUIUtil : global::java.lang.Object
	{
		public static void setRTLDialogsSupported(bool value)
		{
			// Read only by areDialogsRightToLeft, which also requires Utils.IsRightToLeft to be
			// true.
			RTLDialogsSupported = value;
		}

		/// <summary>
		/// A null d is ignored. A d that is also a Disposable goes to the Disposable overload.
		/// Otherwise, if isDisposedOrNull reports the widget, d is disposed at once; if not, a
		/// ServiceDisposer holding d is added as the widget's dispose listener.
		/// </summary>
		public static void ensureDisposed(global::org.eclipse.swt.widgets.Widget c, global::org.eclipse.ui.services.IDisposable d)
		{
			if (d != null)
			{
				if (d is Disposable)
				{
					ensureDisposed(c, (Disposable)d);
				}
				else
				{
					if (isDisposedOrNull(c))
					{
						d.dispose();
					}
					else
					{
						c.addDisposeListener(new JUIUtil.ServiceDisposer(d));
					}
				}
			}
		}

		/// <summary>
		/// On a thread that has a current Display, the task runs inline at once. Elsewhere it is
		/// handed to the default display's syncExec, which blocks the caller. If the default
		/// display is null or disposed, the task is not run at all.
		/// </summary>
		public static void syncExec(global::java.lang.Runnable task)
		{
			if (global::org.eclipse.swt.widgets.Display.getCurrent() == null)
			{
				if (global::org.eclipse.swt.widgets.Display.getDefault() != null && !global::org.eclipse.swt.widgets.Display.getDefault().isDisposed())
				{
					global::org.eclipse.swt.widgets.Display.getDefault().syncExec(task);
				}
			}
			else
			{
				task.run();
			}
		}

		public static global::org.eclipse.e4.ui.css.swt.theme.IThemeEngine getThemeEngine()
		{
			return themeEngine;
		}

		public static void setCssClassName(global::org.eclipse.swt.widgets.Widget w, string cssClass)
		{
			setCssClassName(w, cssClass, false);
		}

		public static global::org.eclipse.swt.graphics.Color getSystemColor(int swtid)
		{
			return global::org.eclipse.swt.widgets.Display.getDefault().getSystemColor(swtid);
		}

		public static void safeDispose(Disposable d)
		{
			if (notDisposed(d))
			{
				d.dispose();
			}
		}

		/// <summary>
		/// Uses the class logger; the two-argument overload it calls does the scheduling.
		/// </summary>
		public static void asyncExec(global::java.lang.Runnable task)
		{
			asyncExec(Log, task);
		}

		/// <summary>
		/// When no CSS color manager is set, def is returned unchanged; otherwise the manager is
		/// asked for name with def supplied.
		/// </summary>
		public static global::org.eclipse.swt.graphics.Color getCSSColor(string name, global::org.eclipse.swt.graphics.Color def)
		{
			global::org.eclipse.swt.graphics.Color color;
			if (cssGlobalColors == null)
			{
				color = def;
			}
			else
			{
				color = cssGlobalColors.getColor(name, def);
			}
			return color;
		}

		/// <summary>
		/// The one-slot array is handed to SyncResultRunnable and its slot is read after syncExec
		/// returns. If the task never runs (no usable display), the slot is still null and null is
		/// returned.
		/// </summary>
		public static object syncExec(global::com.daltedor.common.RunnableWithResult task)
		{
			object[] result = new object[1];

			syncExec(new JUIUtil.SyncResultRunnable(result, task));

			return result[0];
		}

		public static global::org.eclipse.swt.graphics.Color getHighlightColor()
		{
			// Chooses one of two system color ids depending on high-contrast mode. A CSS
			// "highlight-color" from the manager, when one is set, overrides it.
			int swtid = isHighContrast() ? 26 : 7;
			return getCSSColor("highlight-color", getSystemColor(swtid));
		}

		public static int scale(int sz)
		{
			// The product is truncated toward zero. Example: at factor 1.5, scale(16) is 24 and
			// scale(15) is 22 (22.5 truncated).
			return (int)(sz * getDPIScaleFactor());
		}

		/// <summary>
		/// A value of 0 or below in _scaleFactor means "not computed yet", so the check is repeated
		/// inside the lock and only one thread computes it. The configured value wins when it
		/// parses to a positive number. Otherwise the raw system factor is used, but anything at or
		/// below 1.25 is clamped to 1.0: raw 1.25 gives 1.0, raw 1.5 stays 1.5. Once set, the
		/// cached value is returned on every later call.
		/// </summary>
		public static double getDPIScaleFactor()
		{
			if (_scaleFactor <= 0.0)
			{
				object thisLockObj = _scaleFactorLock;
				lock (thisLockObj)
				{
					if (_scaleFactor <= 0.0)
					{
						try
						{
							_scaleFactor = global::java.lang.Float.parseFloat(global::com.daltedor.configurations.DPIConfiguration.DPIScalingFactorJava.getValue());
						}
						catch (global::System.Exception)
						{
							// A missing or malformed configured factor falls back to the system value.
						}
						if (_scaleFactor <= 0.0)
						{
							_scaleFactor = getDPIScaleFactorRaw();
							_scaleFactor = ((_scaleFactor > 1.25) ? _scaleFactor : 1.0);
						}
					}
				}
			}
			return _scaleFactor;
		}

		public static bool isHighContrast()
		{
			return global::org.eclipse.swt.widgets.Display.getDefault().getHighContrast();
		}

		public static bool IsDarkMode()
		{
			// High contrast short-circuits to false. Dark mode also needs the UseThemeColor
			// setting and ThemeUtils to agree.
			return !isHighContrast() && global::com.daltedor.configurations.SidebarConfiguration.UseThemeColor.isTrue() && global::com.daltedor.utils.ui.ThemeUtils.IsDarkMode();
		}

		/// <summary>
		/// A null image gives null. A different size goes to the ImageData overload. A matching
		/// size still yields a new Image copied on the current display, so the result is never the
		/// argument itself.
		/// </summary>
		public static global::org.eclipse.swt.graphics.Image createScaledImage(global::org.eclipse.swt.graphics.Image image, int width, int height)
		{
			global::org.eclipse.swt.graphics.Image result;
			if (image == null)
			{
				result = null;
			}
			else
			{
				if (image.getBounds().width != width || image.getBounds().height != height)
				{
					result = createScaledImage(image.getImageData(), width, height);
				}
				else
				{
					result = new global::org.eclipse.swt.graphics.Image(global::org.eclipse.swt.widgets.Display.getCurrent(), image.getImageData());
				}
			}
			return result;
		}

		/// <summary>
		/// The dialog is created first when it has no shell yet, so the shell-level helper gets a
		/// real native handle. Nothing here opens the dialog.
		/// </summary>
		public static void openHelper(global::org.eclipse.jface.dialogs.Dialog dialog)
		{
			if (dialog.getShell() == null)
			{
				dialog.create();
			}
			openHelper(dialog.getShell());
		}

		public static void asyncExec(long delay, global::java.lang.Runnable task)
		{
			asyncExec(delay, Log, task);
		}

		public static global::org.eclipse.swt.graphics.Image loadImage(global::java.lang.Class clazz, string resourceName)
		{
			return loadImage(clazz, resourceName, false);
		}

		/// <summary>
		/// Fallback chain: the current display's active shell, then the active workbench window's
		/// shell, then the first shell of the current display. Off the UI thread the current
		/// display is null, so only the workbench step can succeed. If all three fail, null is
		/// returned after a FINE log entry.
		/// </summary>
		public static global::org.eclipse.swt.widgets.Shell getActiveShell()
		{
			global::org.eclipse.swt.widgets.Display display = global::org.eclipse.swt.widgets.Display.getCurrent();
			global::org.eclipse.swt.widgets.Shell dialogsShell = (display == null) ? null : display.getActiveShell();
			if (dialogsShell == null && global::org.eclipse.ui.PlatformUI.isWorkbenchRunning())
			{
				global::org.eclipse.ui.IWorkbenchWindow activeWindow = global::org.eclipse.ui.PlatformUI.getWorkbench().getActiveWorkbenchWindow();
				dialogsShell = ((activeWindow == null) ? null : activeWindow.getShell());
			}
			if (dialogsShell == null && display != null)
			{
				global::org.eclipse.swt.widgets.Shell[] shells = display.getShells();
				if (shells.Length > 0)
				{
					dialogsShell = shells[0];
				}
			}
			if (dialogsShell == null)
			{
				Log.log(global::java.util.logging.Level.FINE, "Failed to aquire a non-null Shell ");
			}
			return dialogsShell;
		}

		public static global::org.eclipse.swt.widgets.Control getCurrentFocus()
		{
			// Must run on a UI thread, where Display.getCurrent returns a display.
			return global::org.eclipse.swt.widgets.Display.getCurrent().getFocusControl();
		}

		public static bool notDisposed(global::org.eclipse.swt.widgets.Widget w)
		{
			return w != null && !w.isDisposed();
		}

		public static global::org.eclipse.swt.graphics.Color getOSColor(int colorId)
		{
			// Builds the color through the internal win32 API from the OS system color for
			// colorId, on the default display.
			return global::org.eclipse.swt.graphics.Color.win32_new(global::org.eclipse.swt.widgets.Display.getDefault(), global::org.eclipse.swt.@internal.win32.OS.GetSysColor(colorId));
		}

		public static global::org.eclipse.swt.graphics.Color getCSSColor(string name)
		{
			// The fallback is created once, as RGB 255,0,0 on the current display, and reused for
			// every later lookup of an unknown name.
			if (_defaultCSSColor == null)
			{
				_defaultCSSColor = new global::org.eclipse.swt.graphics.Color(global::org.eclipse.swt.widgets.Display.getCurrent(), 255, 0, 0);
			}
			return getCSSColor(name, _defaultCSSColor);
		}

		/// <summary>
		/// If the root itself is refused (null, no background color, or tagged with
		/// NO_INHERIT_BACKGROUND), false is returned and its children are left untouched. Otherwise
		/// child composites recurse, so a tagged child composite stops its whole subtree, while a
		/// tagged leaf is just skipped. Child results are ignored.
		/// </summary>
		public static bool setBackroundRecurse(global::org.eclipse.swt.widgets.Composite control, global::org.eclipse.swt.graphics.Color bgColor, global::org.eclipse.swt.graphics.Color fgColor)
		{
			bool result;
			if (!setParentBackground(control, bgColor, fgColor))
			{
				result = false;
			}
			else
			{
				global::org.eclipse.swt.widgets.Control[] children = control.getChildren();
				int count = children.Length;
				for (int i = 0; i < count; i++)
				{
					global::org.eclipse.swt.widgets.Control child = children[i];
					if (child is global::org.eclipse.swt.widgets.Composite)
					{
						setBackroundRecurse((global::org.eclipse.swt.widgets.Composite)child, bgColor, fgColor);
					}
					else
					{
						setParentBackground(child, bgColor, fgColor);
					}
				}
				result = true;
			}
			return result;
		}

		private static bool setParentBackground(global::org.eclipse.swt.widgets.Control c, global::org.eclipse.swt.graphics.Color bgColor, global::org.eclipse.swt.graphics.Color fgColor)
		{
			bool result;
			// A control tagged with NO_INHERIT_BACKGROUND keeps its own colors. The foreground is
			// optional and only set when fgColor is non-null.
			if (c == null || bgColor == null || c.getData(NO_INHERIT_BACKGROUND) != null)
			{
				result = false;
			}
			else
			{
				c.setBackground(bgColor);
				if (fgColor != null)
				{
					c.setForeground(fgColor);
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// The same listener instance is added depth-first to the control and every descendant that
		/// exists at call time.
		/// </summary>
		public static void addFocusRecursive(global::org.eclipse.swt.widgets.Control control, global::org.eclipse.swt.events.FocusListener focusListener)
		{
			control.addFocusListener(focusListener);
			if (control is global::org.eclipse.swt.widgets.Composite)
			{
				global::org.eclipse.swt.widgets.Control[] children = ((global::org.eclipse.swt.widgets.Composite)control).getChildren();
				int count = children.Length;
				for (int i = 0; i < count; i++)
				{
					global::org.eclipse.swt.widgets.Control child = children[i];
					addFocusRecursive(child, focusListener);
				}
			}
		}

		public static void setEnabledRecurse(global::org.eclipse.swt.widgets.Control control, bool enabled)
		{
			// The control's own state changes only when JTextUtil.isFalse accepts the string
			// stored under StickyEnabledKey. Recursion into children happens whether or not the
			// parent changed.
			if (JTextUtil.isFalse((string)control.getData(StickyEnabledKey)))
			{
				control.setEnabled(enabled);
			}
			if (control is global::org.eclipse.swt.widgets.Composite)
			{
				global::org.eclipse.swt.widgets.Control[] children = ((global::org.eclipse.swt.widgets.Composite)control).getChildren();
				int count = children.Length;
				for (int i = 0; i < count; i++)
				{
					global::org.eclipse.swt.widgets.Control child = children[i];
					setEnabledRecurse(child, enabled);
				}
			}
		}

		public static ImprovedMessageDialog getMsgDialog(string title, string text, string[] buttons, int defaultButton, global::org.eclipse.swt.widgets.Shell sh)
		{
			// These overloads use the question icon and no hyperlinks; when no close choice is given,
			// closing counts as the default button.
			return getMsgDialog(title, text, org.eclipse.jface.dialogs.MessageDialog.QUESTION, buttons, null, defaultButton, sh, defaultButton);
		}

		public static ImprovedMessageDialog getMsgDialog(string title, string text, string[] buttons, int defaultButton, global::org.eclipse.swt.widgets.Shell sh, int closeChoice)
		{
			return getMsgDialog(title, text, org.eclipse.jface.dialogs.MessageDialog.QUESTION, buttons, null, defaultButton, sh, closeChoice);
		}

		public static ImprovedMessageDialog getMsgDialog(string title, string text, int image, string[] buttons, int defaultButton, global::org.eclipse.swt.widgets.Shell sh)
		{
			return getMsgDialog(title, text, image, buttons, null, defaultButton, sh, defaultButton);
		}

		/// <summary>
		/// A null shell is replaced by getActiveShell. The title image and the argument after
		/// buttons are passed as null.
		/// </summary>
		public static ImprovedMessageDialog getMsgDialog(string title, string text, int icon, string[] buttons, string[] hyperlinks, int defaultButton, global::org.eclipse.swt.widgets.Shell sh, int closeChoice)
		{
			if (sh == null)
			{
				sh = getActiveShell();
			}
			return new ImprovedMessageDialog(sh, title, null, text, icon, buttons, null, hyperlinks, defaultButton, closeChoice);
		}

		/// <summary>
		/// Stamps the shell handle with the OutlookModalAtom property set to the current counter,
		/// then increments it, so successive calls get 0, 1, 2, and so on. It then applies the
		/// composited extended style.
		/// </summary>
		public static void openHelper(global::org.eclipse.swt.widgets.Shell dialog)
		{
			global::org.eclipse.swt.@internal.win32.OS.SetProp(dialog.handle, OutlookModalAtom, _globalModalCount);
			_globalModalCount++;
			setCompositedExStyle(dialog);
		}

		public static void setCompositedExStyle(global::org.eclipse.swt.widgets.Control ctl)
		{
			// The style is applied unless the UseCompositedExStyle setting is explicitly false.
			if (!global::com.daltedor.configurations.SidebarConfiguration.UseCompositedExStyle.isFalse())
			{
				// Reads the extended window style, ORs in bit 33554432 and writes it
				// back, leaving every other style bit as it was.
				int windowLong = global::org.eclipse.swt.@internal.win32.OS.GetWindowLong(ctl.handle, global::org.eclipse.swt.@internal.win32.OS.GWL_EXSTYLE);
				windowLong |= 33554432;
				global::org.eclipse.swt.@internal.win32.OS.SetWindowLong(ctl.handle, global::org.eclipse.swt.@internal.win32.OS.GWL_EXSTYLE, windowLong);
			}
		}

		public static int openQuestionMessageBox(string title, string message, global::org.eclipse.swt.widgets.Shell parent, bool showWarning)
		{
			return openQuestionMessageBox(title, message, parent, showWarning, false);
		}

		public static int openQuestionMessageBox(string title, string message, global::org.eclipse.swt.widgets.Shell parent, bool showWarning, bool showCancel)
		{
			return openQuestionMessageBox(title, message, parent, showWarning, showCancel, 0);
		}

		public static int openQuestionMessageBox(string title, string message, global::org.eclipse.swt.widgets.Shell parent, bool showWarning, bool showCancel, int defaultButton)
		{
			// The label set is chosen by showCancel. The close choice passed on is 2 with cancel
			// and 1 without.
			string[] labels = showCancel ? _yesNoCancelLabels : _yesNoLabels;
			int button = showMessageDialog(parent, title, null, message, showWarning ? 4 : 3, labels, null, defaultButton, showCancel ? 2 : 1);
			// The returned index is mapped as follows: 0 gives 64, 1 gives 128, and any other
			// index (for example 2) gives 256.
			return (button != 0) ? ((button != 1) ? 256 : 128) : 64;
		}

		public static int showMessageDialog(global::org.eclipse.swt.widgets.Shell sh, string dialogTitle, global::org.eclipse.swt.graphics.Image dialogTitleImage, string dialogMessage, int dialogImageType, string[] dialogButtonLabels, string[] hyperlinks, int defaultIndex, int closeChoice)
		{
			// The dialog is built and run through the result-returning syncExec, and the boxed
			// Integer result is unboxed to an int.
			return ((global::java.lang.Integer)syncExec(new JUIUtil.MessageDialogRunnable(sh, dialogTitle, dialogTitleImage, dialogMessage, dialogImageType, dialogButtonLabels, hyperlinks, defaultIndex, closeChoice))).intValue();
		}

		public static global::org.eclipse.swt.graphics.Image loadImage(global::java.lang.Class clazz, string resourceName, bool isHighRes)
		{
			// Lookup goes through the ImgCache singleton. The two-argument overload asks for the
			// non-high-res variant.
			return ImgCache.getInstance().getImage(clazz, resourceName, isHighRes);
		}

		public static void showBalloonTip(global::org.eclipse.swt.widgets.Shell shell, global::org.eclipse.swt.graphics.Point location, string caption, string msg, int swtIcon, int delayTimeout)
		{
			// Any previous balloon is disposed first, so at most one balloon is tracked.
			safeDispose(_lastBalloon);
			// A timeout of 0 makes the tip auto-hide. A negative timeout gives neither auto-hide
			// nor a scheduled hide, so the tip stays until the next call disposes it.
			_lastBalloon = createBalloonTip(shell, location, caption, msg, swtIcon, delayTimeout == 0);
			// Records the creation time in milliseconds.
			_lastBalloonTime = global::java.lang.System.currentTimeMillis();
			if (delayTimeout > 0)
			{
				hideBalloonTip(delayTimeout);
			}
		}

		public static void safeDispose(global::org.eclipse.swt.widgets.Widget w)
		{
			if (notDisposed(w))
			{
				w.dispose();
			}
		}

		public static global::org.eclipse.swt.widgets.ToolTip createBalloonTip(global::org.eclipse.swt.widgets.Shell shell, global::org.eclipse.swt.graphics.Point location, string caption, string msg, int swtIcon, bool autoHide)
		{
			// The style combines a fixed flag, the caller's icon bits and getSWTOrientation(). The
			// message is escaped through JTextUtil.escapeUI but the caption is not, and the tip is
			// shown immediately.
			global::org.eclipse.swt.widgets.ToolTip toolTip = new global::org.eclipse.swt.widgets.ToolTip(shell, 4096 | swtIcon | getSWTOrientation());
			toolTip.setMessage(JTextUtil.escapeUI(msg));
			toolTip.setAutoHide(autoHide);
			toolTip.setText(caption);
			toolTip.setLocation(location);
			toolTip.setVisible(true);
			return toolTip;
		}

		public static void hideBalloonTip(int delayInMilliseconds)
		{
			if (_lastBalloon != null && !_lastBalloon.isDisposed())
			{
				// Capturing the balloon in a local means that a later showBalloonTip, which
				// replaces _lastBalloon, does not change which tip the delayed runnable receives.
				global::org.eclipse.swt.widgets.ToolTip lastBallon = _lastBalloon;
				asyncExec((long)delayInMilliseconds, new JUIUtil.WidgetDisposeRunnable(lastBallon));
			}
		}

		public static bool areDialogsRightToLeft()
		{
			return RTLDialogsSupported && global::com.daltedor.utils.Utils.IsRightToLeft();
		}

		public const string ALTERNATE_OUTLOOK_VERSION = "16.0";

		public const int SWT_OK_TO_ALL = 16384;

		public const int SWT_YES_TO_ALL = 32768;

		/// <summary>
		/// Control data key; any non-null value stops background inheritance in
		/// setParentBackground.
		/// </summary>
		public const string NO_INHERIT_BACKGROUND = "NO_INHERIT_BACKGROUND";

		public const int TVM_GETINDENT = 4358;

		public const int TVM_SETINDENT = 4359;

		public const int TVM_INDENTLEVEL = 5;

		public const int TOOLTIP_DEFAULT_DELAY_TIMEOUT = 5000;

		public static bool STANDALONE_WINDOW;

		public static bool EMBEDDED_WINDOW;

		public static bool ENTERPRISE;

		public static bool OUTLOOK_2007;

		public static bool IKVM;

		internal static bool _internalFlag;

		public static Theme EMBEDDED_WINDOW_THEME;

		public static string OUTLOOK_VERSION;

		public static int LCID;

		private static bool RTLDialogsSupported;

		/// <summary>
		/// Control data key read by setEnabledRecurse.
		/// </summary>
		private const string StickyEnabledKey = "--sticky-enabled--";

		public const string SHELL_TITLE6 = "MailIntegrationListener6";

		public const string SHELL_TITLE8 = "MailIntegrationListener8";

		public const string SHELL_TITLE_EMBEDDED = "MailIntegrationListenerEmbedded";

		public const int SYS_GRAYTEXT = 17;

		public const int SYS_COLOR_HIGHLIGHT = 13;

		public const int SYS_COLOR_HIGHLIGHTTEXT = 14;

		public const int YesToAll = 0;

		public const int Yes = 1;

		public const int No = 2;

		public const int Cancel = 3;

		private static global::java.util.logging.Logger Log;

		internal static string[] _yesNoLabels;

		internal static string[] _buttonLabels2;

		internal static string[] _buttonLabels3;

		internal static string[] _yesNoCancelLabels;

		internal static string[] _buttonLabels5;

		internal static string[] _buttonLabels6;

		internal static string[] _buttonLabels7;

		internal static string[] _buttonLabels8;

		internal static string[] _buttonLabels9;

		internal static string[] _buttonLabels10;

		internal static string[] _continueBackCancelLabels;

		internal static string[] _skipAllSkipCancelLabels;

		internal static string[] _continueCancelLabels;

		internal static string[] _sendCancelLabels;

		private static int SPIN_EMBEDDED_PROPERTY;

		private static int OutlookModalAtom;

		/// <summary>
		/// Incremented by each openHelper(Shell) call; its value before the increment is the one
		/// stored on that shell.
		/// </summary>
		private static int _globalModalCount;

		private static global::org.eclipse.swt.graphics.Color _grayTextColor;

		private static global::java.util.HashMap _activeContexts;

		private static global::java.util.Map _fontCache;

		private static global::org.eclipse.jface.resource.LocalResourceManager _resourceManager;

		/// <summary>
		/// 0 or below means not computed yet; written once under _scaleFactorLock.
		/// </summary>
		private static double _scaleFactor;

		private static object _scaleFactorLock;

		private static global::org.eclipse.e4.ui.css.swt.theme.IThemeEngine themeEngine;

		private static CSSColorManager cssGlobalColors;

		private static global::org.eclipse.swt.graphics.Color _defaultCSSColor;

		/// <summary>
		/// Most recent balloon from showBalloonTip, disposed when the next one is shown.
		/// </summary>
		private static global::org.eclipse.swt.widgets.ToolTip _lastBalloon;
		private static long _lastBalloonTime;
		private static global::org.eclipse.swt.graphics.Color _linkColor;
	}
}
