/*
 * Supplies a JFace tree viewer with sidebar content that is fetched in the background through
 * Eclipse's deferred-content mechanism. inputChanged creates a SidebarDeferredTreeContentManager,
 * so it must run before getChildren or getElements, which both delegate to that manager. The
 * manager falls back to this provider as the deferred adapter, so fetchDeferredChildren does the
 * work: a configuration provider element yields the root entries, while site configurations,
 * favorites and view items yield their filtered and sorted children. Any failure during a fetch
 * becomes a single ErrorEntryViewItem. The nested subclasses plug into the abstract filter,
 * isContainer and isDestinationItem hooks and the getView and getExtraArgs hooks to build pickers
 * for locations, calendars, documents, folders and upload targets.
 */
namespace com.daltedor.sharepoint.sidebar.model
{
	using System;

	using com.daltedor.common;
	using com.daltedor.common.collections;
	using com.daltedor.contentlibrary;
	using com.daltedor.contentlibrary.metadata;
	using com.daltedor.contentlibrary.search;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.favorites;
	using com.daltedor.sharepoint.sidebar.social;
	using com.daltedor.sharepoint.view;
	using com.daltedor.social;
	using com.daltedor.utils;
	using java.util;
	using java.util.logging;
	using org.eclipse.core.runtime;
	using org.eclipse.core.runtime.jobs;
	using org.eclipse.jface.resource;
	using org.eclipse.jface.viewers;
	using org.eclipse.swt.graphics;
	using org.eclipse.swt.widgets;
	using org.eclipse.ui.model;
	using org.eclipse.ui.progress;

	/// <summary>
	/// <pre>
	/// A Provider of deferred content for the sidebar view.
	/// The root level holds the site configurations, the followed sites and the teams;
	/// the children of sites, libraries and folders are fetched in the background.
	/// </pre>
	/// </summary>
	public abstract class SidebarTreeContentProvider : java.lang.Object, org.eclipse.jface.viewers.ITreeContentProvider, org.eclipse.jface.viewers.IStructuredContentProvider, org.eclipse.jface.viewers.IContentProvider, org.eclipse.ui.progress.IDeferredWorkbenchAdapter, org.eclipse.ui.model.IWorkbenchAdapter
	{
		/// <summary>
		/// Pseudo root entry that is added when no persistent navigable site configuration exists.
		/// Only its label carries information, since it reports no children, image or parent.
		/// </summary>
		internal class NoSitesConfiguredAdapter : java.lang.Object, IWorkbenchAdapter
		{
			internal SidebarTreeContentProvider provider;

			internal NoSitesConfiguredAdapter(SidebarTreeContentProvider provider)
			{
				this.provider = provider;
			}
			
			public virtual object[] getChildren(object o)
			{
				return null;
			}
			
			public virtual ImageDescriptor getImageDescriptor(object @object)
			{
				return null;
			}
			
			public virtual string getLabel(object o)
			{
				return SideBarMessages.SiteIsNotConfigured;
			}
			
			public virtual object getParent(object o)
			{
				return null;
			}
		}

		/// <summary>
		/// Tree node that stands in for a node's children when a fetch throws. It is neither a
		/// container nor openable, and it has no URL or id.
		/// </summary>
		public class ErrorEntryViewItem : BaseViewItem
		{
			private System.Exception _ex;

			public ErrorEntryViewItem(System.Exception ex)
			{
				this._ex = ex;
			}
			
			public override string getName()
			{
				return SideBarMessages.FailedToRetrieveData;
			}
			
			public override string getToolTipText()
			{
				// JTextUtil.getMoreDetails builds the tooltip from the captured exception, with
				// the fixed failure message passed alongside it.
				return JTextUtil.getMoreDetails(this._ex, this.getName());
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
			
			/// <summary>
			/// The name is a fixed message, so every error entry hashes to the same value.
			/// </summary>
			protected internal override int protectedHashCode()
			{
				return java.lang.String.instancehelper_hashCode(this.getName());
			}
			
			public override ViewItemType getType()
			{
				return ViewItemType.error;
			}
			
			public override string getId()
			{
				return null;
			}
			
			public override Image getImage(com.daltedor.common.ImgType type)
			{
				return FabricImages.errorEntry.getImage(type);
			}
			
			public override string getAccessUrl()
			{
				return null;
			}
		}

		/// <summary>
		/// Maps a field's internal name to the library's FieldDefinition for use with
		/// JColl.collect. The result is null when the library does not resolve the name.
		/// </summary>
		internal class FieldDefinitionTransformer : java.lang.Object, com.daltedor.common.collections.Transformer
		{
			private global::com.daltedor.contentlibrary.ContentLibrary library;

			public virtual com.daltedor.contentlibrary.metadata.FieldDefinition transform(string val)
			{
				return library.getFieldDefinition(val, false);
			}
			
			internal FieldDefinitionTransformer(ContentLibrary cl)
			{
				library = cl;
			}

			/// <summary>
			/// Untyped entry point used by the collections helper. Any input that is not a string
			/// fails the cast with InvalidCastException.
			/// </summary>
			public virtual object transform(object obj)
			{
				return transform((string)obj);
			}
		}

