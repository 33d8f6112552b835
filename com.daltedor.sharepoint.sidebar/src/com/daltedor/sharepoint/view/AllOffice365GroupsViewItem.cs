/*
 * Stands for the list of all Office 365 groups in the tree. Unlike its sibling items it has a
 * public constructor, so many instances may exist. equals and the type-only hash code make them
 * interchangeable in collections. loadChildren always refreshes social-site data on error and then
 * asks for the groups with true, without checking whether channels can be shown. Sorting is always
 * fixed and ignores what the user chose.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using IKVM.Attributes;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	public class AllOffice365GroupsViewItem : BaseViewItem.VirtualBaseViewItem
	{
		/// <summary>
		/// Public, so callers make new objects rather than share one instance.
		/// </summary>
		public AllOffice365GroupsViewItem()
		{
		}

		public override string getName()
		{
			return SideBarMessages.Office365Groups;
		}

		public override ViewItemType getType()
		{
			return ViewItemType.Office365Groups;
		}

		public override string getTaskName()
		{
			return SideBarMessages.AllOffice365GroupsTaskName;
		}

		public override IFavorite.FavoriteType getFavoriteType()
		{
			return IFavorite.FavoriteType.Office365Group;
		}

		/// <summary>
		/// Not gated by canShowChannels, unlike AllFavoritesViewItem, and the groups call's result
		/// is not used.
		/// </summary>
		public override void loadChildren(IProgressMonitor monitor)
		{
			UserProfileHelper.initSocialSites(UserProfileHelper.CacheRefreshLevel.RefreshOnError);
			Office365GroupsHelper.getOffice365Groups(true);
		}

		public override string getTitle()
		{
			return getName();
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.Group.getImage(type);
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
		/// Any two instances are equal, which matches protectedHashCode depending only on the type.
		/// </summary>
		public override bool equals(object obj)
		{
			return obj is AllOffice365GroupsViewItem;
		}

		public override string getId()
		{
			return "AllOffice365Groups";
		}

		/// <summary>
		/// The user's sort choice is ignored, and every call makes a new SortingField.
		/// </summary>
		public override SortingField getAllowableSortColumn(SortingField userOrderBy)
		{
			return new SortingField("--Dummy-Index--");
		}

		public override string getFullUrl()
		{
			return null;
		}
	}
}
