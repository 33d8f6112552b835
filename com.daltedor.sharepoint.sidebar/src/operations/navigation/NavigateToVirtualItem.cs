/*
 * Navigation operation that moves the sidebar to a virtual location. The constructor names the
 * task from the virtual item and keeps the item. The run method runs the base operation, then
 * passes the item and monitor to gotoVirtualItem.
 */
namespace com.daltedor.sharepoint.sidebar.operations.navigation{
	using System.Runtime.CompilerServices;
	using com.daltedor.sharepoint.view;
	using IKVM.Attributes;
	
	
	public class NavigateToVirtualItem : BaseNavigateOperation
	{
		
		private com.daltedor.sharepoint.view.BaseViewItem.VirtualBaseViewItem _virtualLocation;
		
		/// <summary>
		/// virtualLocation is dereferenced for its task name before being stored, so a null
		/// argument throws here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 139, 66, 112, 104
        })]
		public NavigateToVirtualItem(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem.VirtualBaseViewItem virtualLocation) : 
				base(virtualLocation.getTaskName(), sidebar)
		{
			this._virtualLocation = virtualLocation;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 138, 130, 103, 122
        })]
		protected internal override void run()
		{
			base.run();
			// The monitor comes from the base class.
			this.getNavigationContent().gotoVirtualItem(this._virtualLocation, base.getMonitor());
		}
	}
}
