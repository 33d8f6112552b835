/*
 * Navigates the sidebar to the parent of a view item by passing item.getParentItem() to the base
 * navigate operation.
 */
using ikvm.@internal;
using java.lang;

using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.view;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	public class NavigateToParent : NavigateOperation
	{
		public NavigateToParent(SideBarViewPart sidebar, ViewItem item)
			: base(sidebar, item.getParentItem())
		{
		}
	}
}
