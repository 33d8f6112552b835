/*
 * Defines a sidebar action that edits a favorite, plus a nested Create variant. The constructors
 * wrap a favorite or view item for the base action, fetch the configured favorite list, keep a
 * dialog mode, and derive _fav from the current item. isSingleHandled asks the favorite list
 * whether _fav can be edited, and doRun passes _fav and the mode to the sidebar's addFavorite and
 * keeps the favorite it returns. Create skips the edit check and exposes _fav through
 * getNewFavorite.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using org.eclipse.jface.action;
using IKVM.Attributes;
using org.eclipse.ui.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.view;
using java.util;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.operations;
using java.lang;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using org.eclipse.core.commands;

namespace com.daltedor.sharepoint.sidebar.actions
{
    [ActionInformation(new object[]
	{
		(byte)64,
		"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
		"type",
		new object[]
		{
			(byte)101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"Update"
		},
		"item",
		new object[]
		{
			(byte)101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"Favorite"
		}
	})]
    public partial class EditFavoriteAction : SidebarItemAction
    {
        // Shared logger, assigned in the static constructor.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;

        // Taken from the configuration provider once per instance and later asked whether _fav may
        // be edited.
        internal ProvisionedFavoriteList favoriteList;

        // Dialog mode handed to addFavorite in doRun; both public constructors in this class
        // select Edit.
        internal AddToFavoritesDialog.FavoriteDialogMode mode;

        // Null when the item is not an editable favorite; doRun overwrites it with the favorite
        // returned by addFavorite.
        protected internal IFavorite _fav;

        // Filled on the first callerId call and reused afterwards.
        [System.Runtime.CompilerServices.SpecialName]
        private static CallerID callerIdCache;

        // Has an empty body; Create's static constructor calls it.
        [System.Runtime.CompilerServices.SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void initializeStatics()
        {
        }

        // Wraps the favorite in a FavoriteViewItem so it takes the same path as an item chosen in
        // the view, ending in Edit mode.
        [LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			112
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditFavoriteAction(SideBarViewPart 
            sidebar, IFavorite 
            fav): this( sidebar, (BaseViewItem)(System.Object)new FavoriteViewItem(fav))
        {
        }

        // Returns the favorite behind a view item, or null when it must not be edited.
        [LineNumberTable(new byte[]
		{
			159,
			127,
			66,
			118,
			99,
			104,
			115,
			99
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IFavorite favoriteFromItem(BaseViewItem
            item)
        {
            // Both tests must pass: the item must be a FavoriteViewItem and report TYPE_FAVORITE.
            // A null item fails the first test, and the short-circuit then skips getType.
            bool flag = !((object)item is FavoriteViewItem) || (object)item.getType() != (object)ViewItemType.TYPE_FAVORITE;
            IFavorite result;
            if (flag)
            {
                result = null;
            }
            else
            {
                FavoriteViewItem favoriteViewItem = (FavoriteViewItem)(object)item;
                // Favorites of type fnf are rejected even when the item passes the checks above.
                // For example, a FavoriteViewItem holding an fnf favorite yields null.
                if ((object)favoriteViewItem.getFavorite().getType() == (object)IFavorite.FavoriteType.fnf)
                {
                    result = null;
                }
                else
                {
                    result = favoriteViewItem.getFavorite();
                }
            }
            return result;
        }

        // Uses the EditFavorite label and Edit mode for the protected constructor.
        [LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			117
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditFavoriteAction(SideBarViewPart
            sidebar, BaseViewItem
            item): this(sidebar, SideBarMessages.EditFavorite, AddToFavoritesDialog.FavoriteDialogMode.Edit, item)
        {
        }

        // Shared by the public constructors; the base receives the label, the "favorites" category
        // and the item.
        [LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			114,
			118,
			113,
			104,
			114
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal EditFavoriteAction(SideBarViewPart
            sidebar, string 
            name, AddToFavoritesDialog.FavoriteDialogMode
            mode, BaseViewItem 
            item): base( sidebar, name, "favorites", item)
        {
            setImageDescriptor(FabricImages.__nadc71e92c425d93440791d0c.getDescriptor(ImgType.General));
            // The list is looked up at construction time, so a later change of provider does not
            // reach this instance.
            this.favoriteList = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            this.mode = mode;
            // favoriteFromItem is applied to currentItem rather than to the item argument, so _fav follows
            // whatever the base constructor stored there.
            this._fav = EditFavoriteAction.favoriteFromItem(this.currentItem);
        }

        [LineNumberTable(new byte[]
		{
			159,
			135,
			71,
			26
		})]
        static EditFavoriteAction()
        {
            // ClassInit is called before the logger is created, so its setup comes first during class
            // initialization.
            SidebarItemAction.ClassInit();
            // The logger is named after SidebarOperation rather than this class.
            EditFavoriteAction.Log = Logger.getLogger(ClassLiteral<SidebarOperation>.Value.getName(), callerId());
        }

        // Enables the action only when the favorite list reports that _fav can be edited; _fav may
        // be null here.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)55)]
        protected internal override bool isSingleHandled()
        {
            return this.favoriteList.canEdit(this._fav);
        }

        // Any Throwable raised by the sidebar passes out to the caller.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			126
		})]
        [Throws(new string[]
		{
			"java.lang.Throwable"
		})]
        protected internal override void doRun()
        {
            // Storing the return value lets getNewFavorite in Create hand back the favorite
            // produced by the dialog, not the one passed in.
            this._fav = this.sidebarPart.addFavorite(this._fav, this.mode);
        }

        // Creates the CallerIdImpl on the first call and returns the same instance after that; the
        // static constructor calls it while creating the logger.
        internal static CallerID callerId()
        {
            if (EditFavoriteAction.callerIdCache == null)
            {
                EditFavoriteAction.callerIdCache = new EditFavoriteAction.CallerIdImpl();
            }
            return EditFavoriteAction.callerIdCache;
        }

        // Exposes favoriteList; only this class can assign it.
        [Modifiers(Modifiers.Protected | Modifiers.Final)]
        protected internal ProvisionedFavoriteList _favoriteList
        {
            [HideFromJava]
            get
            {
                return this.favoriteList;
            }
            [HideFromJava]
            private set
            {
                this.favoriteList = value;
            }
        }

        // Exposes mode; only this class can assign it.
        [Modifiers(Modifiers.Protected | Modifiers.Final)]
        protected internal AddToFavoritesDialog.FavoriteDialogMode _mode
        {
            [HideFromJava]
            get
            {
                return this.mode;
            }
            [HideFromJava]
            private set
            {
                this.mode = value;
            }
        }

        [ActionInformation(new object[]
		{
			(byte)64,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
			"name",
			new object[]
			{
				(byte)101,
				"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
				"AddItems"
			},
			"type",
			new object[]
			{
				(byte)101,
				"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
				"Update"
			},
			"item",
			new object[]
			{
				(byte)101,
				"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
				"Favorite"
			}
		})]
        public partial class Create : EditFavoriteAction
        {
            [System.Runtime.CompilerServices.SpecialName]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void initializeCreateStatics()
            {
            }

            // Forwards to another constructor with false as the third argument.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable((ushort)76)]
            public Create(SideBarViewPart 
                sidebar, IFavorite 
                fav): this( sidebar, fav, false)
            {
            }

            // Before doRun this is the favorite derived from the item; afterwards it is the one
            // addFavorite returned.
            [LineNumberTable((ushort)84)]
            public virtual IFavorite getNewFavorite()
            {
                return this._fav;
            }

            // Always true, so this variant never consults canEdit.
            [LineNumberTable((ushort)85)]
            protected internal override bool isSingleHandled()
            {
                return true;
            }

            [HideFromJava]
            static Create()
            {
                // Calling a static member of EditFavoriteAction runs its static constructor first,
                // so ClassInit and the logger are set up before Create is used.
                EditFavoriteAction.initializeStatics();
            }
        }

        // Empty CallerID subclass whose single cached instance callerId returns.
        private sealed class CallerIdImpl : CallerID
        {
            internal CallerIdImpl() { }
        }
    }
}
