/*
 * Answers keyboard-traversal questions for SWT controls on Win32: whether tabbing from a control
 * would leave its group of stops, and which widget a tab sequence starts at. getTabRoot and
 * computeTabGroup climb the parent chain to find the container whose stops are scanned and the
 * stop that holds the control. computeTabList flattens that container into a pre-order array of
 * stops, which canTakeFocus and isParent then filter. Native style bits read through the SWT OS
 * class decide tab-stop status and dialog membership, and no state is kept between calls, so every
 * query rebuilds the list.
 */
namespace com.daltedor.common
{
	public class TabOrder : global::java.lang.Object
	{
		/// <summary>
		/// A control counts as a stop when it has no parent or appears in its parent's explicit tab
		/// list; a parent whose tab list is null goes straight to the style check.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool isTabGroup(global::org.eclipse.swt.widgets.Control ctrl)
		{
			global::org.eclipse.swt.widgets.Composite composite = ctrl.getParent();
			if (null == composite)
			{
				return true;
			}
			global::org.eclipse.swt.widgets.Control[] tabList = composite.getTabList();
			if (tabList != null)
			{
				for (int index = 0; index < tabList.Length; ++index)
				{
					if (tabList[index] == ctrl)
					{
						return true;
					}
				}
			}
			// Otherwise it counts only if its native style word has the
			// WS_TABSTOP bit set.
			int style = global::org.eclipse.swt.@internal.win32.OS.GetWindowLong(ctrl.handle, global::org.eclipse.swt.@internal.win32.OS.GWL_STYLE);
			if ((style & global::org.eclipse.swt.@internal.win32.OS.WS_TABSTOP) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Climbs parents until it reaches a control with no parent, or one missing from its
		/// parent's explicit tab list that is still a stop by its style; a parent with no explicit
		/// list never stops the climb.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::org.eclipse.swt.widgets.Control getTabRoot(global::org.eclipse.swt.widgets.Control ctrl)
		{
			global::org.eclipse.swt.widgets.Composite composite = ctrl.getParent();
			if (null == composite)
			{
				return ctrl;
			}
			global::org.eclipse.swt.widgets.Control[] tabList = composite.getTabList();
			if (tabList != null)
			{
				int index = 0;
				for (; index < tabList.Length; ++index)
				{
					if (tabList[index] == ctrl)
					{
						break;
					}
				}
				// Index equal to the length means ctrl was not found, so isTabGroup can only pass
				// it through the WS_TABSTOP check.
				if (index == tabList.Length && isTabGroup(ctrl))
				{
					return ctrl;
				}
			}
			return getTabRoot(composite);
		}

		/// <summary>
		/// Returns the nearest stop among ctrl and its ancestors; the recursion ends at the
		/// parentless top at the latest, because isTabGroup accepts it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::org.eclipse.swt.widgets.Widget computeTabGroup(global::org.eclipse.swt.widgets.Control ctrl)
		{
			if (isTabGroup(ctrl))
			{
				return ctrl;
			}
			return computeTabGroup(ctrl.getParent());
		}

		/// <summary>
		/// Builds a pre-order list: ctrl itself when it is a stop and getVisible and getEnabled
		/// both hold, then each child's list in explicit tab-list order, or in child order when no
		/// tab list is set.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::org.eclipse.swt.widgets.Widget[] computeTabList(global::org.eclipse.swt.widgets.Control ctrl)
		{
			global::org.eclipse.swt.widgets.Widget[] tabList = null;
			if (isTabGroup(ctrl) && ctrl.getVisible() && ctrl.getEnabled())
			{
				tabList = new global::org.eclipse.swt.widgets.Widget[]
				{
					ctrl
				};
			}
			if (tabList == null)
			{
				tabList = new global::org.eclipse.swt.widgets.Widget[0];
			}
			if (ctrl is global::org.eclipse.swt.widgets.Composite)
			{
				// A composite that is not itself an included stop hides its whole subtree.
				// Example: an enabled, visible tab-stop composite A holding tab-stop button B and
				// non-stop composite C yields [A, B], with nothing from inside C.
				if (tabList.Length == 0)
				{
					return tabList;
				}
				global::org.eclipse.swt.widgets.Composite composite = (global::org.eclipse.swt.widgets.Composite) ctrl;
				global::org.eclipse.swt.widgets.Control[] controlArray = composite.getTabList();
				if (controlArray == null)
				{
					controlArray = composite.getChildren();
				}
				for (int i = 0; i < controlArray.Length; ++i)
				{
					global::org.eclipse.swt.widgets.Control child = controlArray[i];
					global::org.eclipse.swt.widgets.Widget[] childTabs = computeTabList(child);
					if (childTabs.Length != 0)
					{
						// A fresh array is built for each contributing child, keeping earlier
						// entries ahead of that child's entries.
						global::org.eclipse.swt.widgets.Widget[] merged = new global::org.eclipse.swt.widgets.Widget[tabList.Length + childTabs.Length];
						global::System.Array.Copy(tabList, 0, merged, 0, tabList.Length);
						global::System.Array.Copy(childTabs, 0, merged, tabList.Length, childTabs.Length);
						tabList = merged;
					}
				}
			}
			return tabList;
		}

		/// <summary>
		/// Disposed widgets never qualify; a composite qualifies only through some descendant, so
		/// one with no children gives false; any other control must be showing and enabled.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool canTakeFocus(global::org.eclipse.swt.widgets.Widget w)
		{
			if (w.isDisposed())
			{
				return false;
			}
			if (w is global::org.eclipse.swt.widgets.Composite)
			{
				global::org.eclipse.swt.widgets.Control[] controlArray = ((global::org.eclipse.swt.widgets.Composite) w).getChildren();
				if (controlArray != null)
				{
					for (int index = 0; index < controlArray.Length; ++index)
					{
						if (canTakeFocus(controlArray[index]))
						{
							return true;
						}
					}
				}
				return false;
			}
			if (w is global::org.eclipse.swt.widgets.Control && (!isShowing((global::org.eclipse.swt.widgets.Control) w) || !((global::org.eclipse.swt.widgets.Control) w).isEnabled()))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Needs isVisible plus a nonzero width and height on the control and on every ancestor; a
		/// 200x0 parent anywhere up the chain gives false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool isShowing(global::org.eclipse.swt.widgets.Control ctrl)
		{
			if (!ctrl.isVisible())
			{
				return false;
			}
			for (global::org.eclipse.swt.widgets.Control control = ctrl; null != control; control = control.getParent())
			{
				global::org.eclipse.swt.graphics.Point point = control.getSize();
				if (point.x == 0 || point.y == 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Maps a native handle to the nearest SWT control by walking native parents; a zero handle
		/// yields null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.eclipse.swt.widgets.Control controlFromHandle(long handle)
		{
			if (handle == 0L)
			{
				return null;
			}
			long owner = 0L;
			do
			{
				// The lookup goes through Display.getCurrent, so callers are expected to be on a
				// thread with a current display.
				global::org.eclipse.swt.widgets.Control control = (global::org.eclipse.swt.widgets.Control) global::org.eclipse.swt.widgets.Display.getCurrent().findWidget(handle);
				if (control != null)
				{
					return control;
				}
				// The GetWindow result is read before moving up, and the walk stops once the next
				// parent is zero or equals that value.
				owner = global::org.eclipse.swt.@internal.win32.OS.GetWindow(handle, 4);
				handle = global::org.eclipse.swt.@internal.win32.OS.GetParent(handle);
			}
			while (handle != 0L && handle != owner);
			return null;
		}

		/// <summary>
		/// Starting at ctrl's native parent, returns true at the first ancestor window that lacks
		/// WS_CHILD and resolves to an SWT control, and false once the parents run out. The
		/// parameter is reused as scratch; its value on entry only supplies the starting handle.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isCtrlInDialog(global::org.eclipse.swt.widgets.Control ctrl)
		{
			long hwnd = global::org.eclipse.swt.@internal.win32.OS.GetParent(ctrl.handle);
			do
			{
				int style = global::org.eclipse.swt.@internal.win32.OS.GetWindowLong(hwnd, global::org.eclipse.swt.@internal.win32.OS.GWL_STYLE);
				bool isChild = (style & global::org.eclipse.swt.@internal.win32.OS.WS_CHILD) != 0;
				ctrl = controlFromHandle(hwnd);
				if (ctrl != null && !isChild)
				{
					return true;
				}
				hwnd = global::org.eclipse.swt.@internal.win32.OS.GetParent(hwnd);
			}
			while (hwnd != 0L);
			return false;
		}

		/// <summary>
		/// True only for a strict ancestor: the first step already moves to child's parent, so a
		/// widget is never its own parent, and null on either side gives false.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool isParent(global::org.eclipse.swt.widgets.Widget parent, global::org.eclipse.swt.widgets.Control child)
		{
			if (parent == null || child == null)
			{
				return false;
			}
			do
			{
				child = child.getParent();
				if (child == parent)
				{
					return true;
				}
			}
			while (child != null);
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TabOrder()
		{
		}

		/// <summary>
		/// Reports whether moving from ctrl in the given direction finds no further focusable stop
		/// within its tab root.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isLastTab(global::org.eclipse.swt.widgets.Control ctrl, bool fwd)
		{
			// A control inside such a window is never reported as the last tab.
			if (isCtrlInDialog(ctrl))
			{
				return false;
			}
			global::org.eclipse.swt.widgets.Control tabRoot = getTabRoot(ctrl);
			global::org.eclipse.swt.widgets.Widget tabGroup = computeTabGroup(ctrl);
			global::org.eclipse.swt.widgets.Widget[] widgetArray = computeTabList(tabRoot);
			int length = widgetArray.Length;
			int index;
			for (index = 0; index < length && widgetArray[index] != tabGroup; ++index)
			{
			}
			// When ctrl's group is absent from the list, for example because it is hidden or
			// disabled, ctrl is treated as the last tab.
			if (index == length)
			{
				return true;
			}
			// Forward scans index+1 up to length-1, backward scans index-1 down to 0. Example: for
			// [R, G, X] with ctrl inside G, index is 1; forward checks X, backward checks R, which
			// is skipped when it is an ancestor of ctrl.
			int end = fwd ? length : -1;
			int step = fwd ? 1 : -1;
			while ((index = index + step) != end)
			{
				global::org.eclipse.swt.widgets.Widget w = widgetArray[index];
				if (!isParent(w, ctrl) && canTakeFocus(w))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Scans the flattened list from the end. Backward it returns the last focusable entry;
		/// forward it keeps overwriting its choice and ends on the earliest one, skipping any entry
		/// that is an ancestor of the current choice, so for [A, B] with A holding B and both
		/// focusable it returns B. Null means nothing can take focus.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.eclipse.swt.widgets.Widget getFirstTab(global::org.eclipse.swt.widgets.Control ctrl, bool fwd)
		{
			global::org.eclipse.swt.widgets.Widget[] widgetArray = computeTabList(getTabRoot(ctrl));
			int i = widgetArray.Length - 1;
			global::org.eclipse.swt.widgets.Widget widget = null;
			while (i >= 0)
			{
				global::org.eclipse.swt.widgets.Widget w = widgetArray[i];
				// On the first candidate widget is still null, so isParent gives false and only
				// canTakeFocus decides.
				if (!isParent(w, (global::org.eclipse.swt.widgets.Control) widget) && canTakeFocus(w))
				{
					widget = w;
					if (!fwd)
					{
						break;
					}
				}
				i += -1;
			}
			return widget;
		}
	}
}
