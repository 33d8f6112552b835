/*
 * Presents a provisioned favorites folder as a container node whose children come from the
 * folder's view children. It has no URL of its own, so full and access URLs are empty and open and
 * refresh are disabled. Identity is the folder name compared without case, in both equals and the
 * hash, while the id is the folder path. The tooltip walks from the folder up through its parents
 * to build a breadcrumb path, then adds a child count.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using java.lang;
using java.util;
using org.eclipse.swt.graphics;
using System;

namespace com.daltedor.sharepoint.view
{
	public class FavoritesFolderViewItem : BaseViewItem
	{
		public static Transformer favoriteFolderTransformer;

		private ProvisionedFavoriteFolder _folder;

		static FavoritesFolderViewItem()
		{
			FavoritesFolderViewItem.favoriteFolderTransformer = new FavoritesFolderViewItem.FolderViewItemTransformer();
		}

		public override string getName()
		{
			return this._folder.getFolderName();
		}

		public override string getFullUrl()
		{
			return "";
		}

		public override bool canOpen()
		{
			return false;
		}

		public override bool canRefresh()
		{
			return false;
		}

		public override bool isContainer()
		{
			return true;
		}

		/// <summary>
		/// The hash follows the folder name ignoring case, matching equals.
		/// </summary>
		protected internal override int protectedHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(this._folder.getName() ?? string.Empty);
		}

		public override ViewItemType getType()
		{
			return ViewItemType.TYPE_FAVORITE_FOLDER;
		}

		public override string getId()
		{
			return this._folder.getPath();
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.FOLDER.getImage(type);
		}

		public override string getToolTipText()
		{
			ProvisionedFavoriteFolder provisionedFavoriteFolder = this._folder;
			string text = "";
			// Each pass prepends the current folder, so the deepest folder ends up last. For
			// folder B under A under a parent with no name, text goes B, then A > B, then the
			// favorites title > A > B.
			for (;;)
			{
				if (provisionedFavoriteFolder == null)
				{
					break;
				}
				string folderName = provisionedFavoriteFolder.getFolderName();
				// A null folder name is shown as the favorites title.
				if (folderName == null)
				{
					folderName = SideBarMessages.FavoritesTitle;
				}
				int pathLength = java.lang.String.instancehelper_length(text);
				
				if (pathLength == 0)
				{
					text = folderName;
				}
				else
				{
					text = new System.Text.StringBuilder(java.lang.String.valueOf(folderName)).Append(" ").Append(">").Append(" ").Append(text).ToString();
				}

				provisionedFavoriteFolder = provisionedFavoriteFolder.getParent();
			}
			// The first line is the formatted path, and the second is the count of the folder's
			// direct children from its getChildren array.
			return new System.Text.StringBuilder(java.lang.String.valueOf(JTextUtil.format(SideBarMessages.ViewItemTooltipPath, new object[]
			{
				text
			}))).Append("\n").Append(JTextUtil.format(SideBarMessages.FavoritesFolderItemTooltipCount, new object[]
			{
				Integer.valueOf(this._folder.getChildren().Length)
			})).ToString();
		}

		public override string getAccessUrl()
		{
			return "";
		}

		public override bool equals(object obj)
		{
			// Equality uses getName rather than the path returned by getId.
			return obj is FavoritesFolderViewItem && java.lang.String.instancehelper_equalsIgnoreCase(this._folder.getName(), ((FavoritesFolderViewItem)obj).getProvisionedFolder().getName());
		}

		public override string getTitle()
		{
			return this._folder.getFolderName();
		}

		public virtual ProvisionedFavoriteFolder getProvisionedFolder()
		{
			return this._folder;
		}

		public virtual Collection getChildren()
		{
			return this._folder.getViewChildren();
		}

		public FavoritesFolderViewItem(ProvisionedFavoriteFolder folder)
		{
			this._folder = folder;
		}

		internal class FolderViewItemTransformer : java.lang.Object, Transformer
		{
			public virtual object transform(object obj0)
			{
				return transform((ProvisionedFavoriteFolder)obj0);
			}

			internal FolderViewItemTransformer()
			{
			}

			public virtual FavoritesFolderViewItem transform(ProvisionedFavoriteFolder folder)
			{
				return new FavoritesFolderViewItem(folder);
			}
		}

	}

}
