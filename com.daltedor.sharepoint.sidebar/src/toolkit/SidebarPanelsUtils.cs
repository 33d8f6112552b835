/*
 * Shows or hides a panel holder through JUIUtil.setVisibleAndExclude, then lays out its parent
 * again.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public class SidebarPanelsUtils : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static void hidePanel(org.eclipse.swt.widgets.Composite panelHolder)
		{
			// The parent is laid out again only when setVisibleAndExclude returns true.
			// layout(true, true) clears cached sizes and lays out every descendant of the parent.
			if (com.daltedor.common.JUIUtil.setVisibleAndExclude(panelHolder, false))
			{
				panelHolder.getParent().layout(true, true);
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void showPanel(org.eclipse.swt.widgets.Composite panelHolder)
		{
			if (com.daltedor.common.JUIUtil.setVisibleAndExclude(panelHolder, true))
			{
				panelHolder.getParent().layout(true, true);
			}

		}
	}
}
