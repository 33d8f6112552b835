/*
 * A sidebar action asks the user for a name and creates a new favorites folder under the selected
 * favorites root or favorites folder. isSingleHandled limits the action to those two item kinds.
 * doRun shows an input dialog, picks the parent folder from the current item, creates the child
 * through the provisioned folder, and then expands and selects the new folder in the explorer
 * tree.
 */
using System;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.view;
using java.lang;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;


namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	using System.Runtime.CompilerServices;

	using IInputValidator = org.eclipse.jface.dialogs.IInputValidator;
	using Image = org.eclipse.swt.graphics.Image;
	using NonEmptyInputDialog = com.daltedor.common.JUIUtil.NonEmptyInputDialog;

	[ActionInformation(typeof(ActionInformation.ActionNames), "AddItems", typeof(ActionInformation.ActionType), "Create", typeof(ActionInformation.ItemType), "FavoritesFolder")]
	public class NewFavoriteFolderAction : SidebarItemAction
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NewFavoriteFolderAction(SideBarViewPart sidebar, BaseViewItem item) : base(sidebar, SideBarMessages.NewFavoritesFolderAction, "top", item)
		{
			setImageDescriptor(FabricImages.NewFolder.getDescriptor(ImgType.General));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool isSingleHandled()
		{
			// Only the all-favorites root or a favorites folder qualifies; for any other item the
			// base check is never consulted, and both conditions must hold to return true.
			if (currentItem is AllFavoritesRootItem || currentItem is FavoritesFolderViewItem)
			{
				if (base.isSingleHandled())
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void doRun()
		{
			// The dialog starts with an empty value and no custom validator, and uses the same
			// title text for both title arguments.
			NonEmptyInputDialog dialog = new NonEmptyInputDialog(sidebarPart.getDialogsShell(), DialogMessages.NewFavoritesFolderTitle, DialogMessages.NewFavoritesFolderText, "", (IInputValidator)null, DialogMessages.NewFavoritesFolderTitle, (Image)null);
			if (dialog.open() == Window.CANCEL)
			{
				return;
			}

			string newFolderName = dialog.getValue();
			// A whitespace-only entry such as "   " ends the action silently, but a valid name is
			// passed on untrimmed.
			if (newFolderName == null || newFolderName.Trim().Equals(""))
			{
				return;
			}

			FavoritesFolderViewItem currentFolder = null;
			if (currentItem is FavoritesFolderViewItem)
			{
				currentFolder = (FavoritesFolderViewItem)currentItem;
			}

			// When the current item is the all-favorites root, currentFolder stays null and the
			// configured favorites root becomes the parent; otherwise the selected folder's
			// provisioned folder is.
			ProvisionedFavoriteFolder favoritesRoot = (currentFolder == null) ? ExtensionsHelper.getConfigurationProvider().getFavoritesRoot() : currentFolder.getProvisionedFolder();
			ProvisionedFavoriteFolder newFavoritesFolder = favoritesRoot.createNewFolder(newFolderName);

			// update UI
			sidebarPart.getSharepointExplorer().getViewer().expandToLevel(currentItem, 1);
			// Expanding the current item one level first makes the new child visible, so selecting
			// a fresh view item wrapping the created folder can reveal it.
			sidebarPart.getSharepointExplorer().select(new BaseViewItem[] { new FavoritesFolderViewItem(newFavoritesFolder) }, true);
		}
	}
}
