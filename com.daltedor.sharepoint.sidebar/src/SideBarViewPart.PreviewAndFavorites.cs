using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using java.lang;
using java.util;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.jface.util;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.ui.part;
using System.Runtime.CompilerServices;
using List = java.util.List;

namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : ViewPart
	{
		public partial class DocumentPreviewHandler : Object, SendCommandOperation.Listener
		{
			[LineNumberTable(new byte[]
			{
				154,
				87,
				130,
				104
			})]
			public virtual void setItem(DocumentItem item)
			{
				_item = item;
			}

			[LineNumberTable(new byte[]
			{
				154,
				85,
				66,
				101,
				127,
				15,
				142,
				127,
				15,
				142
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void command(string commandName, string[] commandArgs)
			{
				string b = commandArgs[0];
				// A command is acted on only if its first argument matches the preview URL of the
				// current item. This drops replies for a document that is no longer selected. A
				// null argument is treated as empty, so it never matches a non-empty URL.
				if (String.instancehelper_equals("OpenInOutlook", commandName) && _item != null && String.instancehelper_equals(JTextUtil.nullToEmpty(b), _item.getPreviewUrl()))
				{
					// The operation is started through asyncExec so that it runs on the UI thread,
					// not on the thread that delivered the command.
					JUIUtil.asyncExec(new DocumentPreviewHandler.OpenInOutlookRunnable(this));
				}
				else
				{
					if (String.instancehelper_equals("CreatePreview", commandName) && _item != null && String.instancehelper_equals(JTextUtil.nullToEmpty(b), _item.getPreviewUrl()))
					{
						JUIUtil.asyncExec(new DocumentPreviewHandler.CreatePreviewRunnable(this));
					}
				}
			}

			[SpecialName]
			[InnerClass(null, 0)]
			[EnclosingMethod(null, "command", "(Ljava.lang.String;[Ljava.lang.String;)V")]
			internal class OpenInOutlookRunnable : Object, Runnable
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal DocumentPreviewHandler _handler;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					232,
					180,
					229
				})]
				internal OpenInOutlookRunnable(DocumentPreviewHandler sbvpdph)
				{
					_handler = sbvpdph;
				}

				[LineNumberTable(5351)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void run()
				{
					new OpenDocumentOperation(DocumentPreviewHandler.accessSideBar(_handler), DocumentPreviewHandler.accessItem(_handler)).start();
				}
			}

			[SpecialName]
			[InnerClass(null, 0)]
			[EnclosingMethod(null, "command", "(Ljava.lang.String;[Ljava.lang.String;)V")]
			internal class CreatePreviewRunnable : Object, Runnable
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal DocumentPreviewHandler _handler;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					232,
					180,
					232
				})]
				internal CreatePreviewRunnable(DocumentPreviewHandler sbvpdph)
				{
					_handler = sbvpdph;
				}

				[LineNumberTable(5354)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void run()
				{
					new CreatePreviewOperation(DocumentPreviewHandler.accessSideBar(_handler), DocumentPreviewHandler.accessItem(_handler)).start();
				}
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class EmptyWindowsMessageListener : WindowsMessageListener
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void ClassInit()
			{
			}

			[LineNumberTable(3489)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EmptyWindowsMessageListener()
			{
			}

			[LineNumberTable(3494)]
			public override void startListening()
			{
			}

			[LineNumberTable(3498)]
			public override void startMainListener()
			{
			}

			[LineNumberTable(3502)]
			public override string sendToOutlook(string msg, params object[] arguments)
			{
				return "";
			}

			[LineNumberTable(3507)]
			public override string getListenerId()
			{
				return "";
			}

			[LineNumberTable(3512)]
			protected internal override void disposeInternal()
			{
			}
		}

		[InnerClass(null, Modifiers.Private)]
		internal class Executor : Object
		{
			[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/SideBarViewPart$Executor$ExecutionItem;>;")]
			private Map _map;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal SideBarViewPart _owner;

			[LineNumberTable(new byte[]
			{
				156,
				145,
				130,
				40,
				137,
				108,
				114,
				106,
				117,
				188,
				255,
				6,
				58,
				236,
				72
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Executor(SideBarViewPart sbvp, ViewItem[] items)
			{
				_owner = sbvp;
				_map = new HashMap();
				ViewItem[] array = items;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					ViewItem viewItem = array[i];
					ContentLibrary library = viewItem.getLibrary();
					// Items are grouped by the library's access URL, so one removeItems call is
					// made per library. Libraries with the same access URL share one group, and
					// the first library object seen for that URL is the one used.
					if (!_map.containsKey(library.getAccessUrl()))
					{
						_map.put(library.getAccessUrl(), new ExecutionItem(this, library));
					}
					((ExecutionItem)_map.@get(library.getAccessUrl())).Items.@add(viewItem);
				}
			}

			[LineNumberTable(new byte[]
			{
				156,
				141,
				66,
				99,
				127,
				1,
				104,
				126,
				39,
				135,
				105,
				227,
				59,
				233,
				73
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual BatchResult Delete()
			{
				// Returns null when no items were given. Otherwise it returns the result of the
				// last library processed.
				BatchResult batchResult = null;
				Iterator enumerator = _map.values().iterator();
				while (enumerator.hasNext())
				{
					ExecutionItem executionItem = (ExecutionItem)enumerator.next();
					List items = executionItem.Items;
					// The false flag and a progress adapter with no monitor are passed through as
					// they are. Progress is not shown to anyone here.
					batchResult = executionItem.Library.removeItems(ViewItem.toContentNodes((ViewItem[])items.toArray((object[])new ViewItem[0])), false, (ContentTaskProgress)new ProgressMonitorAdapter(null));
					if (!batchResult.isSuccess())
					{
						return batchResult;
					}
				}
				return batchResult;
			}

			[InnerClass(null, Modifiers.Private)]
			internal class ExecutionItem : Object
			{
				[Modifiers(Modifiers.Public | Modifiers.Final)]
				public ContentLibrary Library;

				[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
				[Modifiers(Modifiers.Public | Modifiers.Final)]
				public List Items;

				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal Executor _executor;

				[LineNumberTable(new byte[]
				{
					156,
					147,
					98,
					40,
					137,
					104,
					108
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal ExecutionItem(Executor sbvpe, ContentLibrary lib)
				{
					_executor = sbvpe;
					Library = lib;
					Items = new ArrayList();
				}
			}
		}

		[InnerClass(null, Modifiers.Private)]
		[Implements(new string[]
		{
			"com.daltedor.sharepoint.sidebar.internal.actions.ISubActions"
		})]
		internal class FavoritesFolderSubMenuAction : Object, ISubActions, IAction
		{
			private ProvisionedFavoriteFolder _folder;

			private FavoritesMenuActionsProvider _provider;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal SideBarViewPart _owner;

			[LineNumberTable(new byte[]
			{
				155,
				66,
				130,
				40,
				137,
				104,
				115
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FavoritesFolderSubMenuAction(SideBarViewPart sbvp, ProvisionedFavoriteFolder folder)
			{
				_owner = sbvp;
				_folder = folder;
				// Each folder entry gets its own provider scoped to that folder. Because of this,
				// the location-specific entries added for the root do not appear inside submenus.
				_provider = new FavoritesMenuActionsProvider(sbvp, _folder);
			}

			[LineNumberTable(4409)]
			public virtual void addPropertyChangeListener(IPropertyChangeListener listener)
			{
			}

			[LineNumberTable(4413)]
			public virtual int getAccelerator()
			{
				return 0;
			}

			[LineNumberTable(4418)]
			public virtual string getActionDefinitionId()
			{
				return null;
			}

			[LineNumberTable(4423)]
			public virtual string getDescription()
			{
				return null;
			}

			[LineNumberTable(4428)]
			public virtual ImageDescriptor getDisabledImageDescriptor()
			{
				return null;
			}

			[LineNumberTable(4433)]
			public virtual HelpListener getHelpListener()
			{
				return null;
			}

			[LineNumberTable(4438)]
			public virtual ImageDescriptor getHoverImageDescriptor()
			{
				return null;
			}

			[LineNumberTable(4443)]
			public virtual string getId()
			{
				return null;
			}

			[LineNumberTable(4448)]
			public virtual ImageDescriptor getImageDescriptor()
			{
				return null;
			}

			[LineNumberTable(4453)]
			public virtual IMenuCreator getMenuCreator()
			{
				return null;
			}

			[LineNumberTable(4458)]
			public virtual int getStyle()
			{
				return 0;
			}

			[LineNumberTable(4463)]
			public virtual string getToolTipText()
			{
				return null;
			}

			[LineNumberTable(4468)]
			public virtual bool isChecked()
			{
				return false;
			}

			[LineNumberTable(4473)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool isEnabled()
			{
				// A folder with no children is shown disabled, so an empty submenu cannot be
				// opened.
				return _folder.getChildren().Length > 0;
			}

			[LineNumberTable(4478)]
			public virtual bool isHandled()
			{
				return true;
			}

			[LineNumberTable(4483)]
			public virtual void removePropertyChangeListener(IPropertyChangeListener listener)
			{
			}

			[LineNumberTable(4487)]
			public virtual void run()
			{
			}

			[LineNumberTable(4491)]
			public virtual void runWithEvent(Event @event)
			{
			}

			[LineNumberTable(4495)]
			public virtual void setActionDefinitionId(string id)
			{
			}

			[LineNumberTable(4499)]
			public virtual void setChecked(bool @checked)
			{
			}

			[LineNumberTable(4503)]
			public virtual void setDescription(string text)
			{
			}

			[LineNumberTable(4507)]
			public virtual void setDisabledImageDescriptor(ImageDescriptor newImage)
			{
			}

			[LineNumberTable(4511)]
			public virtual void setEnabled(bool enabled)
			{
			}

			[LineNumberTable(4515)]
			public virtual void setHelpListener(HelpListener listener)
			{
			}

			[LineNumberTable(4519)]
			public virtual void setHoverImageDescriptor(ImageDescriptor newImage)
			{
			}

			[LineNumberTable(4523)]
			public virtual void setId(string id)
			{
			}

			[LineNumberTable(4527)]
			public virtual void setImageDescriptor(ImageDescriptor newImage)
			{
			}

			[LineNumberTable(4531)]
			public virtual void setMenuCreator(IMenuCreator creator)
			{
			}

			[LineNumberTable(4535)]
			public virtual void setText(string text)
			{
			}

			[LineNumberTable(4539)]
			public virtual void setToolTipText(string text)
			{
			}

			[LineNumberTable(4543)]
			public virtual void setAccelerator(int keycode)
			{
			}

			[LineNumberTable(4547)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getText()
			{
				return _folder.getFolderName();
			}

			[LineNumberTable(4552)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Image getImage()
			{
				return FabricImages.materials_folder_svg.getImage();
			}

			[LineNumberTable(4557)]
			public virtual DropMenuSingleButtonActionBase.IActionsProvider getActionsProvider()
			{
				return _provider;
			}
		}

		[InnerClass(null, Modifiers.Private)]
		[Implements(new string[]
		{
			"com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase$IActionsProvider"
		})]
		internal class FavoritesMenuActionsProvider : Object, DropMenuSingleButtonActionBase.IActionsProvider
		{
			private ProvisionedFavoriteFolder _folder;

			[Signature("Ljava/util/List<Ljava/lang/Integer;>;")]
			private List _separatorIndexes;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal SideBarViewPart _owner;

			[LineNumberTable(new byte[]
			{
				155,
				25,
				130,
				40,
				233,
				74,
				236,
				56,
				109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FavoritesMenuActionsProvider(SideBarViewPart sbvp)
			{
				_owner = sbvp;
				_separatorIndexes = new ArrayList();
				// Without a folder argument, the provider lists the favorites root.
				_folder = sbvp.getFavoritesRoot();
			}

			[LineNumberTable(new byte[]
			{
				155,
				24,
				162,
				40,
				233,
				69,
				236,
				61,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FavoritesMenuActionsProvider(SideBarViewPart sbvp, ProvisionedFavoriteFolder folder)
			{
				_owner = sbvp;
				_separatorIndexes = new ArrayList();
				_folder = folder;
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			[LineNumberTable(4561)]
			internal static SideBarViewPart getOwner(FavoritesMenuActionsProvider sbvpfmap)
			{
				return sbvpfmap._owner;
			}

			[LineNumberTable(new byte[]
			{
				155,
				10,
				98,
				111,
				122,
				113,
				137,
				105,
				111,
				159,
				5,
				137,
				249,
				55,
				236,
				76
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Ljava/util/ArrayList<Lorg/eclipse/jface/action/IAction;>;[Lcom/daltedor/sharepoint/sidebar/favorites/CachedProvisionedListItem;)V")]
			private void addFavoritesActions(ArrayList actions, CachedProvisionedListItem[] favs)
			{
				// The separator index points at the last action added before the favorites, so the
				// separator falls between the command entries and the favorites list. No separator
				// is recorded when either side is empty.
				if (actions.size() > 0 && favs.Length > 0)
				{
					_separatorIndexes.@add(Integer.valueOf(actions.size() - 1));
				}
				CachedProvisionedListItem[] array = favs;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					CachedProvisionedListItem cachedProvisionedListItem = array[i];
					// Children that are neither favorites nor folders are skipped without adding
					// an entry.
					if (cachedProvisionedListItem is IFavorite)
					{
						IFavorite favorite = (IFavorite)cachedProvisionedListItem;
						// Titles are escaped before being used as menu text, so characters that
						// are special in menu labels appear literally.
						string text = JTextUtil.escapeUI(favorite.getTitle());
						ArrayList arrayList = actions;
						NavigateToFavorite.ClassInit();
						arrayList.@add(new NavigateToFavorite(_owner, favorite, null, text).createAction());
					}
					else
					{
						if (cachedProvisionedListItem is ProvisionedFavoriteFolder)
						{
							actions.@add(new FavoritesFolderSubMenuAction(_owner, (ProvisionedFavoriteFolder)cachedProvisionedListItem));
						}
					}
				}
			}

			[LineNumberTable(4579)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Integer[] getSeparatorIndexes()
			{
				return (Integer[])_separatorIndexes.toArray((object[])new Integer[0]);
			}

			[LineNumberTable(new byte[]
			{
				155,
				20,
				66,
				108,
				109,
				103,
				125,
				115,
				100,
				127,
				17,
				158,
				119,
				121,
				108,
				104,
				104,
				114,
				105,
				115,
				17,
				163,
				241,
				71,
				116,
				153,
				100,
				121,
				106,
				202,
				115
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual IAction[] provideActions()
			{
				// Separator indexes are rebuilt on every call. Otherwise indexes from an earlier
				// menu build would pile up.
				_separatorIndexes = new ArrayList();
				IFavorite currentLocationFavorite = _owner.getCurrentLocationFavorite();
				ArrayList arrayList = new ArrayList();
				// Create, edit, follow and delete entries only appear in the menu built for the
				// favorites root and only when there is a current location. Submenus built for
				// nested folders show just their children.
				if (currentLocationFavorite != null && _folder == SideBarViewPart.accessFavoriteRoot(_owner))
				{
					IFavorite favorite = SideBarViewPart.accessFavoriteList(_owner).find(currentLocationFavorite);
					if (favorite == null)
					{
						// Offering "create favorite" needs a usable location: navigation must not
						// have failed and the view must not be showing offline content.
						if (!SideBarViewPart.accessModel(_owner).getNavigationContent().isNavigationFailed() && !SideBarViewPart.accessModel(_owner).isOfflineCurrent())
						{
							ArrayList arrayList2 = arrayList;
							EditFavoriteAction.Create.ClassInit();
							arrayList2.@add(new EditFavoriteAction.Create(_owner, currentLocationFavorite));
						}
					}
					else
					{
						// Edit, follow/unfollow and delete all depend on canEdit, so a favorite
						// that cannot be edited gets none of them, even if canDelete would allow
						// deletion.
						if (SideBarViewPart.accessFavoriteList(_owner).canEdit(favorite))
						{
							ArrayList arrayList3 = arrayList;
							EditFavoriteAction.ClassInit();
							arrayList3.@add(new EditFavoriteAction(_owner, favorite));
							if (Favorite.followed(favorite))
							{
								favorite.getType();
								ContentLibraryListType listType = favorite.getListType();
								bool isList = listType != null && listType != ContentLibraryListType.DocumentLibrary;
								// The label depends on two flags, whether the favorite is
								// currently followed and whether it is a list rather than a
								// document library. A null list type counts as a document library.
								string text = (!favorite.isFollow()) ? ((!isList) ? SideBarMessages.FollowLibraryUpdates : SideBarMessages.FollowListUpdates) : ((!isList) ? SideBarMessages.UnfollowLibraryUpdates : SideBarMessages.UnfollowListUpdates);
								arrayList.@add(new FavoritesMenuActionsProvider.FollowToggleAction(this, text, favorite));
							}
							if (SideBarViewPart.accessFavoriteList(_owner).canDelete(favorite))
							{
								ArrayList arrayList4 = arrayList;
								arrayList4.@add(new DeleteFavoritesAction(_owner, favorite));
							}
						}
					}
					// The drop-folder entry depends only on the favorite existing, not on edit
					// rights. It is added only when the action reports itself enabled.
					if (favorite != null)
					{
						FavoriteRunOutlookDropFolderNow favoriteRunOutlookDropFolderNow = new FavoriteRunOutlookDropFolderNow(_owner, new FavoriteViewItem(favorite));
						if (favoriteRunOutlookDropFolderNow.isEnabled())
						{
							arrayList.@add(favoriteRunOutlookDropFolderNow);
						}
					}
				}
				// Favorites and folders always come after the command entries. This order is what
				// the separator index depends on.
				addFavoritesActions(arrayList, _folder.getChildren());
				return (IAction[])arrayList.toArray((object[])new IAction[0]);
			}

			[SpecialName]
			[InnerClass(null, 0)]
			[EnclosingMethod(null, "provideActions", "()[Lorg.eclipse.jface.action.IAction;")]
			internal class FollowToggleAction : Action
			{
				/// <summary>
				/// Holds the provider only so it can reach the owning view when run.
				/// </summary>
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal SideBarViewPart.FavoritesMenuActionsProvider _provider;

				[Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Private)]
				private IFavorite _favorite;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					239,
					177,
					249
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal FollowToggleAction(SideBarViewPart.FavoritesMenuActionsProvider sbvpfmap, string a, IFavorite @if) : base(a)
				{
					_provider = sbvpfmap;
					_favorite = @if;
				}

				[LineNumberTable(new byte[]
				{
					155,
					15,
					66,
					127,
					6,
					121
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public override void run()
				{
					// Unfollowing is always allowed. Following first has to pass the follow-limit
					// check, which is given the dialogs shell. If the check fails, the follow
					// state stays as it is.
					if (_favorite.isFollow() || AddToFavoritesDialog.checkFollowLimit(SideBarViewPart.FavoritesMenuActionsProvider.getOwner(_provider).getDialogsShell()))
					{
						SideBarViewPart.FavoritesMenuActionsProvider.getOwner(_provider).changeFollowFavorite(_favorite);
					}
				}
			}
		}

		public partial class FavoritesMenuListener : ActionsProviderMenuListener
		{
			internal IMenuManager _mgr;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal SideBarViewPart _owner;
		}
	}
}
