/*
 * Base for favorite view items that order themselves against other items by comparing getName
 * results through Utils.compareStrings.
 */
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.view
{
	public abstract class SpecialFavoriteViewItem : FavoriteViewItem
	{
		public virtual int compareWith(BaseViewItem other)
		{
			return Utils.compareStrings(getName(), other.getName(), true);
		}

		public SpecialFavoriteViewItem(IFavorite favorite)
			: base(favorite)
		{
		}
	}
}
