/*
 * Deletes the favorites and favorite folders selected in the sidebar. The static isEnabled checks
 * allow deletion only when the selection is non-empty and every item is either a folder or a
 * favorite that the configured favorite list lets you delete. On run, the action picks a
 * confirmation message from the selection size and whether it holds a folder, then asks the user.
 * Unless the answer is No, it detaches each item from its parent folder, also removes favorites
 * from the favorite list, and finally notifies the sidebar's navigation content.
 */
namespace com.daltedor.sharepoint.sidebar.actions
{
	using ActionType = com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType;
	using Modifiers = IKVM.Attributes.Modifiers;
	using ModifiersAttribute = IKVM.Attributes.ModifiersAttribute;
	using DialogMessages = com.daltedor.sharepoint.sidebar.dialogs.DialogMessages;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using IConfigurationProvider = com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider;
	using SidebarItemsAction = com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemsAction;
	using IFavorite = com.daltedor.sharepoint.sidebar.favorites.IFavorite;
	using ProvisionedFavorite = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavorite;
	using ProvisionedFavoriteFolder = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteFolder;
	using ProvisionedFavoriteList = com.daltedor.sharepoint.sidebar.favorites.ProvisionedFavoriteList;
	using SidebarOperation = com.daltedor.sharepoint.sidebar.operations.SidebarOperation;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	using FavoriteViewItem = com.daltedor.sharepoint.view.FavoriteViewItem;
	using FavoritesFolderViewItem = com.daltedor.sharepoint.view.FavoritesFolderViewItem;
    using FabricImages = com.daltedor.common.FabricImages;
    using JTextUtil = com.daltedor.common.JTextUtil;
    using JUIUtil = com.daltedor.common.JUIUtil;
    using ImgType = com.daltedor.common.ImgType;
    using SWT = org.eclipse.swt.SWT;
    using ikvm.@internal;
    


	[ActionInformation(name = ActionInformation.ActionNames.__Enum.DeleteItems, type = ActionInformation.ActionType.__Enum.Delete, marketing = true)]
	public class DeleteFavoritesAction : SidebarItemsAction
	{
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ClassLiteral<SidebarOperation>.Value.getName());

		/// <summary>
		/// Obtained once in the constructor, and the favorite list below is read from it at the
		/// same time, so this instance keeps that list reference for its whole life.
		/// </summary>
		private IConfigurationProvider _configProvider;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ProvisionedFavoriteList _favoriteList;

		/// <summary>
		/// Passes every selected item to the base action under the "favorites" key and shows the
		/// unfavorite image as the action icon.
		/// </summary>
		public DeleteFavoritesAction(SideBarViewPart sidebar, params BaseViewItem[] items) : base(sidebar, SideBarMessages.DeleteFavorite, "favorites", items)
		{
			setImageDescriptor(FabricImages.Unfavorite.getDescriptor(ImgType.General));
			_configProvider = ExtensionsHelper.getConfigurationProvider();
			_favoriteList = _configProvider.getFavoriteList();
		}

		/// <summary>
		/// Wraps one favorite in a FavoriteViewItem, so the single-item confirmation message is
		/// used.
		/// </summary>
		public DeleteFavoritesAction(SideBarViewPart sidebar, IFavorite fav) : this(sidebar, new BaseViewItem[] {new FavoriteViewItem(fav)})
		{
		}

		public static bool isEnabled(BaseViewItem[] items)
		{
			// A null or empty selection disables the action instead of running it with nothing to
			// delete.
			if (items == null || items.Length == 0)
			{
				return false;
			}
			foreach (BaseViewItem item in items)
			{
				if (!isEnabled(item))
				{
					return false;
				}
			}
			return true;
		}

		public static bool isEnabled(BaseViewItem item)
		{
			// Folders always count as deletable. Any other item is converted to its favorite and
			// checked with canDelete. The provider is looked up on every call because this method
			// is static.
			if (!(item is FavoritesFolderViewItem) && !ExtensionsHelper.getConfigurationProvider().getFavoriteList().canDelete(EditFavoriteAction.favoriteFromItem(item)))
			{
				return false;
			}
			return true;
		}

		public override bool isEnabled()
		{
			return isEnabled(getBaseViewItems());
		}

		protected internal override void doRun()
		{
			BaseViewItem[] items = getBaseViewItems();
			bool hasFolder = false;
			bool hasFavorites = true;
			bool isFavorite = false;
			foreach (BaseViewItem selected in items)
			{
				if (selected is FavoritesFolderViewItem)
				{
					hasFolder = true;
				}
			}
			// One folder anywhere in the selection makes isFavorite false. For example, a single
			// selected folder gets the folder message, and a favorite selected together with a
			// folder gets the favorites-and-folders message.
			isFavorite = !hasFolder;
			string message;
			if (items.Length == 1)
			{
				if (isFavorite)
				{
					message = JTextUtil.format(SideBarMessages.AreYouSureDeleteFavorite, items[0].getTitle());
				}
				else
				{
					if (!hasFavorites)
					{
						message = JTextUtil.format(SideBarMessages.AreYouSureDeleteFavoriteEmptyFolder, items[0].getTitle());
					}
					else
					{
						message = JTextUtil.format(SideBarMessages.AreYouSureDeleteFavoriteFolder, items[0].getTitle());
					}
				}
			}
			else
			{
				if (!hasFolder)
				{
					message = DialogMessages.AreYouSureDeleteSelectedFavorites;
				}
				else
				{
					message = DialogMessages.AreYouSureDeleteSelectedFavoritesAndFoldesr;
				}
			}
			int choose = JUIUtil.openQuestionMessageBox(JTextUtil.stripMnemonics(SideBarMessages.DeleteFavoriteTitle), message, _sidebar.getDialogsShell());
			// Any result other than SWT.NO goes ahead with the deletion.
			if (choose != SWT.NO)
			{
				bool save = false;
				for (int i = 0; i < items.Length; i++)
				{
					// Folders are only detached from their parent. The casts require any other
					// item to be a FavoriteViewItem holding a ProvisionedFavorite.
					if (items[i] is FavoritesFolderViewItem)
					{
						ProvisionedFavoriteFolder item = ((FavoritesFolderViewItem)items[i]).getProvisionedFolder();
						ProvisionedFavoriteFolder parent = item.getParent();
						parent.remove(item, false);
					}
					else
					{
						ProvisionedFavorite fav = (ProvisionedFavorite)((FavoriteViewItem)items[i]).getFavorite();
						ProvisionedFavoriteFolder parent = (ProvisionedFavoriteFolder)fav.getContainingFolder();
						parent.remove(fav, false);
						// The second argument is true only for the last item, and save passes on
						// whether any earlier call returned true. For example, with three
						// favorites the flags passed are false, false, true.
						save |= _favoriteList.removeFavorite(fav, (i == items.Length - 1), save);
					}
				}
				// Runs once after the loop, even when only folders were removed.
				_sidebar.getModel().getNavigationContent().removeFavorite();
			}
		}
	}

}