		/// <summary>
		/// Picker that shows only sites and folders. It treats every shown item as both expandable
		/// and selectable, and it narrows library contents with the folders-only view.
		/// </summary>
		public class SelectBrowseLocationProvider : SidebarTreeContentProvider
		{
			/// <summary>
			/// With a selection URL, a resolved configuration supplies both the initial site URL
			/// and its config. When the URL does not resolve, the site URL is taken from
			/// searchItem's content node and no config is kept, so searchItem must be non-null in
			/// that branch. With a null URL, no initial site is set.
			/// </summary>
			public SelectBrowseLocationProvider(SideBarViewPart sidebar, string searchSelectionUrl, ViewItem searchItem)
			{
				this._sidebar = sidebar;
				if (searchSelectionUrl != null)
				{
					ISiteConfiguration config = SiteHelper.resolveFullUrlConfiguration(searchSelectionUrl, false, true, searchSelectionUrl);
					if (config != null)
					{
						setInitialSiteUrl(config.getSiteUrl(), config);
					}
					else
					{
						setInitialSiteUrl(ViewItem.getSiteUrlFromSP(searchItem.getContentNode()), null);
					}
				}
			}

			/// <summary>
			/// Returns a view only for a ViewItem whose library JTextUtil.isFalse does not report
			/// as lacking SupportsViewActions, and whose library has a view factory. Every other
			/// case yields null, which means fetchChildren receives no view.
			/// </summary>
			public static LibraryView getFoldersOnlyView(BaseViewItem item)
			{
				if (item is ViewItem && !JTextUtil.isFalse((IPropertiesBase)((ViewItem)item).getLibrary(), "library.SupportsViewActions"))
				{
					ContentLibrary cl = ((ViewItem)item).getLibrary();
					LibraryViewFactory viewFactory = cl.getViewFactory();
					if (viewFactory != null)
					{
						// Columns the library cannot resolve come back null and are dropped here,
						// so the array passed to createVisibleFieldsView holds only real
						// definitions.
						java.util.List columns = JColl.removeNulls(JColl.collect(new string[] { "ContentTypeId", "FileLeafRef", "LinkFilenameNoMenu", "NameOrTitle" }, new com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.FieldDefinitionTransformer(cl)));
						LibraryView firstView = viewFactory.createVisibleFieldsView((FieldDefinition[])columns.toArray(new FieldDefinition[0]));
						// The visible-fields view is joined with AND to a query view whose CAML
						// condition compares FSObjType against the fixed value in
						// ONLY_FOLDERS_QUERY.
						return viewFactory.combineViews(firstView, viewFactory.createQueryView("", SidebarTreeContentProvider.ONLY_FOLDERS_QUERY), global::com.daltedor.contentlibrary.CamlLogicalOperator.And);
					}
				}
				return null;
			}
			
			/// <summary>
			/// Hook that lets subclasses hide individual folders; the base version keeps every
			/// folder.
			/// </summary>
			protected internal virtual bool filterFolder(BaseViewItem item)
			{
				return true;
			}
			
			public SelectBrowseLocationProvider(IFavorite searchSelectionFavorite)
			{
				setInitialSiteUrl(searchSelectionFavorite.getSiteUrl(), null);
			}
			
			protected internal override LibraryView getView(BaseViewItem item)
			{
				return getFoldersOnlyView(item);
			}
			
			/// <summary>
			/// Keeps sites, and keeps folders that also pass filterFolder. Everything else in a
			/// fetched child list is dropped.
			/// </summary>
			protected internal override bool filter(BaseViewItem item)
			{
				return (isSite(item) || (isFolder(item) && filterFolder(item)));
			}
			
			/// <summary>
			/// Returning true makes hasChildren report every ViewItem as expandable and lets every
			/// node trigger a fetch.
			/// </summary>
			protected internal override bool isContainer(BaseViewItem item)
			{
				return true;
			}
			
			public override bool isDestinationItem(BaseViewItem item)
			{
				return true;
			}
			
			protected internal virtual bool isFolderContainer(BaseViewItem item)
			{
				return true;
			}
			
			protected internal virtual bool isFolderContainer(ViewItem item)
			{
				return true;
			}
		}

		
		/// <summary>
		/// Picker in which only sites expand and only calendar libraries can be chosen.
		/// </summary>
		public class SelectCalendarProvider : SidebarTreeContentProvider
		{
			public SelectCalendarProvider()
			{
				
			}
			
			protected internal override bool filter(BaseViewItem item)
			{
				return (isSite(item) || isCalendar(item));
			}
			
			protected internal override QueryArguments getExtraArgs()
			{
				// The third argument passed to QueryArguments carries this provider's
				// calendar-only request into fetchChildren.
				return new QueryArguments(null, null, "CalendarLibrariesOnly");
			}
			
			protected internal override bool filter(ISiteConfiguration config)
			{
				// A configuration is kept only when its factory's property bag reports the
				// calendar-support key as true.
				return ((PropertyBag)SiteHelper.getFactory(config)).isTrue("config.site.CalendarLibrariesSupported");
			}
			
