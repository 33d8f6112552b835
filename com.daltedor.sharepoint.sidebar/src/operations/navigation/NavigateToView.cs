/*
 * Navigation operation that opens a library view from the sidebar. The constructors record a
 * target view, an optional view item and a default-view flag. Its run method runs the base
 * operation, then has the navigation content open either the library's default view or the stored
 * view, passing the item and the base monitor.
 */
namespace com.daltedor.sharepoint.sidebar.operations.navigation{
	using System.Runtime.CompilerServices;
	using com.daltedor.contentlibrary;
	using com.daltedor.sharepoint.view;
	using IKVM.Attributes;
	
	
	public class NavigateToView : BaseNavigateOperation
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		internal static void ClassInit()
		{
		}

		
		private com.daltedor.contentlibrary.LibraryView _view;
		
		private com.daltedor.sharepoint.view.ViewItem _item;
		
		private bool _useDefault;
		
		/// <summary>
		/// Two-argument form: chains to the three-argument constructor with a null item, so only
		/// the view reaches gotoView.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 138, 66, 108
        })]
		public NavigateToView(SideBarViewPart sidebar, com.daltedor.contentlibrary.LibraryView view) : 
				this(sidebar, view, null)
		{
		}
		
		/// <summary>
		/// The base receives the sidebar's current site configuration and the sidebar itself. The
		/// flag is cleared, so run always uses gotoView for instances built here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 137, 98, 112, 104, 104, 104
        })]
		public NavigateToView(SideBarViewPart sidebar, com.daltedor.contentlibrary.LibraryView view, com.daltedor.sharepoint.view.ViewItem item) : 
				base(sidebar.getCurrentSiteConfiguration(), sidebar)
		{
			this._view = view;
			this._item = item;
			this._useDefault = false;
		}

		/// <summary>
		/// With useDefault the library's default view is opened instead of a given one.
		/// </summary>
		public NavigateToView(SideBarViewPart sidebar, bool useDefault) : this(sidebar, null, null)
		{
			// Chained with a null view and item, so when useDefault is true gotoDefaultView gets a
			// null item, and when false gotoView gets both nulls.
			this._useDefault = useDefault;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 132, 130, 103, 105, 154, 127, 1
        })]
		protected internal override void run()
		{
			base.run();
			// The flag can only be set through the bool constructor.
			if (this._useDefault)
			{
				this.getNavigationContent().gotoDefaultView(this._item, base.getMonitor());
			}
			else
			{
				this.getNavigationContent().gotoView(this._item, this._view, base.getMonitor());
			}
		}
	}
}
