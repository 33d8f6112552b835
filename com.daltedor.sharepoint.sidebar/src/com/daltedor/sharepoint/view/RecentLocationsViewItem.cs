/*
 * Keeps a process-wide, persisted history of recently visited favorite locations and shows it as
 * one sidebar node, together with recent documents from a social site. The static constructor
 * creates the single instance, and that instance's constructor loads the stored history. The
 * static history methods lock on that instance while they read or replace the shared array.
 * getRecentItemsAndLocations puts the stored locations first and fills the rest of the configured
 * count with social-site recents. provideSetItemsCount builds a submenu of count choices in steps
 * of five; each choice writes the chosen count to a configuration element and refreshes the item.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.social;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.social;
using java.util;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.jface.viewers;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.view
{
	public class RecentLocationsViewItem : BaseViewItem.VirtualBaseViewItem, ManageableItemCount
	{
		internal static RecentLocationsViewItem _instance;

		private const string RecentLocationsHistoryKey = "RecentLocationsHistoryKey2";
		private static IFavorite[] _recentLocationsHistory;

		/// <summary>
		/// Finds the count owner in this order: the item itself, then a ViewItem's content node. If
		/// neither implements ManageableItemCount, it returns no actions.
		/// </summary>
		[LineNumberTable(new byte[] {159, 103, 66, 113, 63, 15, 130, 100, 136, 103, 101,
			59, 142})]
		public static global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[] provideSetItemsCount(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, BaseViewItem item)
		{
			ManageableItemCount manageableItemCount = ((!(item is ManageableItemCount)) ? ((!(item is ViewItem) || !(((ViewItem)item).getContentNode() is ManageableItemCount)) ? null : ((ManageableItemCount)((ViewItem)item).getContentNode())) : ((ManageableItemCount)item));
			if (manageableItemCount == null)
			{
				return new global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[0];
			}
			java.util.ArrayList arrayList = new java.util.ArrayList();
			// Choices run 5, 10, 15, and so on, up to getMaxCount inclusive. For example, a
			// maximum of 22 gives 5, 10, 15 and 20, and a maximum below 5 gives no choices.
			for (int i = 5; i <= manageableItemCount.getMaxCount(); i += 5)
			{
				((List)arrayList).add(new SetItemsCountAction(sidebar, manageableItemCount.getCountPref(), i, item));
			}
			return (global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[])((List)arrayList).toArray(new global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[0]);
		}

		/// <summary>
		/// Locations come first, converted by favoriteTransformer. The social recents get the
		/// remaining slots: with RecentItemsCount 20 and 4 stored locations, 16 is passed to
		/// JColl.retain. The refresh flag affects only the social recents.
		/// </summary>
		[LineNumberTable(new byte[] {159, 108, 129, 67, 113, 127, 14, 49})]
		public virtual BaseViewItem[] getRecentItemsAndLocations(bool refresh)
		{
			List list = JColl.collect((object[])getRecentLocationsHistory(), FavoriteViewItem.favoriteTransformer);
			return (BaseViewItem[])((List)(object)JColl.addAll((Collection)list, (object[])(ViewItem[])(object)JColl.retain((object[])getGraphRecents(refresh), ((BaseConfigurationElement)NavigationConfiguration.RecentItemsCount).getInt() - list.size()))).toArray(new BaseViewItem[0]);
		}

		/// <summary>
		/// Moves path to the front of the history. Removing an equal entry first keeps it from
		/// appearing twice.
		/// </summary>
		[LineNumberTable(new byte[] {159, 126, 66, 109, 108, 105, 105, 127, 9, 245,
			59, 246, 71})]
		public static void addRecentLocationHistoryItem(IFavorite path)
		{
			lock (_instance)
			{
				List list = JColl.collect((object[])_recentLocationsHistory);
				list.remove(path);
				list.add(0, path);
				// The stored history is limited by RecentItemsCountMax / 2, while reads use
				// RecentItemsCount / 2. Entries beyond the current display limit therefore stay in
				// storage. For example, a maximum of 30 keeps 15.
				_recentLocationsHistory = (IFavorite[])(object)JColl.retain(list, ((BaseConfigurationElement)NavigationConfiguration.RecentItemsCountMax).getInt() / 2).toArray(new IFavorite[0]);
				// The whole array is saved on every call while the lock is held, so the stored
				// copy matches the in-memory one.
				ExtensionsHelper.getConfigurationProvider().saveObject(RecentLocationsHistoryKey, _recentLocationsHistory);
			}
		}

		[LineNumberTable(new byte[] {159, 128, 66, 135, 113, 124})]
		private RecentLocationsViewItem()
		{
			// A missing value, or anything that is not an IFavorite[], starts the history empty.
			object obj = ExtensionsHelper.getConfigurationProvider().loadObject(RecentLocationsHistoryKey);
			_recentLocationsHistory = ((!(obj is IFavorite[])) ? new IFavorite[0] : ((IFavorite[])obj));
		}

		[LineNumberTable(108)]
		public override ViewItemType getType()
		{
			return ViewItemType.RecentLocations;
		}

		[LineNumberTable(new byte[] {159, 124, 162, 109, 63, 9})]
		public static IFavorite[] getRecentLocationsHistory()
		{
			lock (_instance)
			{
				// The limit uses integer division, so a count of 20 gives 10 and a count of 7
				// gives 3.
				IFavorite[] result = (IFavorite[])(object)JColl.retain((object[])_recentLocationsHistory, ((BaseConfigurationElement)NavigationConfiguration.RecentItemsCount).getInt() / 2);
				return result;
			}
		}

		/// <summary>
		/// Returns no items unless a social site exists, Teams support is not switched off, and the
		/// server is an Office 365 social server. When refresh is true, it is passed on to the
		/// token check and to the library fetch.
		/// </summary>
		[LineNumberTable(new byte[] {159, 106, 97, 67, 108, 124, 136, 103, 127, 4})]
		private static ViewItem[] getGraphRecents(bool refresh)
		{
			ContentSite socialSite = UserProfileHelper.getSocialSite(UserProfileHelper.CacheRefreshLevel.None);
			if (socialSite == null || ((BaseConfigurationElement)Office365Configuration.SupportMicrosoftTeams).isFalse() || !TeamsHelper.is365SocialServer().booleanValue())
			{
				return new ViewItem[0];
			}
			Office365GroupsHelper.validateGraphRefreshToken(refresh);
			ContentChanges children = ((global::com.daltedor.contentlibrary.Folder)socialSite.getLibrary("site.RecentDocuemntsLibraryId")).getChildren((global::com.daltedor.social.QueryArguments)null, refresh ? ChangeRefreshType.Refresh : ChangeRefreshType.None, (global::com.daltedor.contentlibrary.ContentTaskProgress)null);
			// Only the updated nodes of the library's change set become view items.
			return ViewItem.createViewItems(children.getUpdatedNodes(), UserProfileHelper.getSocialServerConfiguration());
		}

		/// <summary>
		/// Runs before any static member is used, so _instance is set before the methods above lock
		/// on it.
		/// </summary>
		[LineNumberTable(new byte[] {159, 130, 167, 11})]
		static RecentLocationsViewItem()
		{
			RecentLocationsViewItem._instance = new RecentLocationsViewItem();
		}

		[LineNumberTable(82)]
		public override bool canRefresh()
		{
			return true;
		}

		[LineNumberTable(87)]
		public override string getName()
		{
			return SideBarMessages.RecentTitle;
		}

		[LineNumberTable(92)]
		public override string getFullUrl()
		{
			return "";
		}

		[LineNumberTable(96)]
		public override string getTaskName()
		{
			return "";
		}

		[LineNumberTable(100)]
		public override IFavorite.FavoriteType getFavoriteType()
		{
			return IFavorite.FavoriteType.RECENT_LOCATIONS;
		}

		[LineNumberTable(104)]
		protected internal override int protectedHashCode()
		{
			// Every instance hashes by its type, and getId and getPathKey return fixed values, so
			// this node's identity never depends on its contents.
			return getType().hashCode();
		}

		[LineNumberTable(112)]
		public override string getId()
		{
			return "recent";
		}

		[LineNumberTable(116)]
		public override Image getImage(ImgType type)
		{
			return FabricImages.HC_16_Browse.getImage(24, type);
		}

		[LineNumberTable(120)]
		public override string getAccessUrl()
		{
			return "";
		}

		[LineNumberTable(124)]
		public override object getPathKey()
		{
			return "/recent";
		}

		/// <summary>
		/// getCountPref and getMaxCount are the ManageableItemCount values that
		/// provideSetItemsCount reads.
		/// </summary>
		[LineNumberTable(129)]
		public virtual NavigationConfiguration getCountPref()
		{
			return NavigationConfiguration.RecentItemsCount;
		}

		[LineNumberTable(133)]
		public virtual int getMaxCount()
		{
			return (((BaseConfigurationElement)NavigationConfiguration.RecentItemsCountMax).getInt());
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static RecentLocationsViewItem instance {[HideFromJava] get => _instance; }

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		[ActionInformation(type = ActionInformation.ActionType.__Enum.Update)]
		internal class SetItemsCountAction : DocumentsViewerAction.SingleColumnAction, global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction.Sub, global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction, global::org.eclipse.jface.action.IAction
		{
			[Modifiers(Modifiers.Final)]
			internal NavigationConfiguration _countPref;

			/// <summary>
			/// The action's text is the number itself, for example "15". The choice equal to the
			/// current setting gets a confirmation icon.
			/// </summary>
			[LineNumberTable(new byte[] {159, 99, 130, 127, 1, 104, 109, 111, 120})]
			public SetItemsCountAction(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, NavigationConfiguration countPref, int size, BaseViewItem item)
				: base(sidebar, java.lang.Integer.toString(size), "top", new BaseViewItem[1] { item })
			{
				_countPref = countPref;
				trackAttribute(ActionInformation.ActionAttribute.UPDATE);
				if (size == ((BaseConfigurationElement)_countPref).getInt())
				{
					setImageDescriptor(FabricImages.HC_16_ArrowConfirmationPositive16.getDescriptor(ImgType.General));
				}
			}

			[LineNumberTable(new byte[] {159, 97, 162, 118, 114, 119})]
			[Throws(new string[] { "java.lang.Throwable" })]
			protected internal override void doRun()
			{
				// The item is marked for refresh before the setting changes. The setting is then
				// written from the action text, and finally the viewer refreshes that one item.
				getContentProvider().markForRefresh(_items[0], true);
				((BaseConfigurationElement)_countPref).setValue(getText());
				((ColumnViewer)_viewer).refresh((object)_items[0], false);
			}

			[LineNumberTable(190)]
			public override string getMenuGroup()
			{
				return "top";
			}

			[LineNumberTable(195)]
			public virtual string getSubMenuDisplayName()
			{
				return SideBarMessages.RecentLocationsConfigure;
			}

			[LineNumberTable(200)]
			public virtual ImageDescriptor getSubMenuDescriptor()
			{
				return FabricImages.HC_16_SettingsGear16.getDescriptor(ImgType.General);
			}

			[LineNumberTable(205)]
			protected internal override bool isEnabled(BaseViewItem[] items)
			{
				return true;
			}

			/// <summary>
			/// These explicit IAction members forward to the implementations the action inherits.
			/// </summary>
			void IAction.addPropertyChangeListener(IPropertyChangeListener a) => ((AbstractAction)this).addPropertyChangeListener(a);

			int IAction.getAccelerator() => this.getAccelerator();

			string IAction.getActionDefinitionId() => this.getActionDefinitionId();

			string IAction.getDescription() => this.getDescription();

			ImageDescriptor IAction.getDisabledImageDescriptor() => this.getDisabledImageDescriptor();

			HelpListener IAction.getHelpListener() => this.getHelpListener();

			ImageDescriptor IAction.getHoverImageDescriptor() => this.getHoverImageDescriptor();

			string IAction.getId() => this.getId();

			ImageDescriptor IAction.getImageDescriptor() => this.getImageDescriptor();

			IMenuCreator IAction.getMenuCreator() => this.getMenuCreator();

			int IAction.getStyle() => this.getStyle();

			string IAction.getText() => this.getText();

			string IAction.getToolTipText() => this.getToolTipText();

			bool IAction.isChecked() => this.isChecked();

			bool IAction.isHandled() => this.isHandled();

			void IAction.removePropertyChangeListener(IPropertyChangeListener a) => ((AbstractAction)this).removePropertyChangeListener(a);

			void IAction.setActionDefinitionId(string a) => this.setActionDefinitionId(a);

			void IAction.setChecked(bool a) => this.setChecked(a);

			void IAction.setDescription(string a) => this.setDescription(a);

			void IAction.setDisabledImageDescriptor(ImageDescriptor a) => base.setDisabledImageDescriptor(a);

			void IAction.setEnabled(bool a) => this.setEnabled(a);

			void IAction.setHelpListener(HelpListener a) => this.setHelpListener(a);

			void IAction.setHoverImageDescriptor(ImageDescriptor a) => this.setHoverImageDescriptor(a);

			void IAction.setId(string a) => this.setId(a);

			void IAction.setImageDescriptor(ImageDescriptor a) => this.setImageDescriptor(a);

			void IAction.setMenuCreator(IMenuCreator a) => this.setMenuCreator(a);

			void IAction.setText(string a) => this.setText(a);

			void IAction.setToolTipText(string a) => this.setToolTipText(a);

			void IAction.setAccelerator(int a) => this.setAccelerator(a);
		}
	}
}