			public override bool isDestinationItem(BaseViewItem item)
			{
				return isCalendar(item);
			}
			
			protected internal override bool isContainer(BaseViewItem item)
			{
				return isSite(item);
			}
			
		}

		
		/// <summary>
		/// Picker whose only selectable items are DocumentItems. Every other kept item can be
		/// expanded.
		/// </summary>
		public class SelectDocumentProvider : SidebarTreeContentProvider
		{
			public SelectDocumentProvider()
			{
				
			}
			
			protected internal override bool filter(BaseViewItem item)
			{
				// Rejects calendars and custom lists. It also requires a ViewItem whose
				// library.IsRecycleBin flag is false, so any BaseViewItem that is not a ViewItem
				// is dropped.
				return (!isCalendar(item) && !isCustomList(item) && (item is ViewItem && ((ViewItem)item).isFalse("library.IsRecycleBin")));
			}
			
			protected internal override bool isContainer(BaseViewItem item)
			{
				return !(item is DocumentItem);
			}
			
			public override bool isDestinationItem(BaseViewItem item)
			{
				return (item is DocumentItem);
			}
			
		}

		/// <summary>
		/// Picker in which folders can be chosen and sites and folders expand. Subclasses refine it
		/// through filterFolder and the isFolderContainer overloads.
		/// </summary>
		public class SelectFolderProvider : SidebarTreeContentProvider
		{
			protected internal virtual bool filterFolder(BaseViewItem item)
			{
				return true;
			}
			
			protected internal virtual bool isFolderContainer(BaseViewItem item)
			{
				return true;
			}
			
			public SelectFolderProvider()
			{
			}
			
			/// <summary>
			/// Search nodes are kept only when they are marked as containers.
			/// </summary>
			protected internal override bool filter(BaseViewItem item)
			{
				if (item is ViewItem && ((ViewItem)item).getContentNode() is SearchNode)
				{
					return isSearchContainer(item);
				}
				// Custom lists and calendars are rejected outright. For example, a site is kept, a
				// folder is kept when filterFolder agrees, and a plain document is dropped because
				// it is neither a site nor a folder. A search container is kept in every case.
				return !(isCustomList(item) || isCalendar(item) || (!isSite(item) && (!isFolder(item) || !filterFolder(item)))) || isSearchContainer(item);
			}
			
			protected internal override bool isContainer(BaseViewItem item)
			{
				// Sites always expand; folders expand only when isFolderContainer agrees. A
				// ViewItem is routed to the ViewItem overload so that subclass overrides of that
				// overload take effect.
				return !(!isSite(item) && (!isFolder(item) || !((item is ViewItem) ? isFolderContainer((ViewItem)item) : isFolderContainer(item))));
			}
			
			public override bool isDestinationItem(BaseViewItem item)
			{
				// Because isFolder also accepts Office365GroupViewItem outside ViewItems, such
				// group items count as destinations as well.
				return isFolder(item);
			}
			
			protected internal virtual bool isFolderContainer(ViewItem item)
			{
				return true;
			}
			
			protected internal override LibraryView getView(BaseViewItem item)
			{
				return SelectBrowseLocationProvider.getFoldersOnlyView(item);
			}
		}

		/// <summary>
		/// Folder picker restricted to places where the user can add content. Its queries ask for
		/// contributor access, and it hides folders that forbid uploads.
		/// </summary>
		public class SelectUploadLocationProvider : SelectFolderProvider
		{
			public SelectUploadLocationProvider()
			{
			}
			
			protected internal override QueryArguments getExtraArgs()
			{
				return createContribAccess();
			}
			
			protected internal override bool filterFolder(BaseViewItem item)
			{
				// A folder is kept when JTextUtil.isFalse holds for at least one of the two
				// no-upload properties. It is hidden only when neither property reports false.
				return JTextUtil.isFalse((IPropertiesBase)item, "folder.NoFileUpload") || JTextUtil.isFalse((IPropertiesBase)item, "folder.NoFolderUpload");
			}
			
			protected internal override bool isFolderContainer(ViewItem item)
			{
				// A folder expands only when it is not marked as holding documents only.
				return item.isFalse("folder.IsDocumentsOnly");
			}
			
			/// <summary>
			/// This overload takes a ViewItem, so it is chosen only when the argument's static type
			/// is ViewItem. It then additionally requires that the item is not marked folders-only,
			/// or that it is a FolderItem.
			/// </summary>
			public virtual bool isDestinationItem(ViewItem item)
			{
				return (base.isDestinationItem(item) && (item.isFalse("folder.IsFoldersOnly") || item is FolderItem));
			}
		}

		/// <summary>
		/// Deferred manager that routes any element without a registered deferred adapter to the
		/// owning provider, so fetchDeferredChildren handles every node.
		/// </summary>
		internal class SidebarDeferredTreeContentManager : DeferredTreeContentManager
		{
			internal SidebarTreeContentProvider provider;

			internal SidebarDeferredTreeContentManager(SidebarTreeContentProvider provider, ITreeContentProvider contentProvider, AbstractTreeViewer viewer)
				: base(contentProvider, viewer)
			{
				this.provider = provider;
			}
			
