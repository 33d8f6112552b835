/*
 * Holds the one shared node for all SharePoint sites, with the id "sharepoint", path key
 * "/sharepoint" and refresh turned on. The static constructor makes the only instance, and the
 * private constructor stops others. The hash comes from the SharePointSites type alone. The
 * instance and INSTANCE properties both return that object, and full URL, access URL and task name
 * are all empty strings.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using IKVM.Attributes;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	public class AllSharePointSitesViewItem : BaseViewItem.VirtualBaseViewItem
	{
		private AllSharePointSitesViewItem()
		{
		}

		public override ViewItemType getType()
		{
			return ViewItemType.SharePointSites;
		}

		static AllSharePointSitesViewItem()
		{
			theInstance = new AllSharePointSitesViewItem();
		}

		public override bool canRefresh()
		{
			return true;
		}

		public override string getName()
		{
			return SideBarMessages.AllSitesTitle;
		}

		public override string getFullUrl()
		{
			return "";
		}

		public override string getTaskName()
		{
			return "";
		}

		public override IFavorite.FavoriteType getFavoriteType()
		{
			return IFavorite.FavoriteType.SharePointSites;
		}

		protected internal override int protectedHashCode()
		{
			return getType().hashCode();
		}

		public override string getId()
		{
			return "sharepoint";
		}

		/// <summary>
		/// The requested type is ignored, so every caller gets the General variant of the size-24
		/// logo.
		/// </summary>
		public override Image getImage(ImgType type)
		{
			return FabricImages.SharePointLogo.getImage(24, ImgType.General);
		}

		public override string getAccessUrl()
		{
			return "";
		}

		public override object getPathKey()
		{
			return "/sharepoint";
		}

		public static AllSharePointSitesViewItem instance
		{
			get { return theInstance; }
		}

		/// <summary>
		/// Same object as instance.
		/// </summary>
		public static AllSharePointSitesViewItem INSTANCE => theInstance;

		internal static AllSharePointSitesViewItem theInstance;
	}
}
