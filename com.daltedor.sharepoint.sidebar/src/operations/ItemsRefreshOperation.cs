/*
 * Refreshes the sidebar's navigation content for a set of content nodes. Every constructor funnels
 * into the array constructor, which gives the base the RefreshingView message and 0 and stores the
 * nodes. run then chooses between a whole schema refresh and a refresh of just these nodes.
 */
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using IKVM.Attributes;
using java.lang;
using Object = System.Object;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class ItemsRefreshOperation : BaseNavigateOperation
	{
		internal ContentNode[] nodes;

		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			112
		})]
		public ItemsRefreshOperation(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem[] items)
			: this(sidebar, com.daltedor.sharepoint.view.ViewItem.toContentNodes(items))
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			116
		})]
		public ItemsRefreshOperation(SideBarViewPart sidebar, ContentNode item)
			: this(sidebar, new ContentNode[1] { item })
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			98,
			112,
			104
		})]
		public ItemsRefreshOperation(SideBarViewPart sidebar, ContentNode[] items)
			: base(SideBarMessages.RefreshingView, sidebar, 0)
		{
			nodes = items;
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			112
		})]
		public ItemsRefreshOperation(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem item)
			: this(sidebar, item.getContentNode())
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			103,
			107,
			121,
			162,
			109,
			126,
			130,
			122
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void run()
		{
			base.run();
			// With more than three nodes (for example four), one schema-level refresh of the whole
			// navigation content replaces the per-node refresh.
			if (nodes.Length > GLOBAL_REFRESH_THRESHOLD)
			{
				getNavigationContent().refresh(RefreshLevel.SchemaRefresh, getMonitor());
				return;
			}
			com.daltedor.sharepoint.view.ViewItem currentLocation = _sidebar.getCurrentLocation();
			// Nothing is refreshed when there is no current location, or when the location's node
			// is not a Folder and there is no current query.
			if ((Object)currentLocation == null || (!((Object)currentLocation.getContentNode() is Folder) && (Object)getNavigationContent().getCurrentQuery() == null))
			{
				return;
			}
			getNavigationContent().refresh(nodes, getMonitor());
		}

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		[HideFromJava]
		protected internal ContentNode[] _items
		{
			get
			{
				return nodes;
			}
			private set
			{
				nodes = value;
			}
		}

		/// <summary>
		/// Node count above which run switches to a schema-level refresh.
		/// </summary>
		private const int GLOBAL_REFRESH_THRESHOLD = 3;
	}
}
