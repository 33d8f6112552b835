/*
 * Holds the one shared node for the favorites list. It limits sorting to a fixed set of columns
 * and falls back to the favorite index. Before children are listed, loadChildren prepares
 * social-site and group data, but only when team channels can be shown. equals accepts any
 * AllFavoritesViewItem, and the hash comes from the type alone, so equality and hashing agree. The
 * instance and INSTANCE properties return the same object that the static constructor made.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using IKVM.Attributes;
using java.lang;
using java.util;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
using org.eclipse.ui.progress;

namespace com.daltedor.sharepoint.view
{
	public class AllFavoritesViewItem : BaseViewItem.VirtualBaseViewItem
	{
		static AllFavoritesViewItem()
		{
			// SortableColumns is filled before the instance is created, so the instance never sees
			// it unset.
			SortableColumns = new string[]{"Name", "--Favorite-Index--", "--Favorite-Url--"};
			theInstance = new AllFavoritesViewItem();
		}

		private AllFavoritesViewItem()
		{
		}

		public override string getName()
		{
			return SideBarMessages.FavoritesTitle;
		}

		public override ViewItemType getType()
		{
			return ViewItemType.Favorites;
		}

		public override string getTaskName()
		{
			return SideBarMessages.AllFavoritesTaskName;
		}

		/// <summary>
		/// Adds no children itself, and the helpers' return values are not used here; when channels
		/// cannot be shown it does nothing.
		/// </summary>
		public override void loadChildren(IProgressMonitor monitor)
		{
			if (Office365TeamChannelViewItem.canShowChannels())
			{
				// RefreshOnError recreates the social cache only when it failed, so repeated opens
				// stay cheap.
				UserProfileHelper.initSocialSites(UserProfileHelper.CacheRefreshLevel.RefreshOnError);
				// Calls the overload with no arguments, while AllOffice365GroupsViewItem passes
				// true.
				Office365GroupsHelper.getOffice365Groups();
			}
		}

		public override IFavorite.FavoriteType getFavoriteType()
		{
			return IFavorite.FavoriteType.Favorites;
		}

		public override string getTitle()
		{
			return getName();
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.FavoriteStar.getImage(type);
		}

		public override string getAccessUrl()
		{
			return "";
		}

		protected internal override int protectedHashCode()
		{
			return getType().hashCode();
		}

		/// <summary>
		/// A null argument gives false, since the is test fails on null.
		/// </summary>
		public override bool equals(object obj)
		{
			return obj is AllFavoritesViewItem;
		}

		public override string getId()
		{
			return "AllFavorites";
		}

		public override string getFullUrl()
		{
			return null;
		}

		/// <summary>
		/// A user sort on "Name" comes back unchanged. A null sort, or one on a column outside
		/// SortableColumns such as "Modified", gives a new SortingField on "--Favorite-Index--".
		/// </summary>
		public override SortingField getAllowableSortColumn(SortingField userOrderBy)
		{
			if (userOrderBy != null && JColl.contains(SortableColumns, userOrderBy.fieldName))
			{
				return userOrderBy;
			}
			return new SortingField("--Favorite-Index--");
		}

		public override object getPathKey()
		{
			return "/favorites";
		}

		public static AllFavoritesViewItem instance
		{
			get { return theInstance; }
		}

		/// <summary>
		/// Same object as instance.
		/// </summary>
		public static AllFavoritesViewItem INSTANCE => theInstance;

		internal static AllFavoritesViewItem theInstance;

		private static string[] SortableColumns;
	}
}
