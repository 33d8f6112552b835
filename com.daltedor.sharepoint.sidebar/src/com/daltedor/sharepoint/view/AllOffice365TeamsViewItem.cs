/*
 * Holds the one shared node for all Office 365 teams, with the "/teams" path key and refresh
 * turned on. It has the Office365Group favorite type and the same task name as
 * AllOffice365GroupsViewItem. Its own view item type, Office365Teams, gives it a different hash
 * code. It overrides no loadChildren. Sorting always uses one fixed field and ignores the user's
 * choice.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using IKVM.Attributes;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	public class AllOffice365TeamsViewItem : BaseViewItem.VirtualBaseViewItem
	{
		private AllOffice365TeamsViewItem()
		{
		}

		public override string getName()
		{
			return SideBarMessages.Office365Teams;
		}

		public override ViewItemType getType()
		{
			return ViewItemType.Office365Teams;
		}

		/// <summary>
		/// Makes the only instance once, and the private constructor keeps it the only one.
		/// </summary>
		static AllOffice365TeamsViewItem()
		{
			theInstance = new AllOffice365TeamsViewItem();
		}

		public override bool canRefresh()
		{
			return true;
		}

		public override object getPathKey()
		{
			return "/teams";
		}

		/// <summary>
		/// Reuses the groups task name; no teams-specific message is used.
		/// </summary>
		public override string getTaskName()
		{
			return SideBarMessages.AllOffice365GroupsTaskName;
		}

		/// <summary>
		/// Same favorite type as AllOffice365GroupsViewItem.
		/// </summary>
		public override IFavorite.FavoriteType getFavoriteType()
		{
			return IFavorite.FavoriteType.Office365Group;
		}

		public override string getTitle()
		{
			return getName();
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.Group.getImage(24, type);
		}

		public override string getAccessUrl()
		{
			return "";
		}

		public override bool equals(object obj)
		{
			return obj is AllOffice365TeamsViewItem;
		}

		/// <summary>
		/// Passes true as the second argument, unlike the groups item, and ignores userOrderBy.
		/// </summary>
		public override SortingField getAllowableSortColumn(SortingField userOrderBy)
		{
			return new SortingField("--Dummpy-Index--", true);
		}

		public override string getFullUrl()
		{
			return null;
		}

		/// <summary>
		/// Hashes on Office365Teams, so it never hashes like the groups item even though both share
		/// a favorite type.
		/// </summary>
		protected internal override int protectedHashCode()
		{
			return getType().hashCode();
		}

		public override string getId()
		{
			return "AllOffice365Teams";
		}

		public static AllOffice365TeamsViewItem instance
		{
			get { return theInstance; }
		}

		internal static AllOffice365TeamsViewItem theInstance;
	}
}
