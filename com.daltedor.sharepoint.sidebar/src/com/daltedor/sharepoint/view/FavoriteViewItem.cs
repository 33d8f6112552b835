/*
 * Wraps a single favorite as a container node in the sidebar tree, taking its name, title,
 * tooltip, image and URL from the favorite. Identity follows the favorite itself: equality and
 * hash delegate to it, the id is its full URL, and the path key sits under a favorites prefix. The
 * access URL is built on demand, caching a per-item decision about escaping special characters the
 * first time it is requested. The shared static transformer turns favorites into view items and
 * creates a new item on each call.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.utils;
using java.lang;
using org.eclipse.swt.graphics;
using System;

namespace com.daltedor.sharepoint.view
{
	public class FavoriteViewItem : BaseViewItem
	{
		public static Transformer favoriteTransformer;

		private IFavorite _favorite;

		/// <summary>
		/// Null until getAccessUrl first runs; after that the cached answer is reused for the life
		/// of the item.
		/// </summary>
		private java.lang.Boolean _escapeSpecialCharacters;

		static FavoriteViewItem()
		{
			FavoriteViewItem.favoriteTransformer = new FavoriteViewItem.FavoriteViewItemTransformer();
		}

		public override string getName()
		{
			return this._favorite.getTitle();
		}

		public override bool isContainer()
		{
			return true;
		}

		public override bool canRefresh()
		{
			return true;
		}

		public override string getFullUrl()
		{
			return this._favorite.getFullUrl();
		}

		public override string getId()
		{
			return this.getFullUrl();
		}

		public override string getAccessUrl()
		{
			string text = this.getFullUrl();
			java.lang.Boolean boolean = this._escapeSpecialCharacters;
			if (boolean == null)
			{
				java.lang.Boolean boolean2 = java.lang.Boolean.valueOf(SiteHelper.allowSpecialCharactersInFileFolderNames(text));
				this._escapeSpecialCharacters = boolean2;
			}
			// Escaping happens only when the site check returned true and the favorite's
			// escapeSpecial is false; otherwise the full URL is returned unchanged.
			if (this._escapeSpecialCharacters.booleanValue())
			{
				if (!this._favorite.escapeSpecial())
				{
					text = WebHelpers.escapeSpecialCharacters(text);
				}
			}
			return text;
		}

		public override string getString(string property)
		{
			if (java.lang.String.instancehelper_equals("node.UrlBasedBreadCrumb", property))
			{
				return "true";
			}
			return base.getString(property);
		}

		public override bool canOpen()
		{
			return true;
		}

		public override bool equals(object obj)
		{
			return obj is FavoriteViewItem && java.lang.Object.instancehelper_equals(this._favorite, ((FavoriteViewItem)obj)._favorite);
		}

		protected internal override int protectedHashCode()
		{
			return java.lang.Object.instancehelper_hashCode(this._favorite);
		}

		public override ViewItemType getType()
		{
			return ViewItemType.TYPE_FAVORITE;
		}

		public override string getAccessibleType()
		{
			return this._favorite.getType().toDisplayName(this._favorite);
		}

		public override string getTitle()
		{
			return this._favorite.getTitle();
		}

		public override string getToolTipText()
		{
			return this._favorite.getToolTip();
		}

		public override Image getImage(ImgType type)
		{
			return Favorite.getImage(this._favorite);
		}

		public override int getIdAsInt()
		{
			// Favorites have no numeric id, so every instance reports 0.
			return 0;
		}

		protected internal override string getValueForColumn(string columnName)
		{
			// This is a pseudo column that exposes the favorite's full URL; other column names
			// fall through to the base lookup.
			if (java.lang.String.instancehelper_equals("--Favorite-Url--", columnName))
			{
				return this.getFavorite().getFullUrl();
			}
			return base.getValueForColumn(columnName);
		}

		protected internal override IComparable getComparableValueForBaseColumns(string columnName)
		{
			// For provisioned favorites, the sort key is the item's position in the configured
			// favorite list, so sorting by this column keeps the provisioned order. Other
			// favorites and columns use the base comparison.
			if (java.lang.String.instancehelper_equals("--Favorite-Index--", columnName) && this._favorite is ProvisionedFavorite)
			{
				IFavorite favorite = this._favorite;
				ProvisionedFavoriteList favoriteList = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
				return Integer.valueOf(favoriteList.getItemIndex((ProvisionedListItem)(object)favorite));
			}
			return base.getComparableValueForBaseColumns(columnName);
		}

		public override object getPathKey()
		{
			return new System.Text.StringBuilder("/favorites/").Append(base.getPathKey()).ToString();
		}

		public virtual IFavorite getFavorite()
		{
			return this._favorite;
		}

		public FavoriteViewItem(IFavorite favorite)
		{
			this._favorite = favorite;
		}

		internal class FavoriteViewItemTransformer : java.lang.Object, Transformer
		{
			internal FavoriteViewItemTransformer()
			{
			}

			public virtual object transform(object obj0)
			{
				return transform((IFavorite)obj0);
			}

			public virtual FavoriteViewItem transform(IFavorite val)
			{
				return new FavoriteViewItem(val);
			}
		}

		
	}

}