			protected internal override IDeferredWorkbenchAdapter getAdapter(object element)
			{
				return (IDeferredWorkbenchAdapter)JTextUtil.valOrDefault(base.getAdapter(element), this.provider);
			}
		}

		/// <summary>
		/// Orders fetched children for display. The compareDifferentTypesAlphabetically flag
		/// decides whether item type takes precedence over name.
		/// </summary>
		internal class ViewItemComparator : java.lang.Object, global::java.util.Comparator
		{
			internal SidebarTreeContentProvider provider;
			private bool compareDifferentTypesAlphabetically;

			internal ViewItemComparator(SidebarTreeContentProvider provider, bool compareDifferentTypesAlphabetically)
			{
				this.provider = provider;
				this.compareDifferentTypesAlphabetically = compareDifferentTypesAlphabetically;
			}
			
			public virtual int compare(ViewItem o1, ViewItem o2)
			{
				// Same-typed items, or all items when the flag is set, are compared by the
				// comparable value of the Name column. Otherwise the type order decides: with the
				// flag off, a folder and a document sort by their types, whatever their names are.
				if (this.compareDifferentTypesAlphabetically || o1.getType() == o2.getType())
				{
					string column = "Name";
					return global::java.lang.Comparable.__Helper.compareTo(o1.getComparableValueForColumn(column, null), (object)o2.getComparableValueForColumn(column, null));
				}
				return o1.getType().compareTo(o2.getType());
			}

			public virtual int compare(object obj1, object obj2)
			{
				return compare((ViewItem)obj1, (ViewItem)obj2);
			}
			/// <summary>
			/// The Java default Comparator methods are forwarded to the runtime's shared helpers,
			/// with this comparator as the base.
			/// </summary>
			public virtual global::java.util.Comparator reversed() => global::java.util.Comparator.__DefaultMethods.reversed(this);
			public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
			public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
			public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
			public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
		}

		/// <summary>
		/// Predicate applied to fetched children. It combines the provider's filter hook with
		/// optional hiding of sub-sites.
		/// </summary>
		internal class ViewItemFilter : java.lang.Object, com.daltedor.common.collections.Predicate
		{
			internal SidebarTreeContentProvider provider;
			private bool hideSubSites;

			internal ViewItemFilter(SidebarTreeContentProvider provider, bool hideSubSites)
			{
				this.provider = provider;
				this.hideSubSites = hideSubSites;
			}
			
			public virtual bool evaluate(ViewItem item)
			{
				// Sub-sites are hidden only when the parent configuration asks for it. Every other
				// item depends solely on provider.filter.
				return this.provider.filter(item) && (!this.hideSubSites || !(item is SiteItem));
			}

			public virtual bool evaluate(object obj)
			{
				return evaluate((ViewItem)obj);
			}
		}

		/// <summary>
		/// Runs on the UI thread through JUIUtil.syncExec during the root fetch. It adds the
		/// precomputed temporary root location, if there is one, after the regular root entries.
		/// Exceptions are logged and swallowed, so the root fetch still completes.
		/// </summary>
		internal class TempConfigurationRunnable : java.lang.Object, java.lang.Runnable
		{
			internal SidebarTreeContentProvider provider;
			private object initialConf;
			private global::org.eclipse.ui.progress.IElementCollector collector;
			private global::org.eclipse.core.runtime.IProgressMonitor monitor;

			internal TempConfigurationRunnable(SidebarTreeContentProvider provider, object initialConf, org.eclipse.ui.progress.IElementCollector collector, org.eclipse.core.runtime.IProgressMonitor monitor)
			{
				this.provider = provider;
				this.initialConf = initialConf;
				this.collector = collector;
				this.monitor = monitor;
			}
			
			public virtual void run()
			{
				try
				{
					if (this.provider._initialSiteUrl != null)
					{
						SidebarTreeContentProvider.Log.fine(new java.lang.StringBuilder().append("Creating temp configuration ").append(this.provider._initialSiteUrl).toString());
						if (this.initialConf != null)
						{
							SidebarTreeContentProvider.Log.fine(new java.lang.StringBuilder().append("fetchDeferredChildren (cfg): adding temp configuration for URL ").append(this.provider._initialSiteUrl).toString());
							// The entry is charged 10 units of the 100-unit root task.
							this.collector.@add(new object[] { this.initialConf }, (org.eclipse.core.runtime.IProgressMonitor)new org.eclipse.core.runtime.SubProgressMonitor(this.monitor, 10));
						}
						else
						{
							SidebarTreeContentProvider.Log.fine(new java.lang.StringBuilder().append("fetchDeferredChildren (cfg): no need to create temp configuration for URL ").append(this.provider._initialSiteUrl).toString());
						}
					}
					if (this.provider._initialSiteUrl == null)
					{
						SidebarTreeContentProvider.Log.fine("fetchDeferredChildren (cfg): _initialPath - null. Cannot create temp configuration");
					}
				}
				catch (System.Exception)
				{
					SidebarTreeContentProvider.Log.severe("fetchDeferredChildren (cfg): exception caugth during creation of the temp confgiuration");
				}
			}
			
		}

