/*
 * Moves the selected favorites and favorite folders into a folder the user picks in a dialog.
 * isEnabled allows the action only when the favorites root has subfolders, the base check passes
 * and MovableItemPredicate accepts every selected item. doRun opens MoveFavoritesDialog and, on
 * OK, removes each item from its parent folder and adds it to the chosen one. The casts in doRun
 * rely on the item kinds the predicate accepted.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using java.lang;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.view;

using ProvisionedFavoritesManager = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
using Window = org.eclipse.jface.window.Window;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    /// <summary>
    /// Tags the action as an Update action through the ActionInformation attribute.
    /// </summary>
    [global::com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(
        new object[] {
            (byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
            "type", new object[] {
                (byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
                "Update"
            }
        })]
    public class MoveFavoriteAction : SidebarItemsAction
    {

        // Class-wide logger, set once in the static constructor.
        [Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static java.util.logging.Logger Log;

        // Hands the message text, the "favorites" key and the target items to the base action,
        // then sets the icon from a shared image set for the general image type.
        [LineNumberTable(new byte[] {
        159, 130, 130, 117, 120
    })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MoveFavoriteAction(SideBarViewPart sidebar, params BaseViewItem[] items)
            : base(sidebar, SideBarMessages.MoveFavoriteAction, "favorites", items)
        {
            this.setImageDescriptor(FabricImages.__nd23f9c94d4a977f8a3ea4357.getDescriptor(ImgType.General));
        }

        [LineNumberTable(new byte[] {
        159, 132, 103, 26
    })]
        static MoveFavoriteAction()
        {
            Log = java.util.logging.Logger.getLogger(
               global::ikvm.@internal.ClassLiteral<MoveFavoriteAction>.Value.getName());
        }

        // Convenience form that targets only the all-favorites root item.
        [LineNumberTable(new byte[] {
        159, 131, 98, 120
    })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MoveFavoriteAction(SideBarViewPart sidebar)
            : this(sidebar, new BaseViewItem[1] { AllFavoritesRootItem.instance })
        {
        }
        [LineNumberTable(new byte[] {
        159, 128, 66, 114, 99
    })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isEnabled()
        {
            // With no subfolders under the favorites root there is no destination, so the items
            // are not even checked.
            if (!ProvisionedFavoritesManager.getConfigurationProvider().getFavoritesRoot().hasSubFolders())
            {
                return false;
            }

            // JColl.areAll runs the predicate over the items, so one unmovable item disables the
            // whole action.
            if (base.isEnabled() && JColl.areAll((object[])this.getBaseViewItems(), new MovableItemPredicate(this)))
                return true;
            return false;
        }

        [LineNumberTable(new byte[] {
        159, 125, 130, 120, 140, 104, 99, 131, 156, 106,
        112, 106, 115, 100, 109, 132, 105, 232, 53, 240,
        79
    })]
        [Throws(new string[] { "java.lang.Throwable" })]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void doRun()
        {
            // The dialog gets the sidebar and the same items, so it can offer destinations for
            // them.
            MoveFavoritesDialog moveFavoritesDialog = new MoveFavoritesDialog(this.sidebarPart, this.currentItems);
            // Cancelling or closing the dialog leaves
            // every favorite where it is.
            if (moveFavoritesDialog.open() == Window.OK)
            {
                // The destination folder every selected item is added to below.
                ProvisionedFavoriteFolder selectedFolder = moveFavoritesDialog.selectedFolder();
                
                ProvisionedFavoriteFolder selectedParentFolder = (ProvisionedFavoriteFolder)null;
                CachedProvisionedListItem sidebarItem = (CachedProvisionedListItem)null;

                IAccessibleItem[] accessibleItemArray;
                int index1 = (accessibleItemArray = this.currentItems).Length;
                for (int i = 0; i < index1; ++i)
                {
                    IAccessibleItem accessibleItem = accessibleItemArray[i];
                    // Folder items give their provisioned folder, and favorite items give their
                    // favorite cast to ProvisionedFavorite, the kind the predicate required in
                    // isEnabled.
                    if (accessibleItem is FavoritesFolderViewItem)
                        sidebarItem = ((FavoritesFolderViewItem)accessibleItem).getProvisionedFolder();
                    else if (accessibleItem is FavoriteViewItem)
                        sidebarItem = (ProvisionedFavorite)((FavoriteViewItem)accessibleItem).getFavorite();
                    if (sidebarItem != null)
                    {
                        // The item's current parent is the folder it must be taken out of.
                        selectedParentFolder = (ProvisionedFavoriteFolder)sidebarItem.getParent();
                    }
                    if (selectedParentFolder != null)
                    {
                        // The item leaves its old parent before it joins the new folder, so no two
                        // folders list it at once.
                        selectedParentFolder.remove((CachedProvisionedListItem)sidebarItem, true);
                        selectedFolder.add((CachedProvisionedListItem)sidebarItem);
                    }

                }
            }
        }
		
		// Decides whether one item can be moved. A FavoritesFolderViewItem always passes. A
		// FavoriteViewItem passes only if it is not a SpecialFavoriteViewItem and its favorite is
		// a ProvisionedFavorite. Anything else fails.
		[EnclosingMethod(null, "isEnabled", "()Z")]
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
		internal class MovableItemPredicate : object, Predicate
		{
			/// <summary>
			/// Owning action, stored by the constructor.
			/// </summary>
			[Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal MoveFavoriteAction MoveFavoriteAction;

			[LineNumberTable(new byte[]
			{
				159,
				127,
				66,
				105,
				105,
				105,
				246,
				61
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(BaseViewItem item)
			{
				if (!(item is FavoritesFolderViewItem))
				{
					// Any one of the three conditions fails the item. For example, a favorite view
					// item whose favorite is not provisioned returns false here.
					if (!(item is FavoriteViewItem) || item is SpecialFavoriteViewItem || !(((FavoriteViewItem)item).getFavorite() is ProvisionedFavorite))
					{
						return false;
					}
				}
				return true;
			}

			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				121
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal MovableItemPredicate(MoveFavoriteAction mfa)
			{
				MoveFavoriteAction = mfa;
			}

			/// <summary>
			/// Untyped overload for callers using the non-generic Predicate interface; it casts to
			/// BaseViewItem, so any other argument throws, and forwards to the typed evaluate.
			/// </summary>
			[LineNumberTable(1)]
			[Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(object obj)
			{
				return evaluate((BaseViewItem)obj);
			}
		}
    }
}
