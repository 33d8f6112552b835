/*
 * Supplies the sidebar's home tree to a DocumentsViewer: recent locations, favorites, SharePoint
 * sites, Office 365 teams and OneDrive. getChildren answers favorite folders and the root
 * directly. Elements matched by defferedItem are handed to the DeferredTreeContentManager, which
 * runs fetchDeferredChildren in a background job; that method returns rows through a collector and
 * reaches the UI thread via JUIUtil.syncExec and asyncExec. The constructor subscribes to
 * favorites, social-server and registered-sites changes on the UI thread. It also registers a
 * Listener that re-expands rows from the saved expansion state as they reappear. After each tree
 * change, every top-level row gets a right-aligned "more actions" label that opens the tree's
 * context menu.
 */
using ca.beq.util.win32.registry;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.common.ui;
using com.daltedor.common.ui.widgets;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.preferences;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using com.daltedor.utils;
using org.eclipse.core.net;
using org.eclipse.core.runtime.jobs;
using org.eclipse.jface.viewers;
using org.eclipse.ui.progress;
using org.eclipse.swt;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar.services;
using org.eclipse.core.runtime;
using org.eclipse.swt.browser;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.plugin;
using System;
using System.Runtime.CompilerServices;
using java.util;
using List = java.util.List;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.model
{


	public class AllFavoritesSidebarTableProvider : SidebarTableContentProvider.BaseSingleColumnTreeProvider, IFavoritesEventListener
	{

		/// <summary>
		/// Logger named after the Java class name of this type.
		/// </summary>
		private static Logger Log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(AllFavoritesSidebarTableProvider).TypeHandle).getName());

		/// <summary>
		/// Data key under which each top-level TreeItem keeps its TreeEditor. MoreActionsDecorator
		/// reads it so a row never gets a second label, and handleTreeChange reads it to re-layout
		/// the labels.
		/// </summary>
		private const string EditorKey = "Editor";

		/// <summary>
		/// One shared transformer that turns an ISiteConfiguration into a row item. getChildren and
		/// fetchDeferredChildren both use it.
		/// </summary>
		private static Transformer siteConfigCreator = new AllFavoritesSidebarTableProvider.SiteConfigCreator();

		/// <summary>
		/// Cached view children of the favorites root, read by getChildren for AllFavoritesRootItem
		/// and by getTopLevelChildren. It is reloaded by refreshFavorites and whenever
		/// getFolderViewItem is asked for the root folder.
		/// </summary>
		private Collection _children;
		private Shell _parentShell;
		/// <summary>
		/// Rows that were expanded when the provider was built. The Listener removes each entry as
		/// its row is re-added, so each row is re-expanded at most once.
		/// </summary>
		private Set _currentExpansion;
		/// <summary>
		/// Reads the favorites root once and passes it to the Listener. The three tracker
		/// subscriptions use ListenerInvoker.UISyncInvoke so their callbacks run on the UI thread,
		/// and their handles go to forDisposal.
		/// </summary>
		public AllFavoritesSidebarTableProvider(NavigationContent navContent, DocumentsViewer viewer, Shell parentShell) :base( navContent, viewer)
		{
 
			_parentShell = parentShell;
			ProvisionedFavoriteFolder pff = ExtensionsHelper.getConfigurationProvider().getFavoritesRoot();
			_children = pff.getViewChildren();
			_currentExpansion = collectItems(navContent.getCurrentCursorExpanded());
			forDisposal(pff.addListener(ListenerInvoker.UISyncInvoke, this));
			forDisposal(SocialServerTracker.addListener(ListenerInvoker.UISyncInvoke, new AllFavoritesSidebarTableProvider.SocialServerChangeListener(this)));
			forDisposal(RegisteredSitesTracker.addRegisteredSitesListener(ListenerInvoker.UISyncInvoke, new AllFavoritesSidebarTableProvider.RegisteredSitesChangeListener(this)));
			((DocumentsViewer)viewer).addListener(new AllFavoritesSidebarTableProvider.Listener(this, pff));
		}

		/// <summary>
		/// Accepts TreePath entries, keeping the last segment when it is a BaseViewItem, and string
		/// keys resolved through getItemByKey. Other entries and unresolved keys are dropped, and
		/// null input yields an empty set. Example: ["/favorites", TreePath(a, b)] gives
		/// {AllFavoritesRootItem.instance, b}.
		/// </summary>
		private Set collectItems(Object[] itemPaths)
		{
			itemPaths = itemPaths == null ? new Object[0] : itemPaths;
			Set items = new HashSet(itemPaths.Length);
			foreach(Object itemPath in itemPaths)
			{
				if (itemPath is TreePath)
				{
					TreePath path = (TreePath)itemPath;
					if (path.getLastSegment() is BaseViewItem)
					{
						items.add((BaseViewItem)path.getLastSegment());
					}
				}
				else if (itemPath is string)
				{
					BaseViewItem item = getItemByKey(itemPath);
					if(item != null)
					{
						items.add(item);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Inverse of getPathKey for the fixed root rows, so saved string keys map back to live
		/// items. Any other key goes to the base lookup.
		/// </summary>
		public override BaseViewItem getItemByKey(Object key)
		{
			if (java.lang.String.instancehelper_equals("/favorites", key))
			{
				return AllFavoritesRootItem.instance;
			}
			else if (java.lang.String.instancehelper_equals("/teams", key))
			{
				return AllOffice365TeamsViewItem.instance;
			}
			else if (java.lang.String.instancehelper_equals("/sharepoint", key))
			{
				return AllSharePointSitesViewItem.instance;
			}
			else if (java.lang.String.instancehelper_equals("/recent", key))
			{
				return RecentLocationsViewItem.instance;
			}
			else if (java.lang.String.instancehelper_equals("/onedrive", key) && SiteHelper.getMySiteConfiguration() != null)
			{
				return new OneDriveViewItem(SiteHelper.getMySiteConfiguration(), true);
			}

			return base.getItemByKey(key);
		}

		/// <summary>
		/// Refreshes only the teams subtree, not the whole viewer.
		/// </summary>
		protected internal override void refreshTeams()
		{
			((DocumentsViewer)viewer).refresh(AllOffice365TeamsViewItem.instance, false);
		}

		/// <summary>
		/// Element types whose children come from the deferred manager in getChildren, rather than
		/// being built inline.
		/// </summary>
		private bool defferedItem(Object element)
		{
			return (element is FavoriteViewItem || element is AllOffice365TeamsViewItem
			|| element is ViewItem || element is RecentLocationsViewItem || element is SiteConfigViewItem) ? true : false;
		}

		/// <summary>
		/// True for the all-favorites location, given either as an AllFavoritesViewItem or as a
		/// NavigationContent flagged as that location.
		/// </summary>
		private bool isRootLocation(Object element)
		{
			return (element is AllFavoritesViewItem
			|| (element is NavigationContent && ((NavigationContent)element).isAllFavoritesLocation())) ? true : false;
		}

		/// <summary>
		/// Appends the fixed root rows in this order: recent, favorites, SharePoint sites, then
		/// teams only if canShowTeams allows it, and OneDrive only when a my-site configuration
		/// exists.
		/// </summary>
		private void addRootItems(List res)
		{
			res.add(RecentLocationsViewItem.instance);
			res.add(AllFavoritesRootItem.instance);
			res.add(AllSharePointSitesViewItem.instance);
			if (Office365TeamViewItem.canShowTeams())
			{
				res.add(AllOffice365TeamsViewItem.instance);
			}
			if (SiteHelper.getMySiteConfiguration() != null)
			{
				res.add(new OneDriveViewItem(SiteHelper.getMySiteConfiguration(), true));
			}
		}

		/// <summary>
		/// Depth-first search of the cached favorites tree for the first folder row whose name
		/// equals the folder's name, ignoring case. Returns null when none matches. Example: for
		/// "Reports" nested under "Work", the top-level "Work" does not match, so the search
		/// recurses into Work's children and returns the "Reports" row.
		/// </summary>
		private BaseViewItem getFolderViewItem(FavoritesFolderViewItem parent, ProvisionedFavoriteFolder folder)
		{
			if (folder.equals(ExtensionsHelper.getConfigurationProvider().getFavoritesRoot()))
			{
				// Asking for the root also reloads _children, so the root row's next getChildren
				// sees the current favorites.
				_children = ExtensionsHelper.getConfigurationProvider().getFavoritesRoot().getViewChildren();
				return AllFavoritesRootItem.instance;
			}
			// With parent null the search starts from the cached top level; otherwise it starts
			// from that folder row's children.
			Iterator iter = (parent != null ? parent.getChildren() : _children).iterator();
			while (iter.hasNext())
			{
				BaseViewItem item = (BaseViewItem)iter.next();
				if (item is FavoritesFolderViewItem)
				{
					if (java.lang.String.instancehelper_equalsIgnoreCase(((FavoritesFolderViewItem)item).getProvisionedFolder().getName(), folder.getName()))
					{
						return (FavoritesFolderViewItem)item;
					}
					else
					{
						BaseViewItem res = getFolderViewItem((FavoritesFolderViewItem)item, folder);
						if (res != null)
						{
							return res;
						}
					}
				}
			}
			return null;

		}

		/// <summary>
		/// Reloads the cached favorites before refreshing the given row, so a refresh of the root
		/// shows current children. Does nothing once the provider is disposed.
		/// </summary>
		private void refreshFavorites(Object element)
		{
			if (JUIUtil.notDisposed(this))
			{
				_children = ExtensionsHelper.getConfigurationProvider().getFavoritesRoot().getViewChildren();
				((DocumentsViewer)viewer).refresh(element, false);
			}
		}

		/// <summary>
		/// Favorite teams, each wrapped by the team transformer. refresh is passed through to the
		/// helper.
		/// </summary>
		protected internal override List fetchGroups(bool refresh)
		{
			return JColl.collect(FavoriteTeamsAndChannelsHelper.getFavoriteTeams(refresh), Office365TeamViewItem.getTeamTransformer());
		}

		/// <summary>
		/// Sites and folders are the items whose children fetchDeferredChildren loads through
		/// getSharePointChildren.
		/// </summary>
		protected internal virtual bool isContainer(BaseViewItem item)
		{
			return (SidebarTreeContentProvider.isSite(item) || SidebarTreeContentProvider.isFolder(item)) ? true : false;
		}

		/// <summary>
		/// Has two paths. When the item sets folder.TreeViewUseDefaultView and wraps a Folder, it
		/// returns the library's default view unsorted and unfiltered. Otherwise it loads a
		/// folders-only view, sorts it with MyTreeComparator, then filters it to folders and,
		/// unless the configuration hides subsites, sites.
		/// </summary>
		private java.util.List getSharePointChildren(ViewItem viewItem, bool refresh, QueryArguments extraArgs, IProgressMonitor monitor)
		{
			if (viewItem.isTrue("folder.TreeViewUseDefaultView") && viewItem.getContentNode() is Folder)
			{
				LibraryView view = viewItem.getLibrary().getViewFactory().getDefaultView((Folder)viewItem.getContentNode());
				return viewItem.fetchChildren(refresh, extraArgs, view, monitor);
			}
			java.util.List @out = viewItem.fetchChildren(refresh, extraArgs, SidebarTreeContentProvider.SelectBrowseLocationProvider.getFoldersOnlyView(viewItem), monitor);
			bool ignoreInnerTypeCompare = viewItem.isTrue("PROP_IGNORE_COMPARE_CHILDREN_TYPE");
			Collections.sort(@out, new AllFavoritesSidebarTableProvider.MyTreeComparator(this, ignoreInnerTypeCompare));
			bool hideSubSites = viewItem.getConfiguration().getSubSitesHidden();
			JColl.filter(@out, new AllFavoritesSidebarTableProvider.FoldersAndSitesFilter(this, hideSubSites));
			return @out;
		}

		/// <summary>
		/// Adds the "more actions" labels inside one JUIUtil.singleRedraw pass over the tree.
		/// </summary>
		private void decorateList()
		{

			JUIUtil.singleRedraw(tree, new AllFavoritesSidebarTableProvider.MoreActionsDecorator(this));
		}

		/// <summary>
		/// Gives each top-level tree row a clickable "more" label, placed at the row's right edge
		/// by a TreeEditor.
		/// </summary>
		class MoreActionsDecorator : java.lang.Object, IOnSingleRedraw
		{
			internal MoreActionsDecorator(AllFavoritesSidebarTableProvider afstp)
			{
				this.owner = afstp;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void onSetRedraw(org.eclipse.swt.widgets.Tree parent)
			{
				bool requiredLayout = false;
				// Only top-level rows are visited. Rows that already hold an editor are skipped,
				// so repeated calls decorate only new rows.
				foreach(org.eclipse.swt.widgets.TreeItem item in this.owner.tree.getItems())
				{
					if (item.getData(AllFavoritesSidebarTableProvider.EditorKey) != null)
					{
						continue;
					}
					requiredLayout = true;
					TreeEditor editor = new TreeEditor(this.owner.tree);
					// Both the editor and the label are tied to the row through ensureDisposed, so
					// they go away with it.
					JUIUtil.ensureDisposed(item, editor);
					item.setData(AllFavoritesSidebarTableProvider.EditorKey, editor);
					ClickableLabel label = new ClickableLabel(this.owner.tree, SWT.CENTER, 0, false);
					JUIUtil.setCssClassName(label, "Tree");
					label.setImage(FabricImages.more.getImage());
					label.setToolTipText(SideBarMessages.HomeTreeViewClickForMoreActions);
					label.addSelectionListener(new AllFavoritesSidebarTableProvider.MoreActionsDecorator.MoreActionsSelection(this, parent, item));
					editor.horizontalAlignment = SWT.RIGHT;
					// Minimum label width of 20 units, scaled by JUIUtil.scale.
					editor.minimumWidth = JUIUtil.scale(20);
					JUIUtil.ensureDisposed(item, label);
					editor.setEditor(label, item);

				}
				// Lays out the tree again only when at least one label was added in this pass.
				if (requiredLayout)
				{
					parent.layout(true, true);
				}
			}

			/// <summary>
			/// Overload for a plain Control; it casts to Tree and delegates.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void onSetRedraw(org.eclipse.swt.widgets.Control c)
			{
				this.onSetRedraw((org.eclipse.swt.widgets.Tree)c);
			}

			/// <summary>
			/// Click handler for one row's label.
			/// </summary>
			internal class MoreActionsSelection : SelectionAdapter
			{
				internal MoreActionsSelection(MoreActionsDecorator decorator, org.eclipse.swt.widgets.Tree t, org.eclipse.swt.widgets.TreeItem ti)
				{
					this.decorator = decorator;
					this.tree = t;
					this.treeItem = ti;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override void widgetSelected(SelectionEvent e)
				{
					// Selects the clicked row before showing the menu, so the menu's actions apply
					// to that row.
					this.tree.setSelection(new org.eclipse.swt.widgets.TreeItem[]
					{
						this.treeItem
					});
					this.tree.getMenu().setVisible(true);
				}

				internal MoreActionsDecorator decorator;

				private org.eclipse.swt.widgets.Tree tree;

				private org.eclipse.swt.widgets.TreeItem treeItem;
			}

			internal AllFavoritesSidebarTableProvider owner;
		}

		/// <summary>
		/// Refreshes the whole viewer when the social server changes, unless the tree is already
		/// disposed.
		/// </summary>
		class SocialServerChangeListener : SocialServerListener.Adapter
		{

			internal SocialServerChangeListener(AllFavoritesSidebarTableProvider afstp)
			{
				this.owner = afstp;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void onSocialServerChange(IProperties prms)
			{
				if (JUIUtil.notDisposed(this.owner.viewer.getTree()))
				{
					this.owner.viewer.refresh();
				}
			}

			internal AllFavoritesSidebarTableProvider owner;
		}

		/// <summary>
		/// Keeps the SharePoint sites row in step with registered sites.
		/// </summary>
		class RegisteredSitesChangeListener : java.lang.Object, RegisteredSitesListener
		{

			internal RegisteredSitesChangeListener(AllFavoritesSidebarTableProvider afstp)
			{
				this.owner = afstp;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void onSitesChnage(bool allowSync)
			{
				if (JUIUtil.notDisposed(this.owner.viewer.getTree()))
				{
					// The root shows its rows only while a site exists (getChildren), so the first site
					// added, or the last removed, refreshes the root too.
					if ((this.owner.viewer.getTree().getItemCount() == 0) == JColl.hasElements(this.owner.navContent.getModel().getSiteConfigurations()))
						this.owner.viewer.refresh();
					else
						((DocumentsViewer)this.owner.viewer).refresh(AllSharePointSitesViewItem.instance, false);
				}
			}

			internal AllFavoritesSidebarTableProvider owner;
		}

		/// <summary>
		/// Re-expands previously expanded rows as the viewer adds them.
		/// </summary>
		class Listener : java.lang.Object, DocumentsViewer.TreeContentChange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Listener(AllFavoritesSidebarTableProvider afstp, ProvisionedFavoriteFolder pff)
			{
				this.owner = afstp;
				this.favoritesRoot = pff;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void onContentChange(BaseViewItem[] addedItems)
			{
				if (JColl.hasElements(addedItems))
				{
					foreach(BaseViewItem addedItem in addedItems)
					{
						// Matches either the item itself or its path key. The removal means a row
						// is expanded again only the first time it comes back.
						if (this.owner._currentExpansion.remove(addedItem) || this.owner._currentExpansion.remove(this.owner.getPathKey(addedItem)))
						{
							// The favorites root is skipped while the favorites root reports
							// isNewRoot.
							if (!(addedItem is AllFavoritesRootItem) || !this.favoritesRoot.isNewRoot())
							{
								this.owner.viewer.rawExpandToLevel(addedItem, 1);
							}
						}
					}
				}
			}

			internal AllFavoritesSidebarTableProvider owner;

			private ProvisionedFavoriteFolder favoritesRoot;
		}

		/// <summary>
		/// Maps a site configuration to its row type. The OneDrive check comes first, then the
		/// "SharePointOffline" server type; every other configuration becomes a SiteConfigViewItem.
		/// </summary>
		class SiteConfigCreator : java.lang.Object, Transformer
		{
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual BaseViewItem transform(ISiteConfiguration val)
			{
				if (val.isAnyOneDriveSite())
				{
					return new OneDriveViewItem(val, false);
				}
				else if (java.lang.String.instancehelper_equals("SharePointOffline", val.getServerType()))
				{
					return new OfflineSiteViewItem(val);
				}
				return new SiteConfigViewItem(val);
			}

			/// <summary>
			/// Untyped Transformer entry point; any argument that is not an ISiteConfiguration
			/// fails the cast.
			/// </summary>
			public virtual object transform(object obj)
			{
				return this.transform((ISiteConfiguration)obj);
			}
		}

		/// <summary>
		/// A team row's path is [teams root, team]. Every other item uses the base path.
		/// </summary>
		public override TreePath getPath(BaseViewItem baseViewItem)
		{
			if (baseViewItem is Office365TeamViewItem)
			{
				return new TreePath(new Object[]
				{
                AllOffice365TeamsViewItem.instance,
				baseViewItem
				});
			}
			return base.getPath(baseViewItem);
		}

		/// <summary>
		/// Refreshes the teams row and reports the request as handled, whatever the teamId.
		/// </summary>
		protected internal override bool handleTeamRoot(string teamId)
		{
			refreshTeams();
			return true;
		}

		public override bool isHierarchical()
		{
			return true;
		}

		/// <summary>
		/// The branches are tried in order. A site row first gets editConfigIfNeeded with the
		/// parent shell. Deferred types then return the manager's current children, or an empty
		/// array when there is no manager. The remaining cases are built inline.
		/// </summary>
		public override Object[] getChildren(Object element)
		{
			ArrayList res = new ArrayList();
			if (element is SiteConfigViewItem)
			{
				((SiteConfigViewItem)element).editConfigIfNeeded(_parentShell);
			}
			if (defferedItem(element))
			{
				DeferredTreeContentManager dtcm = getDeferred();
				return dtcm == null ? new Object[0] : dtcm.getChildren(element);
			}
			// The root rows appear only while at least one site configuration exists. With none, a
			// root element falls to the branches below.
			if (isRootLocation(element) && JColl.hasElements(this.navContent.getModel().getSiteConfigurations()))
			{
				addRootItems(res);
			}
			else if (element is AllFavoritesRootItem)
			{
				res.addAll(_children);
				// With no favorites, a single placeholder row is shown in their place.
				if (JColl.isNullOrEmpty(_children))
				{
					res.add(new EmptyItemEntryViewItem(FabricImages.favoritesEmpty, SideBarMessages.NoFavoriteTooltip, SideBarMessages.NoFavoritesText));
				}
			}
			else if (element is FavoritesFolderViewItem)
			{
				res.addAll(((FavoritesFolderViewItem)element).getChildren());
			}
			else if (element is AllSharePointSitesViewItem)
			{
				// Persistent navigable site configurations are added first. The manager's children
				// follow, which fetchDeferredChildren fills in the background with followed sites
				// and the offline site.
				JColl.addAll((Collection)res, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.NavigablePersistentSites), AllFavoritesSidebarTableProvider.siteConfigCreator);
				JColl.addAll((Collection)res, this.getDeferred().getChildren(element));
			}
			return res.toArray(new Object[0]);
		}

		/// <summary>
		/// Fixed root rows followed by the cached favorites. _children is checked for null here.
		/// </summary>
		public override Collection getTopLevelChildren()
		{
			ArrayList res = new ArrayList();
			addRootItems(res);
			if (_children != null)
			{
				res.addAll(_children);
			}
			return res;
		}

		/// <summary>
		/// Updates the label of the row equal to a new FavoriteViewItem for the favorite.
		/// </summary>
		public virtual void modified(ProvisionedFavoriteFolder parent, IFavorite favorite, String changeType)
		{
			if(!isDisposed())((DocumentsViewer)viewer).update(new FavoriteViewItem(favorite), null);
		}

		/// <summary>
		/// Updates the label of the matching folder row, found by name.
		/// </summary>
		public virtual void modified(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child, String changeType)
		{
			if(!isDisposed())((DocumentsViewer)viewer).update(getFolderViewItem(null, child), null);
		}

		public virtual void added(ProvisionedFavoriteFolder parent, IFavorite favorite)
		{
			if (isDisposed())
			{
				return;
			}
			// Null when the parent folder has no row in the cached tree; then nothing is added.
			BaseViewItem fvi = getFolderViewItem(null, parent);
			if (fvi != null)
			{
				((DocumentsViewer)viewer).add(fvi, new FavoriteViewItem(favorite));
				refreshFavorites(fvi);
			}
		}

		public virtual void added(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder child)
		{
			if (isDisposed())
			{
				return;
			}
			// Same steps as adding a favorite, but the new row is a folder.
			BaseViewItem parentItem = getFolderViewItem(null, parent);
			
			if (parentItem != null)
			{
				((DocumentsViewer)viewer).add(parentItem, new FavoritesFolderViewItem(child));
				refreshFavorites(parentItem);
			}
		}

		public virtual void removed(ProvisionedFavoriteFolder parent, IFavorite favorite, bool isLast)
		{
			// Removes the favorite's row, then refreshes the row equal to a new folder item for
			// parent.
			if(isDisposed())return;
			((DocumentsViewer)viewer).remove(new FavoriteViewItem(favorite));
			refreshFavorites(new FavoritesFolderViewItem(parent));
		}

		public virtual void removed(ProvisionedFavoriteFolder parent, ProvisionedFavoriteFolder folder, bool isLast)
		{
			if(isDisposed())return;
			FavoritesFolderViewItem toRemove = new FavoritesFolderViewItem(folder);
			((DocumentsViewer)viewer).remove(toRemove);
			// The parent row is found by name. Refreshing the root this way also reloads the
			// cache.
			refreshFavorites(getFolderViewItem(null, parent));
		}

		/// <summary>
		/// Refreshes the reordered folder's row so its children are shown in the new order.
		/// </summary>
		public virtual  void orderChanged(ProvisionedFavoriteFolder fold)
		{
			((TreeViewer) viewer).refresh(getFolderViewItem(null, fold), false);
			return;
		}

		/// <summary>
		/// Runs off the UI thread, so any work on widgets goes through JUIUtil.syncExec or
		/// asyncExec. Any exception is logged and, unless the monitor was cancelled, becomes an
		/// ErrorEntryViewItem row. collector.done is called on every path.
		/// </summary>
		public override void fetchDeferredChildren(Object element, IElementCollector collector, IProgressMonitor monitor)
		{
			try
			{
				// Its result, refreshing, is the refresh flag passed to every fetch below.
				bool refreshing = markForRefresh(element, false);
				ViewItem viewItem = null;
				AllFavoritesSidebarTableProvider.SiteNameUpdater siteNameUpdater = null;
				if (element is FavoriteViewItem && !(element is Office365TeamViewItem))
				{
					IFavorite favorite = ((FavoriteViewItem)element).getFavorite();
					// A favorite with no URL that cannot be initialized throws. The catch below
					// turns this into an error row carrying the LocationNotAccessible message with
					// the favorite's title.
					if (JTextUtil.IsNullOrEmpty(favorite.getFullUrl()) && !favorite.isInitialized(true))
					{
						
						throw new NavigationFailedException(JTextUtil.format(SideBarMessages.LocationNotAccessible, new Object[]
						{
						favorite.getTitle()
						}));
					}
					// AddSiteIfNeeded runs synchronously on the UI thread. When it returns false,
					// the row is collapsed and viewItem stays null, so no children are collected
					// for it.
					if (((java.lang.Boolean)JUIUtil.syncExec(new AllFavoritesSidebarTableProvider.AddSiteIfNeeded(this, favorite))).booleanValue())
					{
						viewItem = NavigationContent.createViewItemWithContentNode(favorite, element is Office365GroupViewItem, monitor);
					}
					else
					{
						JUIUtil.syncExec(new AllFavoritesSidebarTableProvider.CollapseElement(this, element));
					}
				}
				else if (element is SiteConfigViewItem)
				{
					SiteConfigViewItem cs = (SiteConfigViewItem)element;
					String curr = cs.getName();
					Log.fine(JTextUtil.format("fetchDeferredChildren outer: handle site configuration: {0}", new Object[]
					{
                        cs.getAccessUrl()
					}));
					// Builds a SiteItem from the site looked up for this configuration. When
					// refreshing, the site is reloaded with the proxy data for its URL.
					viewItem = new SiteItem(UserProfileHelper.getSiteForConfig(cs.getConfiguration(), UserProfileHelper.CacheRefreshLevel.iuj, true), cs.getConfiguration());
					if (refreshing)
					{
						((SiteItem)viewItem).getSite().refresh(WebProxySettings.getProxyData(cs.getFullUrl()));
					}
					ContentSite site = ((SiteItem)viewItem).getSite();
					// When automatic name updates are on and the server's site name differs, the
					// rename is prepared here. It runs only after children are collected,
					// asynchronously on the UI thread.
					if (com.daltedor.configurations.GlobalSitesConfiguration.AutomaticSiteNameUpdate.isTrue() && JTextUtil.notEquals(curr, site.getName()))
					{
						siteNameUpdater = new AllFavoritesSidebarTableProvider.SiteNameUpdater(this, cs, site);
					}
				}
				else
				{
					// Any other ViewItem is used as is; non-ViewItem elements leave viewItem null.
					viewItem = !(element is ViewItem) ? null : (ViewItem)element;
				}
				// Only the first matching branch runs. Favorites and site rows that resolved to a
				// site or folder reach the isContainer branch.
				if (element is AllSharePointSitesViewItem)
				{
					
                    // Followed sites, filtered by SiteHelper, with the offline site configuration
                    // appended when one exists.
                    ArrayList vec = new ArrayList(SiteHelper.getFilteredFollowedSites(refreshing, true));
					ISiteConfiguration sitec = ExtensionsHelper.getConfigurationProvider().getOfflineSiteConfig();
					if (sitec != null)
					{
						vec.add(AllFavoritesSidebarTableProvider.siteConfigCreator.transform(sitec));
					}
					collector.add(vec.toArray(), monitor);
					
                }
				else if (Office365TeamChannelViewItem.canShowChannels() && element is Office365TeamViewItem)
				{
					Log.fine("Favorites.fetchDeferredChildren outer: adding Office 365 team channels to collector");
					ArrayList vec = new ArrayList();
					// Channel rows for the team are collected into vec through the inherited
					// fillChannelItemsList.
					fillChannelItemsList((Office365TeamViewItem)element, true, refreshing, vec);
					collector.add(vec.toArray(), monitor);
				}
				else if (element is AllOffice365TeamsViewItem)
				{
					Log.fine("fetchDeferredChildren outer: adding Office 365 groups to collector");
					// The chats-and-meetings row comes first when a groups manager exists.
					// Favorite teams follow, or a placeholder row when there are none.
					List coll = fetchGroups(refreshing);
					IOffice365GroupsManager office365GroupsManager = Office365GroupsHelper.getOffice365GroupsManager(false);
					if (office365GroupsManager != null)
					{
						collector.add(new AllFavoritesSidebarTableProvider.ChatAndMeetingsViewItem(this, (office365GroupsManager.getChatAndMeetings((IPersistentPreferenceProvider)ExtensionsHelper.getConfigurationProvider())), UserProfileHelper.getSocialServerConfiguration()), monitor);
					}
					if (coll.isEmpty())
					{
						collector.add(new AllFavoritesSidebarTableProvider.EmptyTeamsEntryViewItem(), monitor);
					}
					else
					{
						collector.add(coll.toArray(), monitor);
					}
				}
				else if (viewItem != null && isContainer(viewItem))
				{
					List res = getSharePointChildren(viewItem, refreshing, new QueryArguments("", "folder.TreeViewId"), monitor);
					Log.fine("fetchDeferredChildren outer: adding to collector children of view item: " + viewItem.getAccessUrl());
					collector.add(res.toArray(), monitor);
				}
				else if (element is RecentLocationsViewItem)
				{
					// With an Office 365 social server, OAuth data is requested with the parent
					// shell's handle before recent items are read.
					if ((TeamsHelper.is365SocialServer().booleanValue()))
					{
						MicrosoftGraphServicesHelper.getOAuthData(false, false, "", new ExtLONG(this._parentShell.handle));
					}
					BaseViewItem[] currentValues = ((RecentLocationsViewItem)element).getRecentItemsAndLocations(refreshing);
					// With no recent items, a single placeholder row is returned instead.
					if (JColl.isNullOrEmpty(currentValues))
					{
						currentValues = (BaseViewItem[])JColl.capture(new EmptyItemEntryViewItem[]
						{
						new EmptyItemEntryViewItem(FabricImages.favoritesEmpty, SideBarMessages.NoRecentTooltip)
						}) ;
					}
					collector.add(currentValues, monitor);
				}
				if (siteNameUpdater != null)
				{
					JUIUtil.asyncExec(siteNameUpdater);
				}
			}
			catch (Exception ex)
			{
				Log.log(Level.SEVERE, "Favorites.fetchDeferredChildren failed.", ex);
				if (!monitor.isCanceled())
				{
					collector.add(new SidebarTreeContentProvider.ErrorEntryViewItem(ex), monitor);

				}
			}
			finally
			{
				Log.fine("Favorites.fetchDeferredChildren outer: done");
				collector.done();
			}
		}

		/// <summary>
		/// Runs the base handling, adds labels to new rows, then re-lays out every existing label
		/// editor and makes it visible, so each label follows its row.
		/// </summary>
		protected internal override void handleTreeChange(bool contentChange)
		{
			if (isDisposed())
			{
				return;
			}
			base.handleTreeChange(contentChange);
			decorateList();
			if (JUIUtil.notDisposed(this))
			{
				foreach(TreeItem item in this.tree.getItems())
				{
					TreeEditor editor = (TreeEditor)item.getData(EditorKey);
					if (editor != null && JUIUtil.notDisposed(editor.getEditor()))
					{
						editor.layout();
						editor.getEditor().setVisible(true);
						JUIUtil.redraw(editor.getEditor(), true);
					}
				}
			}
		}

		/// <summary>
		/// Returning null means the deferred fetch jobs run without a scheduling rule.
		/// </summary>
		public override ISchedulingRule getRule(Object @object)
		{
			return null;
		}

		/// <summary>
		/// Uses the item's own isContainer, so expand arrows appear without fetching any children.
		/// </summary>
		public override bool hasChildren(Object element)
		{
			return (element is BaseViewItem && (((BaseViewItem)element).isContainer())) ? true : false;
		}

		/// <summary>
		/// Inverse of getItemByKey for the fixed rows. Example: AllSharePointSitesViewItem.instance
		/// gives "/sharepoint", which getItemByKey maps back to the same instance. Every
		/// OneDriveViewItem, including those built by SiteConfigCreator, gives "/onedrive".
		/// </summary>
		public override Object getPathKey(BaseViewItem item)
		{
			if (AllFavoritesRootItem.instance == item)
			{
				return "/favorites";
			}
			else if (AllOffice365TeamsViewItem.instance == item)
			{
				return "/teams";
			}
			else if (AllSharePointSitesViewItem.instance == item)
			{
				return "/sharepoint";
			}
			else if (RecentLocationsViewItem.instance == item)
			{
				return "/recent";
			}
			else if (item is OneDriveViewItem)
			{
				return "/onedrive";
			}
			return base.getPathKey(item);
		}

		/// <summary>
		/// SWT's Tree.getItemCount counts only top-level rows.
		/// </summary>
		public override int getItemsCount()
		{
			return tree.getItemCount();
		}

		public virtual void updateElement(Object parent, int index)
		{
		}

		public virtual void updateChildCount(Object element, int currentChildCount)
		{
		}

		/// <summary>
		/// The provider itself always reports as a container.
		/// </summary>
		public override bool isContainer()
		{
			return true;
		}

		/// <summary>
		/// Runs on the UI thread and asks the shell's sidebar to add the site behind the favorite's
		/// normalized URL. Returns Boolean false when the provider is disposed or the shell has no
		/// sidebar.
		/// </summary>
		class AddSiteIfNeeded : java.lang.Object, RunnableWithResult
		{
			internal AddSiteIfNeeded(AllFavoritesSidebarTableProvider afstp, IFavorite favorite)
			{
				this.owner = afstp;
				this.favorite = favorite;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual object run()
			{
				SideBarViewPart sidebar = !this.owner.isDisposed() ? SideBarViewPart.getSidebarForShell(this.owner.tree.getShell()) : null;
				if (sidebar != null && sidebar.addSiteIfNeeded(JFileUtil.normalizeUrl(this.favorite.getFullUrl(), false), this.favorite.getType()))
				{
					return java.lang.Boolean.valueOf(true);
				}
				return java.lang.Boolean.valueOf(false);
			}

			internal AllFavoritesSidebarTableProvider owner;

			private IFavorite favorite;
		}

		/// <summary>
		/// Collapses the element through every level; -1 is the viewer's all-levels value. Skipped
		/// once the provider is disposed.
		/// </summary>
		class CollapseElement : java.lang.Object, java.lang.Runnable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CollapseElement(AllFavoritesSidebarTableProvider afstp, object obj)
			{
				this.owner = afstp;
				this.element = obj;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				if (!this.owner.isDisposed())
				{
					this.owner.viewer.collapseToLevel(this.element, -1);
				}
			}

			internal AllFavoritesSidebarTableProvider owner;

			private object element;
		}

		/// <summary>
		/// Stores the server's friendly name on the configuration, then updates the row label if
		/// the provider is still live. The name update runs even after disposal.
		/// </summary>
		class SiteNameUpdater : java.lang.Object, java.lang.Runnable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal SiteNameUpdater(AllFavoritesSidebarTableProvider afstp, SiteConfigViewItem scvi, ContentSite cs)
			{
				this.owner = afstp;
				this.siteConfigItem = scvi;
				this.site = cs;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				ExtensionsHelper.getConfigurationProvider().autoUpdateFriendlyName(this.siteConfigItem.getConfiguration(), this.site, false);
				if (!this.owner.isDisposed())
				{
					this.owner.viewer.update(this.siteConfigItem, null);
				}
			}

			internal AllFavoritesSidebarTableProvider owner;

			private SiteConfigViewItem siteConfigItem;

			private ContentSite site;
		}

		/// <summary>
		/// Orders sibling rows. When flat is set, or both rows have the same type, rows are
		/// compared by their "Name" column value; otherwise by getType().compareTo, which groups
		/// rows by type. Example: with flat false, a folder and a site are ordered by type alone.
		/// </summary>
		class MyTreeComparator : java.lang.Object, Comparator
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal MyTreeComparator(AllFavoritesSidebarTableProvider afstp, bool b)
			{
				bool res = b;
				this.owner = afstp;
				this.flat = res;
			}

			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(ViewItem o1, ViewItem o2)
			{
				if (flat || o1.getType() == o2.getType())
				{
					String sortKey = "Name";
					return java.lang.Comparable.__Helper.compareTo(o1.getComparableValueForColumn(sortKey, null), o2.getComparableValueForColumn(sortKey, null));
				}
				return o1.getType().compareTo(o2.getType());
			}

			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(object obj1, object obj2)
			{
				// Untyped Comparator entry point; any element that is not a ViewItem fails the
				// cast.
				return this.compare((ViewItem)obj1, (ViewItem)obj2);
			}

			/// <summary>
			/// These members forward Comparator's default methods to the shared implementations in
			/// Comparator.__DefaultMethods.
			/// </summary>
			public virtual Comparator thenComparing(Comparator a) => Comparator.__DefaultMethods.thenComparing(this, a);

			public virtual Comparator reversed() => Comparator.__DefaultMethods.reversed(this);

			public virtual Comparator thenComparing(java.util.function.Function a, Comparator b) => Comparator.__DefaultMethods.thenComparing(this, a, b);

			public virtual Comparator thenComparing(java.util.function.Function a) => Comparator.__DefaultMethods.thenComparing(this, a);

			public virtual Comparator thenComparingInt(java.util.function.ToIntFunction a) => Comparator.__DefaultMethods.thenComparingInt(this, a);

			public virtual Comparator thenComparingLong(java.util.function.ToLongFunction a) => Comparator.__DefaultMethods.thenComparingLong(this, a);

			public virtual Comparator thenComparingDouble(java.util.function.ToDoubleFunction a) => Comparator.__DefaultMethods.thenComparingDouble(this, a);

			bool Comparator.equals(object a) => base.equals(a);

			internal AllFavoritesSidebarTableProvider owner;

			private bool flat;
		}

		/// <summary>
		/// Keeps every folder. Sites are kept only when subsites are not hidden, because &amp;&amp;
		/// binds tighter than ||.
		/// </summary>
		class FoldersAndSitesFilter : java.lang.Object, com.daltedor.common.collections.Predicate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FoldersAndSitesFilter(AllFavoritesSidebarTableProvider afstp, bool b)
			{
				bool res = b;
				this.owner = afstp;
				this.hideSubSites = res;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(ViewItem item)
			{
				return SidebarTreeContentProvider.isFolder(item) || SidebarTreeContentProvider.isSite(item) && !this.hideSubSites;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool evaluate(object obj)
			{
				return this.evaluate((ViewItem)obj);
			}

			internal AllFavoritesSidebarTableProvider owner;

			private bool hideSubSites;
		}

		/// <summary>
		/// Placeholder row shown in place of missing content. It has no URL or id, is not a
		/// container, cannot be opened, reports the error type and hashes by its name.
		/// </summary>
		public class EmptyItemEntryViewItem : ViewItem
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			public EmptyItemEntryViewItem(FabricImages image, String tooltip, String name)
				: base(null, null)
			{

				
				this._tooltip = tooltip;
				this._image = image;
				this._name = name;
			}

			/// <summary>
			/// Uses the generic "no items yet" text as the row name.
			/// </summary>
			public EmptyItemEntryViewItem(FabricImages image, String tooltip)
				: this(image, tooltip, SideBarMessages.HomeTreeViewNoItemsYet)
			{

			}

			public override string getName()
			{
				return this._name;
			}

			public override string getFullUrl()
			{
				return null;
			}

			public override bool isContainer()
			{
				return false;
			}

			public override bool canOpen()
			{
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override int protectedHashCode()
			{
				return java.lang.String.instancehelper_hashCode(getName());
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override ViewItemType getType()
			{
				return ViewItemType.error;
			}

			public override String getId()
			{
				return null;
			}

			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override Image getImage(ImgType type)
			{
				return this._image == null ? null : this._image.getImage(type);
			}

			public override String getAccessUrl()
			{
				return null;
			}

			protected internal override string protectedGetTooltipText(bool refresh)
			{
				return this._tooltip;
			}

			private string _tooltip;

			private string _name;

			private FabricImages _image;
		}

		/// <summary>
		/// Teams placeholder. It has no tooltip, uses the NoTeamsItemTooltip message as its name,
		/// and unlike its parent can be opened.
		/// </summary>
		public class EmptyTeamsEntryViewItem : AllFavoritesSidebarTableProvider.EmptyItemEntryViewItem
		{

			[MethodImpl(MethodImplOptions.NoInlining)]
			public EmptyTeamsEntryViewItem()
				: base(FabricImages.favoritesTeamEmpty, null, SideBarMessages.NoTeamsItemTooltip)
			{
			}

			public override bool canOpen()
			{
				return true;
			}

		}

		/// <summary>
		/// Chats-and-meetings library row listed at the top of the teams subtree.
		/// </summary>
		internal class ChatAndMeetingsViewItem : VirtualLibraryItem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ChatAndMeetingsViewItem(AllFavoritesSidebarTableProvider afstp, ContentLibrary lib, ISiteConfiguration configuration)
				: base(lib, configuration)
			{
				this.owner = afstp;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override List fetchChildren(bool refresh, QueryArguments extraArgs, LibraryView view, IProgressMonitor monitor)
			{
				List children = base.fetchChildren(refresh, extraArgs, view, monitor);
				// A null or empty result becomes a list holding one placeholder row, so the node
				// never shows up empty.
				if (children == null || children.size() == 0)
				{
					if (children == null)
					{
						children = new ArrayList();
					}
					((List)children).add(new EmptyItemEntryViewItem(FabricImages.favoritesEmpty, SideBarMessages.NoChatAndMeetingsTooltip, SideBarMessages.NoChatAndMeetingsText));
				}
				return children;
			}

			internal AllFavoritesSidebarTableProvider owner;
		}

	}

}