		/// <summary>
		/// CAML fragment that getFoldersOnlyView combines with the visible-fields view.
		/// </summary>
		private const string ONLY_FOLDERS_QUERY = "<Eq><FieldRef Name=\"FSObjType\" /><Value Type=\"Text\">1</Value></Eq>";

		private static Logger Log;

		/// <summary>
		/// Set through setInitialSiteUrl. It drives getInitialRootLocation and the logging in
		/// TempConfigurationRunnable.
		/// </summary>
		private string _initialSiteUrl;
		
		/// <summary>
		/// Configuration supplied together with the initial URL. When present, it is preferred over
		/// a fresh lookup in getInitialRootLocation.
		/// </summary>
		private ISiteConfiguration _initialSiteConf;
		
		/// <summary>
		/// Created anew on every inputChanged. It is null until the viewer has set an input.
		/// </summary>
		private DeferredTreeContentManager _deferred;
		
		private AbstractTreeViewer _viewer;

		/// <summary>
		/// When set, site configurations are unblocked and may be edited interactively before
		/// connecting.
		/// </summary>
		private Shell shell;

		protected internal SideBarViewPart _sidebar;

		/// <summary>
		/// Shared by all provider instances. It keeps the provider that first created it.
		/// </summary>
		private static object _noSitesConfiguredItem;

		/// <summary>
		/// Decides which items the user may pick as the result of a picker.
		/// </summary>
		public abstract bool isDestinationItem(global::com.daltedor.sharepoint.view.BaseViewItem bvi);

		/// <summary>
		/// Decides, for ViewItems, both what hasChildren reports and whether fetchDeferredChildren
		/// loads children at all.
		/// </summary>
		protected internal abstract bool isContainer(global::com.daltedor.sharepoint.view.BaseViewItem bvi);

		/// <summary>
		/// Applied to every fetched child through ViewItemFilter. Returning false removes the child
		/// from the tree.
		/// </summary>
		protected internal abstract bool filter(global::com.daltedor.sharepoint.view.BaseViewItem bvi);

		public virtual Shell getShell()
		{
			return this.shell;
		}
		
		public virtual void setInitialSiteUrl(string siteUrl, ISiteConfiguration config)
		{
			this._initialSiteUrl = siteUrl;
			this._initialSiteConf = config;
		}
		
		public virtual void setShell(Shell shell)
		{
			this.shell = shell;
		}
		
		/// <summary>
		/// Finds where the initial URL lives at the root, checking in this order: teams, followed
		/// sites, the preset configuration, and then a configuration lookup. With tempOnly,
		/// locations already listed among the root entries yield null. For example, a followed
		/// site's URL returns its FavoriteViewItem normally but null when tempOnly is set.
		/// </summary>
		public virtual object getInitialRootLocation(bool tempOnly, bool withTeams)
		{
			if (JTextUtil.IsNullOrEmpty(this._initialSiteUrl))
			{
				return null;
			}
			global::com.daltedor.social.IOffice365Group group = com.daltedor.sharepoint.sidebar.social.Office365GroupsHelper.getOffice365Group(this._initialSiteUrl);
			if (withTeams && group != null && group.isTeam())
			{
				// The teams branch applies only when the caller asks for teams and the URL's group
				// is a team.
				return (!tempOnly) ? global::com.daltedor.sharepoint.view.AllOffice365TeamsViewItem.instance : null;
			}
			FavoriteViewItem followedSite = this.getFollowedSite(this._initialSiteUrl);
			if (followedSite != null)
			{
				return (!tempOnly) ? followedSite : null;
			}
			if (this._initialSiteConf != null)
			{
				// A preset configuration counts as temporary only when it is marked temporary.
				return (tempOnly && !global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.IsTemporaryConfiguration.isTrue(this._initialSiteConf)) ? null : this._initialSiteConf;
			}
			try
			{
				// The search covers navigable online sites and the offline site.
				ISiteConfiguration config = SiteHelper.findSiteConfiguration(this._initialSiteUrl, IConfigurationProvider.NavigableOnlineSites | IConfigurationProvider.WithOfflineSite);
				// With tempOnly, a configuration already found is not returned, because it is
				// among the root entries. Only a configuration resolved below can come back.
				ISiteConfiguration tempConfig = (!tempOnly) ? config : null;
				global::com.daltedor.contentlibrary.ContentSite site = (config != null) ? SiteHelper.connect(config) : null;
				string[] colldata = (site != null) ? site.getSiteCollectionData(this._initialSiteUrl) : null;
				// When no collection data is available, or when the found configuration's site URL
				// is not a prefix of the collection URL, a configuration is resolved for the full
				// URL. That resolution is rooted at the collection URL when known and otherwise at
				// the URL itself.
				if (colldata == null || !JFileUtil.urlStartsWith(config.getSiteUrl(), colldata[0]))
				{
					string colUrl = (colldata != null) ? colldata[0] : this._initialSiteUrl;
					tempConfig = SiteHelper.resolveFullUrlConfiguration(this._initialSiteUrl, config, true, true, colUrl);
				}
				return tempConfig;
			}
			catch (System.Exception ex)
			{
				// Lookup or connection failures are logged, and the method returns null.
				Log.log(Level.SEVERE, "", ex);
			}
			return null;
		}
		
