/*
 * Defines the one shared tree node for the root of all favorites, with fixed name, image, id and
 * path key. The static constructor makes the only instance, and the private constructor stops any
 * other from being made. The hash code comes from the view item type alone, so it matches
 * AllFavoritesViewItem, which has the same Favorites type and "/favorites" path key and differs by
 * id.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using IKVM.Attributes;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	public class AllFavoritesRootItem : BaseViewItem.VirtualBaseViewItem
	{
		private AllFavoritesRootItem()
		{
		}

		public override ViewItemType getType()
		{
			return ViewItemType.Favorites;
		}

		/// <summary>
		/// Runs once before any static member is first read, so instance never returns null.
		/// </summary>
		static AllFavoritesRootItem()
		{
			theInstance = new AllFavoritesRootItem();
		}

		public override bool canRefresh()
		{
			return true;
		}

		public override string getName()
		{
			return SideBarMessages.AllFavoritesEntry;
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
			return IFavorite.FavoriteType.Favorites;
		}

		/// <summary>
		/// Only the type feeds the hash, so this item and AllFavoritesViewItem hash the same.
		/// </summary>
		protected internal override int protectedHashCode()
		{
			return getType().hashCode();
		}

		public override string getId()
		{
			return "AllFavoritesRootItem";
		}

		/// <summary>
		/// Asks for the size-24 image, while AllFavoritesViewItem uses the overload with no size.
		/// </summary>
		public override Image getImage(ImgType type)
		{
			return FabricImages.FavoriteStar.getImage(24, type);
		}

		public override string getAccessUrl()
		{
			return "";
		}

		public override object getPathKey()
		{
			return "/favorites";
		}

		public static AllFavoritesRootItem instance
		{
			get { return theInstance; }
		}

		internal static AllFavoritesRootItem theInstance;
	}
}