		public virtual void clearDeferredChildrenCache(global::com.daltedor.sharepoint.view.ViewItem item)
		{
			// Passes the same view that fetching uses for this provider, so the cache being
			// cleared matches what was fetched.
			item.clearChildrenCache(this.getView(item));
		}
		
		public static bool isSite(BaseViewItem item)
		{
			return item is SiteItem;
		}
		
		public static bool isFolder(BaseViewItem item)
		{
			// A ViewItem counts as a folder when its content node is a Folder. Any other item
			// counts only when it is an Office365GroupViewItem.
			return ((item is ViewItem) ? (((ViewItem)item).getContentNode() is global::com.daltedor.contentlibrary.Folder) : (item is Office365GroupViewItem));
		}
		
		/// <summary>
		/// Returning null lets fetchChildren use no extra view; the folder pickers override this
		/// with the folders-only view.
		/// </summary>
		protected internal virtual LibraryView getView(BaseViewItem viewItem)
		{
			return null;
		}
		
		/// <summary>
		/// Builds the root level in display order: the persistent navigable configurations, the
		/// followed sites, the teams node when teams can be shown, and any single configuration
		/// returned by getSitesConfigurationList. The temporary initial location is added last.
		/// With no persistent configuration, only the pseudo entry is added. monitor.done runs even
		/// when a step throws.
		/// </summary>
		private void fetchDeferredChildren(global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider configProvider, global::org.eclipse.ui.progress.IElementCollector collector, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			try
			{
				monitor.beginTask(null, 100);
				java.util.List siteConfs = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.NavigablePersistentSites | IConfigurationProvider.DefaultToSocialServer);
				if (siteConfs.size() > 0)
				{
					global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren (cfg): adding navigable site configs and followed sites to collector");
					collector.@add(siteConfs.toArray(), new org.eclipse.core.runtime.SubProgressMonitor(monitor, 10));
					collector.@add(SiteHelper.getFilteredFollowedSites().toArray(), new org.eclipse.core.runtime.SubProgressMonitor(monitor, 10));
					if (global::com.daltedor.sharepoint.view.Office365TeamViewItem.canShowTeams())
					{
						collector.@add(new object[] { global::com.daltedor.sharepoint.view.AllOffice365TeamsViewItem.instance }, new org.eclipse.core.runtime.SubProgressMonitor(monitor, 10));
					}
					java.util.List configs = SiteHelper.getSitesConfigurationList(2);
					// Entries from this list are added only when it holds exactly one element.
					if (configs.size() == 1)
					{
						collector.@add(configs.toArray(), new org.eclipse.core.runtime.SubProgressMonitor(monitor, 10));
					}
					// tempOnly is passed so that only a location missing from the entries above is
					// added.
					object initialConf = getInitialRootLocation(true, true);
					JUIUtil.syncExec(new global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.TempConfigurationRunnable(this, initialConf, collector, monitor));
				}
				else
				{
					global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren (cfg): adding pseudo entry to collector (SiteIsNotConfigured)");
					collector.@add(this.getNoSitesItem(), new org.eclipse.core.runtime.SubProgressMonitor(monitor, 10));
				}
			}
			finally
			{
				monitor.done();
			}
		}
		
		protected internal virtual QueryArguments getExtraArgs()
		{
			return null;
		}
		
		/// <summary>
		/// Hook called with the complete, unfiltered child list before filtering and sorting take
		/// place.
		/// </summary>
		protected internal virtual void onFetchChildren(ViewItem parent, java.util.List children)
		{
		}
		
		public virtual void filterDocuments(java.util.List items, bool hideSubSites)
		{
			bool nuSites = hideSubSites;
			// Every element must be a ViewItem, because the filter casts each one.
			JColl.filter(items, new com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.ViewItemFilter(this, nuSites));
		}
		
		private object getNoSitesItem()
		{
			// Created lazily, so each root fetch without configurations adds the same object.
			if (SidebarTreeContentProvider._noSitesConfiguredItem == null)
			{
				SidebarTreeContentProvider._noSitesConfiguredItem = new SidebarTreeContentProvider.NoSitesConfiguredAdapter(this);
			}
			return SidebarTreeContentProvider._noSitesConfiguredItem;
		}
		
		/// <summary>
		/// Prefix match in iteration order: the first followed site whose URL starts the given URL
		/// at a path boundary wins. That includes a followed parent of a sub-site.
		/// </summary>
		private FavoriteViewItem getFollowedSite(string url)
		{
			Iterator iterator = SiteHelper.getFilteredFollowedSites().iterator();
			while (iterator.hasNext())
			{
				FavoriteViewItem entry = (FavoriteViewItem)iterator.next();
				string siteUrl = entry.getFullUrl();
				// The match must end at a path boundary: with a followed "/sites/team", the URL
				// "/sites/team/sub" matches because the next character is a slash, while
				// "/sites/teamx" does not.
				if (url.StartsWith(siteUrl, StringComparison.Ordinal) && (url.Length == siteUrl.Length || siteUrl.EndsWith("/", StringComparison.Ordinal) || url[siteUrl.Length] == '/' || url[siteUrl.Length] == '?' || url[siteUrl.Length] == '#'))
				{
					return entry;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Requires inputChanged to have run first, because the deferred manager is created there.
		/// </summary>
		public virtual object[] getChildren(object element)
		{
			return this._deferred.getChildren(element);
		}

		static SidebarTreeContentProvider()
		{
			global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log = Logger.getLogger(typeof(SidebarTreeContentProvider).FullName);
		}

		public SidebarTreeContentProvider()
		{
		}
		
		/// <summary>
		/// Entry point for every deferred fetch. A configuration provider element is handed to the
		/// root builder. Any other element is turned into a ViewItem, whose children are fetched,
		/// filtered and sorted. A teams node adds the favorite teams.
		/// </summary>
		public virtual void fetchDeferredChildren(object element, global::org.eclipse.ui.progress.IElementCollector collector, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			try
			{
				global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren outer: ENTER");
				if (element is global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider)
				{
					global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider configProvider = (global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider)element;
					global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren outer: calling fetchDeferredChildren for configuration provider");
					this.fetchDeferredChildren(configProvider, collector, monitor);
				}
				else
				{
					global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine(new java.lang.StringBuilder().append("fetchDeferredChildren outer: calling fetchDeferredChildren for element:").append(element == null ? "null" : java.lang.Object.instancehelper_getClass(element).getName()).toString());
					global::com.daltedor.sharepoint.view.ViewItem contentNode = null;
					int hideSubsites;
					// The amount of work is unknown, so the task is begun without a total.
					monitor.beginTask(null, -1);
					if (element is global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)
					{
						global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config = (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)element;
						global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine(new java.lang.StringBuilder().append("fetchDeferredChildren outer: handle site configuration: ").append(config == null ? "null" : config.getSiteUrl()).toString());
						// Without a shell, the configuration is used exactly as given, with no
						// unblocking and no interactive editing.
						if (this.getShell() != null)
						{
							SiteHelper.unblockHost(config);
							config = SiteHelper.editProvisionedSiteIfNeeded(config, this.getShell());
						}
						if (config != null)
						{
							global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren outer: handle site configuration after editing");
							global::com.daltedor.contentlibrary.ContentSite site = SiteHelper.connect(config, com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.iuj);
							contentNode = new global::com.daltedor.sharepoint.view.SiteItem(site, config);
							hideSubsites = (config.getSubSitesHidden() ? 1 : 0);
						}
						else
						{
							global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren outer: failed resolving site");
							// When editing yields no configuration, throwing here leads to the
							// catch block, so the node shows an error entry.
							throw new java.lang.Exception("Failed resolving site");
						}
					}
					else if (element is global::com.daltedor.sharepoint.view.FavoriteViewItem)
					{
						global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = ((global::com.daltedor.sharepoint.view.FavoriteViewItem)element).getFavorite();
						// The second argument tells the helper whether the favorite is an Office
						// 365 group.
						contentNode = com.daltedor.sharepoint.sidebar.model.NavigationContent.createViewItemWithContentNode(favorite, element is global::com.daltedor.sharepoint.view.Office365GroupViewItem, monitor);
						hideSubsites = ((contentNode != null && contentNode.getConfiguration().getSubSitesHidden()) ? 1 : 0);
					}
					else
					{
						hideSubsites = 0;
						// A plain ViewItem is expanded directly and never hides sub-sites. Any
						// other element leaves contentNode null, and no children are fetched for
						// it.
						contentNode = ((!(element is global::com.daltedor.sharepoint.view.ViewItem)) ? null : ((global::com.daltedor.sharepoint.view.ViewItem)element));
					}
					if (element is global::com.daltedor.sharepoint.view.AllOffice365TeamsViewItem)
					{
						global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren outer: adding Office 365 groups to collector");
						// Favorite teams become team view items, and collector.done is called
						// right after they are added.
						java.util.List children = JColl.collect(com.daltedor.sharepoint.sidebar.social.FavoriteTeamsAndChannelsHelper.getFavoriteTeams(false), com.daltedor.sharepoint.view.Office365TeamViewItem.getTeamTransformer());
						collector.@add(children.toArray(new global::com.daltedor.sharepoint.view.BaseViewItem[0]), monitor);
						collector.done();
					}
					if (contentNode != null && this.isContainer(contentNode))
					{
						// The first argument is true when the node's content is a Folder. The
						// subclass hooks supply the extra query arguments and the view.
						java.util.List children2 = contentNode.fetchChildren(contentNode.getContentNode() is global::com.daltedor.contentlibrary.Folder, this.getExtraArgs(), this.getView(contentNode), monitor);
						this.onFetchChildren(contentNode, children2);
						this.filterDocuments(children2, hideSubsites != 0);
						// The node's own property chooses between name-only ordering and
						// type-first ordering.
						bool compareChildrenOfDifferentTypesAlphabetically = contentNode.isTrue("PROP_IGNORE_COMPARE_CHILDREN_TYPE");
						java.util.Collections.sort(children2, new com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.ViewItemComparator(this, compareChildrenOfDifferentTypesAlphabetically));
						global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren outer: adding to collector children of view item: " + contentNode.getAccessUrl());
						collector.@add(children2.toArray(new global::com.daltedor.sharepoint.view.ViewItem[0]), monitor);
					}
				}
			}
			catch (System.Exception ex)
			{
				global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.log(Level.SEVERE, "fetchDeferredChildren failed.", ex);
				collector.@add(new SidebarTreeContentProvider.ErrorEntryViewItem(ex), monitor);
			}
			finally
			{
				global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.Log.fine("fetchDeferredChildren outer: EXIT");
				monitor.done();
			}
		}
		
		public virtual object getParent(object element)
		{
			// Always null, so the viewer gets no parent chain from this provider.
			return null;
		}
		
		public virtual object[] getElements(object element)
		{
			// The viewer's input is expanded like any other node, through the deferred manager.
			return this.getChildren(element);
		}
		
		public virtual void dispose()
		{
		}
		
		public virtual void inputChanged(org.eclipse.jface.viewers.Viewer viewer, object oldInput, object newInput)
		{
			// The viewer must be an AbstractTreeViewer, or the cast throws. A new manager is built
			// for every input change.
			this._viewer = (org.eclipse.jface.viewers.AbstractTreeViewer)viewer;
			this._deferred = new com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.SidebarDeferredTreeContentManager(this, this, this._viewer);
		}
		
		/// <summary>
		/// Site configurations, favorites and the teams node report children without fetching
		/// anything. ViewItems ask isContainer, and every other element reports none.
		/// </summary>
		public virtual bool hasChildren(object element)
		{
			if (element is ViewItem)
			{
				return isContainer((BaseViewItem)((ViewItem)element));
			}
			if (element is global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)
			{
				return true;
			}
			if (element is global::com.daltedor.sharepoint.view.FavoriteViewItem)
			{
				return true;
			}
			return element is global::com.daltedor.sharepoint.view.AllOffice365TeamsViewItem;
		}
		
		public virtual ISchedulingRule getRule(object @object)
		{
			// Deferred fetch jobs carry no scheduling rule.
			return null;
		}
		
		public virtual bool isContainer()
		{
			// Reports every adapted element as a container to the deferred manager.
			return true;
		}
		
		public virtual ImageDescriptor getImageDescriptor(object @object)
		{
			// Delegates to the workbench adapter registered for the object, and returns null when
			// there is none.
			global::org.eclipse.ui.model.IWorkbenchAdapter a1 = (org.eclipse.ui.model.IWorkbenchAdapter)org.eclipse.core.runtime.Platform.getAdapterManager().getAdapter(@object, (java.lang.Class)typeof(org.eclipse.ui.model.IWorkbenchAdapter));
			if (a1 != null)
			{
				return a1.getImageDescriptor(@object);
			}
			return null;
		}
		
		public virtual string getLabel(object element)
		{
			// Configurations show their friendly name and view items show their name. Anything
			// else falls back to a registered workbench adapter, or to null.
			if (element is global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)
			{
				return ((global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)element).getFriendlyName();
			}
			if (element is global::com.daltedor.sharepoint.view.BaseViewItem)
			{
				return ((global::com.daltedor.sharepoint.view.BaseViewItem)element).getName();
			}
			global::org.eclipse.ui.model.IWorkbenchAdapter a1 = (org.eclipse.ui.model.IWorkbenchAdapter)org.eclipse.core.runtime.Platform.getAdapterManager().getAdapter(element, (java.lang.Class)typeof(org.eclipse.ui.model.IWorkbenchAdapter));
			if (a1 != null)
			{
				return a1.getLabel(element);
			}
			return null;
		}
		
		protected internal virtual bool filter(ISiteConfiguration config)
		{
			// Default hook that keeps every site configuration; the calendar picker overrides it.
			return true;
		}
		
		protected internal QueryArguments createContribAccess()
		{
			// Query arguments asking for items the user can contribute to, under the search access
			// key.
			return new QueryArguments(null, null, null, new string[] { "contributor" }, new string[] { "search.access" });
		}
		
		public static bool isCalendar(BaseViewItem item)
		{
			return item is CalendarLibraryViewItem;
		}
		
		public static bool isCustomList(BaseViewItem item)
		{
			return item is ViewItem && ((ViewItem)item).getContentNode() is global::com.daltedor.contentlibrary.CustomList;
		}
		
		public static bool isSearchContainer(BaseViewItem item)
		{
			// A search node counts as a container only when its searchnode.IsContainer property is
			// true.
			return item is ViewItem && ((ViewItem)item).getContentNode() is SearchNode && item.isTrue("searchnode.IsContainer");
		}
		
		public static ErrorEntryViewItem getNoDataAdapter(System.Exception ex)
		{
			// Builds the same error entry that a failed fetch adds to the tree.
			return new ErrorEntryViewItem(ex);
		}
	}
}
