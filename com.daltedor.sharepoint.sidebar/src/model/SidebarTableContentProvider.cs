/*
 * Defines the contract the sidebar's document viewer uses to get items, and the providers that
 * implement it. Adapter supplies flat defaults: no children, one-segment paths, URL keys and
 * screen-reader text built from an item's type and description. FlatAdapter,
 * SiteConfigurationsProvider and SiteProvider serve a top-level list, built from the model's site
 * configurations or read from a navigation content's view items. LibraryProvider builds a tree of
 * container items once, at construction, and keeps an id-to-container map so it can answer parent,
 * path and key questions without walking the tree. DeferredSidebarTableProvider sends child
 * loading through JFace's DeferredTreeContentManager, so fetchDeferredChildren fills in children
 * away from the viewer call. BaseSingleColumnTreeProvider adds Office 365 group, team and channel
 * handling, refreshes on favorites changes and keeps the single column fitted to the tree, and
 * AllOffice365GroupsSidebarTableProvider is the concrete provider built on it.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.ui.widgets;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.ui.model;
using org.eclipse.ui.progress;

namespace com.daltedor.sharepoint.sidebar.model
{
	/// <summary>
	/// Beyond ITreeContentProvider, a provider must give an item count, the top-level children, a
	/// path and a key for any item, a way back from key to item, a hierarchy flag and accessible
	/// text, and it must be disposable.
	/// </summary>
	[Implements(new string[]
	{
		"org.eclipse.jface.viewers.ITreeContentProvider",
		"com.daltedor.common.Disposable"
	})]
	public interface SidebarTableContentProvider : org.eclipse.jface.viewers.ITreeContentProvider, org.eclipse.jface.viewers.IStructuredContentProvider, org.eclipse.jface.viewers.IContentProvider, global::com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable
	{
		// Counts reported by providers backed by a navigation content's view items;
		// LibraryProvider and SiteProvider both read them from that list, and SiteProvider answers
		// zero when there is no list.
		public interface IViewItemsContainer
		{
			int getTotalResultsCount();

			int getFolderItemCount();
		}

		int getItemsCount();

		[Signature("()Ljava/util/Collection<+Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
		global::java.util.Collection getTopLevelChildren();

		global::org.eclipse.jface.viewers.TreePath getPath(global::com.daltedor.sharepoint.view.BaseViewItem bvi);

		bool isHierarchical();

		// The key returned here is what getItemByKey takes back to an item, so the two must agree
		// within each provider.
		object getPathKey(global::com.daltedor.sharepoint.view.BaseViewItem bvi);

		global::com.daltedor.sharepoint.view.BaseViewItem getItemByKey(object obj);

		string getAccessibilityText(object obj);

		// Abstract base with flat-list defaults for the tree methods. Subclasses must supply
		// elements, count, top-level children and key lookup. Dispose and isDisposed come from
		// DisposableBase.WithCleanup, and the explicit interface members at the end forward to
		// them, because several interfaces declare the same members.
		[Implements(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider"
		})]
		public abstract class Adapter : DisposableBase.WithCleanup, global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider, global::org.eclipse.jface.viewers.ITreeContentProvider, global::org.eclipse.jface.viewers.IStructuredContentProvider, global::org.eclipse.jface.viewers.IContentProvider, global::com.daltedor.common.Disposable, global::org.eclipse.ui.services.IDisposable
		{
			[HideFromJava]
			public abstract object[] getElements(object p0);

			[HideFromJava]
			public abstract BaseViewItem getItemByKey(object p0);

			[HideFromJava]
			public abstract int getItemsCount();

			[HideFromJava]
			public abstract java.util.Collection getTopLevelChildren();

			[LineNumberTable(118)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Adapter()
			{
			}

			// Does nothing; each provider gets its input through its constructor, not through the
			// viewer.
			[LineNumberTable(120)]
			public virtual void inputChanged(global::org.eclipse.jface.viewers.Viewer arg0, object arg1, object arg2)
			{
			}

			// Flat default: no element has children, and hasChildren agrees by returning false.
			[LineNumberTable(121)]
			public virtual object[] getChildren(object element)
			{
				return null;
			}

			[LineNumberTable(122)]
			public virtual object getParent(object arg0)
			{
				return null;
			}

			// Flat default; tree-shaped providers override this along with getChildren, getParent
			// and hasChildren.
			[LineNumberTable(123)]
			public virtual bool isHierarchical()
			{
				return false;
			}

			[LineNumberTable(124)]
			public virtual bool hasChildren(object element)
			{
				return false;
			}

			[LineNumberTable(125)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual global::org.eclipse.jface.viewers.TreePath getPath(BaseViewItem item)
			{
				// In the flat model every item sits at top level, so its path is just the item
				// itself.
				return new TreePath(new object[]
				{
					item
				});
			}

			[LineNumberTable(126)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual object getPathKey(BaseViewItem item)
			{
				// The default key is the item's full URL; the item must not be null.
				return item.getFullUrl();
			}

			[LineNumberTable(new byte[]
			{
				159,
				110,
				98,
				105,
				112,
				105,
				135,
				104,
				110,
				127,
				15
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getAccessibilityText(object item)
			{
				// Pending placeholders of the deferred manager report their own label, and
				// anything that is not a BaseViewItem gets an empty string. When the item's type
				// says to announce it, the accessible type is put before the description with a
				// space, so a type text "Folder" and a description "Reports" give "Folder
				// Reports"; otherwise only the description is returned.
				if (item is global::org.eclipse.ui.progress.PendingUpdateAdapter)
				{
					return ((global::org.eclipse.ui.progress.PendingUpdateAdapter)item).getLabel(item);
				}
				if (!(item is BaseViewItem))
				{
					return "";
				}
				BaseViewItem baseViewItem = (BaseViewItem)item;
				if (baseViewItem.getType().getAnnounceType())
				{
					return new StringBuilder().append(baseViewItem.getAccessibleType()).append(" ").append(baseViewItem.getTextDesc()).toString();
				}
				return baseViewItem.getTextDesc();
			}

			// Both IContentProvider and IDisposable declare dispose, so each gets an explicit
			// member that calls the inherited one.
			void global::org.eclipse.jface.viewers.IContentProvider.dispose()
			{
				this.dispose();
			}

			bool global::com.daltedor.common.Disposable.isDisposed()
			{
				return this.isDisposed();
			}

			void global::org.eclipse.ui.services.IDisposable.dispose()
			{
				this.dispose();
			}
		}

		// Lists Office 365 groups and teams at the top level. Teams open into channels only while
		// channel display is allowed. Channels are loaded through the deferred manager.
		public class AllOffice365GroupsSidebarTableProvider : global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.BaseSingleColumnTreeProvider
		{
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
			private static Logger Log;

			[LineNumberTable(new byte[]
			{
				159,
				32,
				98,
				110,
				106
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void refreshTeam(Office365TeamViewItem team)
			{
				// Updates the team's own label first, then the base refresh reloads its subtree.
				viewer.update(team, null);
				base.refreshTeam(team);
			}

			[LineNumberTable(452)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool isHierarchical()
			{
				// Hierarchy is tied to whether channels can be shown; while it is false,
				// hasChildren is false for every element, so teams stay leaves.
				return Office365TeamChannelViewItem.canShowChannels();
			}

			[LineNumberTable(new byte[]
			{
				159,
				19,
				130,
				105,
				57
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool isAllOffice365TeamsLocation(object element)
			{
				// True for the all-groups view item, or for a navigation content that reports
				// itself as the all-groups location.
				if (!(element is AllOffice365GroupsViewItem))
				{
					if (!(element is NavigationContent) || !((NavigationContent)element).isAllOffice365GroupsLocation())
					{
						return false;
					}
				}
				return true;
			}

			[LineNumberTable(new byte[]
			{
				159,
				17,
				66,
				103,
				144,
				106,
				181,
				103,
				36,
				163
			})]
			[Throws(new string[]
			{
				"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
			})]
			[Signature("(Lcom/daltedor/sharepoint/view/BaseViewItem;Lorg/eclipse/core/runtime/IProgressMonitor;)Ljava/util/List<Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private java.util.List getChildren(BaseViewItem viewItem, global::org.eclipse.core.runtime.IProgressMonitor monitor)
			{
				// Returns an empty list when channels are hidden or the item is not a team.
				// Otherwise the monitor starts a 100-unit task and is closed in the finally block
				// even if filling throws; the exception then reaches fetchDeferredChildren, which
				// turns it into an error entry.
				ArrayList arrayList = new ArrayList();
				if (Office365TeamChannelViewItem.canShowChannels() && viewItem is Office365TeamViewItem)
				{
					try
					{
						monitor.beginTask(null, 100);
						// Both flags are passed as false: channels are requested with refresh off
						// and items are not tagged as coming from the favorites view.
						fillChannelItemsList((Office365TeamViewItem)(object)viewItem, false, false, arrayList);
					}
					finally
					{
						monitor.done();
					}
				}
				return arrayList;
			}

			[LineNumberTable(447)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool hasChildren(object element)
			{
				// A team reports children before its channels are fetched. That way the viewer
				// shows an expander, and opening it goes through getChildren and the deferred
				// manager.
				if (isHierarchical() && element is Office365TeamViewItem)
				{
					return true;
				}
				return false;
			}

			[LineNumberTable(new byte[]
			{
				159,
				41,
				66,
				26
			})]
			static AllOffice365GroupsSidebarTableProvider()
			{
				Log = Logger.getLogger(ClassLiteral<SidebarTableContentProvider.AllOffice365GroupsSidebarTableProvider>.Value.getName());
			}

			[LineNumberTable(new byte[]
			{
				159,
				40,
				66,
				107
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public AllOffice365GroupsSidebarTableProvider(NavigationContent navContent, DocumentsViewer viewer)
				: base(navContent, viewer)
			{
			}

			[LineNumberTable(new byte[]
			{
				159,
				39,
				97,
				67
			})]
			[Signature("(Z)Ljava/util/List<Lcom/daltedor/sharepoint/view/Office365GroupViewItem;>;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override java.util.List fetchGroups(bool refresh)
			{
				// Transforms each group the helper returns into a view item; the refresh flag is
				// passed through unchanged.
				return JColl.collect((object[])Office365GroupsHelper.getOffice365Groups(refresh), Office365GroupViewItem.getTransformer());
			}

			[LineNumberTable(new byte[]
			{
				159,
				38,
				130,
				123,
				119,
				109,
				227,
				61,
				233,
				71
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override bool handleTeamRoot(string teamId)
			{
				// Searches the cached groups for a team with this id and refreshes the first
				// match. It always returns false, so modified carries on with the remaining team
				// ids and then with the channel ids.
				global::java.util.Iterator iterator = base._groups.iterator();
				while (iterator.hasNext())
				{
					Office365GroupViewItem office365GroupViewItem = (Office365GroupViewItem)(object)iterator.next();
					if ((object)office365GroupViewItem is Office365TeamViewItem && String.instancehelper_equals(teamId, office365GroupViewItem.getId()))
					{
						refreshTeam((Office365TeamViewItem)(object)office365GroupViewItem);
						break;
					}
				}
				return false;
			}

			[LineNumberTable(new byte[]
			{
				159,
				35,
				130,
				120,
				43
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override BaseViewItem getItemByKey(object key)
			{
				// Right after a login change no item is resolved by key, and null is returned;
				// otherwise the base searches the top-level groups by path key.
				return navContent.getModel().getLastNavigationContextChangeReason() == NavigationContent.NavigationContextChangeReason.Login ? null : base.getItemByKey(key);
			}

			[LineNumberTable(new byte[]
			{
				159,
				33,
				66,
				110
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void refreshTeams()
			{
				// Full viewer refresh; modified falls back to this when a channel's parent team is
				// not known.
				viewer.refresh();
			}

			[LineNumberTable(new byte[]
			{
				159,
				28,
				98,
				105,
				116,
				110,
				115,
				163,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object[] getChildren(object element)
			{
				// For the navigation content root, returns every group followed by a BrowseUpItem;
				// with three groups the array holds four entries, with browse-up last. Any other
				// element goes to the deferred manager, which returns a placeholder and schedules
				// fetchDeferredChildren. Without a viewer there is no manager, and the result is
				// an empty array.
				object result;
				if (element is NavigationContent)
				{
					// One slot more than the group count holds the browse-up entry; toArray fills
					// the first size slots.
					BaseViewItem[] array = new BaseViewItem[base._groups.size() + 1];
					base._groups.toArray(array);
					array[base._groups.size()] = new BrowseUpItem();
					result = array;
				}
				else
				{
					DeferredTreeContentManager deferred = getDeferred();
					result = ((deferred == null) ? new object[0] : deferred.getChildren(element));
				}
				return (object[])result;
			}

			[LineNumberTable(new byte[]
			{
				159,
				24,
				66,
				106,
				112,
				159,
				6,
				105,
				112,
				111,
				255,
				10,
				72,
				112,
				103,
				240,
				57,
				98,
				118,
				179,
				112,
				103,
				4,
				69,
				112,
				135
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void fetchDeferredChildren(object element, global::org.eclipse.ui.progress.IElementCollector collector, global::org.eclipse.core.runtime.IProgressMonitor monitor)
			{
				// Called by the deferred manager to fill an element's children. The all-groups
				// location receives every cached group, and a team receives its channels; other
				// elements add nothing. Any exception is logged and added to the collector as an
				// error entry item, so it reaches the viewer. The monitor is closed in every case.
				try
				{
					if (isAllOffice365TeamsLocation(element))
					{
						Log.fine("365.fetchDeferredChildren outer: adding Office 365 teams/groups to collector");
						collector.add(base._groups.toArray(new BaseViewItem[base._groups.size()]), monitor);
					}
					else if (element is Office365TeamViewItem)
					{
						Log.fine("365.fetchDeferredChildren outer: adding Office 365 team channels to collector");
						java.util.List children = getChildren((Office365GroupViewItem)element, monitor);
						collector.add(children.toArray(new BaseViewItem[children.size()]), monitor);
					}
				}
				catch (global::System.Exception ex)
				{
					Log.log(Level.SEVERE, "365.fetchDeferredChildren failed.", ex);
					collector.add(new SidebarTreeContentProvider.ErrorEntryViewItem(ex), monitor);
				}
				finally
				{
					Log.fine("365.fetchDeferredChildren outer: done");
					monitor.done();
				}
			}

			[LineNumberTable(514)]
			public virtual bool filter(BaseViewItem item)
			{
				// Accepts groups, which includes teams if they derive from the group item, and
				// channels; every other item is rejected.
				if (!(item is Office365GroupViewItem) && !(item is Office365TeamChannelViewItem))
				{
					return false;
				}
				return true;
			}

			[LineNumberTable(519)]
			public override bool isContainer()
			{
				// The no-argument form from IDeferredWorkbenchAdapter answers true for the
				// provider as a whole.
				return true;
			}

			[LineNumberTable(524)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool isContainer(BaseViewItem item)
			{
				// Per-item answer, which goes by hasChildren, so only teams count while channels
				// are shown.
				return hasChildren(item);
			}

			[LineNumberTable(529)]
			public override global::org.eclipse.core.runtime.jobs.ISchedulingRule getRule(object @object)
			{
				// No scheduling rule, so deferred fetch jobs for different elements do not block
				// one another.
				return null;
			}

			[LineNumberTable(534)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override int getItemsCount()
			{
				// Counts the cached groups only; the browse-up entry added by getChildren is not
				// counted.
				return base._groups.size();
			}
		}

		// Shared base for Office 365 tree providers. It keeps the top-level groups and a
		// channel-to-team map, reacts to favorite team and channel changes by refreshing the
		// affected teams, and resizes the single tree column so it is never narrower than the
		// visible area.
		[Implements(new string[]
		{
			"com.daltedor.sharepoint.sidebar.favorites.ISpecialFavoritesEventListener"
		})]
		public abstract class BaseSingleColumnTreeProvider : global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.DeferredSidebarTableProvider, ISpecialFavoritesEventListener
		{
			// Groups and teams shown at the top level; read by getTopLevelChildren, getItemByKey
			// and the subclass.
			[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/view/Office365GroupViewItem;>;")]
			protected internal java.util.List _groups;

			internal NavigationContent navContent;

			// Maps a channel id to its team. fillChannelItemsList fills it and modified reads it.
			// Every access locks on the map itself, because filling can happen in deferred fetch
			// jobs while favorites events read it.
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/view/Office365TeamViewItem;>;")]
			private Map _channelParents;

			// Concurrent map that only ever stores true; an entry exists while the element is
			// marked.
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/Map<Ljava/lang/Object;Ljava/lang/Boolean;>;")]
			private Map _markedForRefresh;

			internal Tree tree;

			// Set while a column fit is queued, so resize and expand events that arrive in that
			// time do not queue another; TreeChangeRunnable clears it when it ends.
			private bool _packing;

			// Usable width at the last fit, starting at zero; a resize that leaves it unchanged
			// skips repacking.
			private int _lastWidth;

			protected internal abstract bool handleTeamRoot(string teamId);

			protected internal abstract void refreshTeams();

			[Signature("(Z)Ljava/util/List<Lcom/daltedor/sharepoint/view/Office365GroupViewItem;>;")]
			protected internal abstract java.util.List fetchGroups(bool refresh);

			[LineNumberTable(new byte[]
			{
				159,
				81,
				97,
				67,
				100,
				155,
				115
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool markForRefresh(object elem, bool mark)
			{
				// Returns the previous mark. Marking an element twice returns false then true, and
				// clearing a marked element returns true.
				Boolean value = (mark ? ((Boolean)_markedForRefresh.put(elem, Boolean.valueOf(true))) : ((Boolean)_markedForRefresh.remove(elem)));
				if (value != null && value.booleanValue())
				{
					return true;
				}
				return false;
			}

			[LineNumberTable(new byte[]
			{
				159,
				83,
				162,
				112
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual void refreshTeam(Office365TeamViewItem team)
			{
				// Reloads the team's subtree without updating labels; the all-groups subclass
				// updates the team's label first.
				viewer.refresh(team, false);
			}

			[LineNumberTable(new byte[]
			{
				159,
				79,
				130,
				102,
				110,
				106,
				2,
				233,
				70,
				104,
				119,
				111,
				117,
				101,
				103,
				170,
				235,
				57,
				57,
				240,
				76,
				122,
				41,
				138
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void modified(string[] teamIds, string[] channelIds, bool removed)
			{
				// Each team id is handed to handleTeamRoot, and the first true stops the whole
				// call. Each channel id is then mapped to its parent team. If any channel is
				// unknown, the whole list is refreshed and nothing more is done. Otherwise each
				// distinct parent is refreshed once, because the set drops duplicates: two changed
				// channels of one team give one refresh.
				if (teamIds.Length > 0)
				{
					string[] array = teamIds;
					int num = array.Length;
					for (int num2 = 0; num2 < num; num2++)
					{
						string teamId = array[num2];
						if (handleTeamRoot(teamId))
						{
							return;
						}
					}
				}
				HashSet hashSet = new HashSet();
				string[] obj = channelIds;
				int num3 = obj.Length;
				for (int num4 = 0; num4 < num3; num4++)
				{
					string channelId = obj[num4];
					// The lock is taken per lookup, so fills from deferred jobs can interleave
					// between ids.
					lock (_channelParents)
					{
						Office365TeamViewItem office365TeamViewItem = (Office365TeamViewItem)_channelParents.get(channelId);
						if (office365TeamViewItem == null)
						{
							refreshTeams();
							return;
						}
						hashSet.add(office365TeamViewItem);
					}
				}
				Iterator iterator = hashSet.iterator();
				while (iterator.hasNext())
				{
					Office365TeamViewItem team = (Office365TeamViewItem)(object)iterator.next();
					refreshTeam(team);
				}
			}

			[LineNumberTable(new byte[]
			{
				159,
				67,
				162,
				239,
				81
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void showTeamsCallout(object element)
			{
				// The runnable does all the widget work and is handed to JUIUtil.syncExec, since
				// this is reached from fillChannelItemsList, which can run inside a deferred
				// fetch.
				JUIUtil.syncExec(new TeamsCalloutRunnable(this, element));
			}

			[Signature("()Ljava/util/Collection<+Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[LineNumberTable(335)]
			public override global::java.util.Collection getTopLevelChildren()
			{
				// Returns the live group list, not a copy.
				return _groups;
			}

			[LineNumberTable(new byte[]
			{
				159,
				72,
				66,
				108
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void added(string[] teamIds, string[] channelIds)
			{
				// Favorites listener callback; additions and removals take the same path through
				// modified.
				modified(teamIds, channelIds, false);
			}

			[LineNumberTable(new byte[]
			{
				159,
				71,
				98,
				108
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void removed(string[] teamIds, string[] channelIds)
			{
				modified(teamIds, channelIds, true);
			}

			[LineNumberTable(new byte[]
			{
				159,
				70,
				129,
				69,
				105,
				104,
				117,
				107,
				107,
				111,
				53,
				248,
				61,
				240,
				71
			})]
			[Signature("(Lcom/daltedor/sharepoint/view/Office365TeamViewItem;ZZLjava/util/List<Lcom/daltedor/sharepoint/view/BaseViewItem;>;)V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual void fillChannelItemsList(Office365TeamViewItem teamItem, bool isFromFavView, bool refresh, java.util.List channelItemsList)
			{
				// Fetches the team's channels and shows the callout anchored at the team's row. It
				// then appends one channel view item per channel to the caller's list and records
				// the team as that channel's parent. The callout is requested on every call,
				// before the loop.
				IOffice365TeamChannel[] channels = teamItem.getChannels(refresh);
				showTeamsCallout(teamItem);
				IOffice365TeamChannel[] array = channels;
				int num3 = array.Length;
				for (int i = 0; i < num3; i++)
				{
					IOffice365TeamChannel channel = array[i];
					Office365TeamChannelViewItem office365TeamChannelViewItem = new Office365TeamChannelViewItem(channel, isFromFavView);
					channelItemsList.add(office365TeamChannelViewItem);
					// Locked because modified reads this map from favorites events.
					lock (_channelParents)
					{
						_channelParents.put(office365TeamChannelViewItem.getId(), teamItem);
					}
				}
			}

			[LineNumberTable(324)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object getPathKey(BaseViewItem item)
			{
				// Uses the item's own key rather than the URL default of Adapter.
				return item.getPathKey();
			}

			[LineNumberTable(329)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override BaseViewItem getItemByKey(object key)
			{
				// Linear search over the top-level groups only, so channel items are never found
				// by key here.
				return (BaseViewItem)JColl.find(getTopLevelChildren(), new PathKeyPredicate(this, key));
			}

			[LineNumberTable(new byte[]
			{
				159,
				56,
				66,
				234,
				159,
				143,
				108,
				236,
				160,
				113,
				104,
				109,
				148,
				110,
				242,
				71,
				148
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public BaseSingleColumnTreeProvider(NavigationContent navContent, global::com.daltedor.sharepoint.sidebar.controls.DocumentsViewer viewer)
				: base(viewer)
			{
				// The maps are created first, then the tree is taken from the viewer for resize
				// events. The Disposable returned by the favorites registration is passed to
				// forDisposal of the WithCleanup base. Expansion and content-change listeners are
				// then added, and all of them lead to handleTreeChangeAsync.
				_channelParents = new HashMap();
				_markedForRefresh = new ConcurrentHashMap();
				this.navContent = navContent;
				tree = viewer.getTree();
				tree.addListener(SWT.Resize, new TreeResizeListener(this));
				forDisposal((Disposable)FavoriteTeamsAndChannelsHelper.addListener(this));
				viewer.addTreeListener(new TreeExpansionHandler(this));
				viewer.addListener(new TreeContentChangeHandler(this));
			}

			[LineNumberTable(new byte[]
			{
				159,
				51,
				65,
				67,
				118,
				130,
				136,
				109,
				141,
				239,
				75
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal void handleTreeChangeAsync(bool contentChange)
			{
				// Coalesces fits: if one is already queued or the tree is disposed, the event is
				// dropped, even when it is a content change. Otherwise it sets the flag, toggles
				// redraw and queues TreeChangeRunnable through JUIUtil.asyncExec.
				if (!_packing && !tree.isDisposed())
				{
					_packing = true;
					tree.setRedraw(false);
					tree.setRedraw(true);
					JUIUtil.asyncExec(new TreeChangeRunnable(this, contentChange));
				}
			}

			[LineNumberTable(new byte[]
			{
				159,
				46,
				161,
				67,
				109,
				120,
				148,
				111,
				118,
				104,
				106,
				102,
				105,
				136
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual void handleTreeChange(bool contentChange)
			{
				// Usable width is the tree's width minus the vertical bar's width when the bar is
				// visible: 300 wide with a 17-pixel bar gives 283. After a content change, or when
				// that width differs from the last fit, the column is packed to its content. If
				// the packed width is below the usable width, the column is stretched to fill it,
				// and the new width is recorded.
				ScrollBar verticalBar = tree.getVerticalBar();
				int scrollBarWidth = (verticalBar.isVisible() ? verticalBar.getSize().x : 0);
				int usableWidth = tree.getBounds().width - scrollBarWidth;
				TreeColumn column = tree.getColumn(0);
				// A column without a parent tree stops the fit early, and the recorded width stays
				// as it was.
				if (column.getParent() == null)
				{
					return;
				}
				if (contentChange || _lastWidth != usableWidth)
				{
					column.pack();
					int width = column.getWidth();
					if (width < usableWidth)
					{
						column.setWidth(usableWidth);
					}
					_lastWidth = usableWidth;
				}
			}

			[LineNumberTable(new byte[]
			{
				159,
				58,
				161,
				67
			})]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static void setPacking(BaseSingleColumnTreeProvider provider, bool packing)
			{
				// Static accessor the queued runnable uses to clear the packing flag.
				provider._packing = packing;
			}

			// Read access to the navigation content for subclasses; the setter is private.
			[Modifiers(Modifiers.Protected | Modifiers.Final)]
			protected internal NavigationContent _navContent
			{
				[HideFromJava]
				get
				{
					return navContent;
				}
				[HideFromJava]
				private set
				{
					navContent = value;
				}
			}

			[Modifiers(Modifiers.Protected | Modifiers.Final)]
			protected internal Tree _tree
			{
				[HideFromJava]
				get
				{
					return tree;
				}
				[HideFromJava]
				private set
				{
					tree = value;
				}
			}

			// Locates the tree row for the element and does nothing if the row has no TreeItem.
			// The callout anchor is half the row's x and JUIUtil.scale(150) above its y, converted
			// to display coordinates. For a row at 40,200 where the scale gives 150, the anchor is
			// 20,50 in tree coordinates.
			[SpecialName]
			[EnclosingMethod(null, "showTeamsCallout", "(Ljava.lang.Object;)V")]
			internal class TeamsCalloutRunnable : global::java.lang.Object, global::java.lang.Runnable
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal BaseSingleColumnTreeProvider outer;

				[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
				private object element;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					239,
					161,
					46
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal TeamsCalloutRunnable(BaseSingleColumnTreeProvider provider, object obj)
				{
					outer = provider;
					element = obj;
				}

				[LineNumberTable(new byte[]
				{
					159,
					66,
					130,
					120,
					100,
					98,
					104,
					104,
					102,
					102,
					102,
					102,
					102,
					102,
					255,
					17,
					58,
					232,
					71
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void run()
				{
					TreeItem treeItem = outer.viewer.findControlItem(element);
					if (treeItem == null)
					{
						return;
					}
					Rectangle bounds = treeItem.getBounds();
					Tree parent = treeItem.getParent();
					NotificationsFactory.INSTANCE.showCallout(SideBarMessages.GenericCalloutTitle, SideBarMessages.TreeViewCalloutText, SideBarMessages.GenericCalloutButton, SideBarMessages.GenericCalloutHyperlinkText, "https://docs.example/documentation/sharepoint/outlook/gettingstarted", parent.toDisplay(new Point(bounds.x / 2, bounds.y - JUIUtil.scale(150))), "Top", Boolean.valueOf(false));
				}
			}

			// Matches an item whose path key equals the searched key; JTextUtil.nullEquals does
			// the compare, and the object overload casts and forwards.
			[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[SpecialName]
			[EnclosingMethod(null, "getItemByKey", "(Ljava.lang.Object;)Lcom.daltedor.sharepoint.view.BaseViewItem;")]
			internal class PathKeyPredicate : global::java.lang.Object, global::com.daltedor.common.collections.Predicate
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal BaseSingleColumnTreeProvider outer;

				[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
				private object key;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					239,
					161,
					72
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal PathKeyPredicate(BaseSingleColumnTreeProvider provider, object obj)
				{
					outer = provider;
					key = obj;
				}

				[LineNumberTable(330)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(BaseViewItem item)
				{
					return JTextUtil.nullEquals(key, outer.getPathKey(item));
				}

				[LineNumberTable(1)]
				[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(object obj)
				{
					return evaluate((BaseViewItem)obj);
				}
			}

			// A resize counts as a non-content change, so the column is refitted only when the
			// usable width changed.
			[SpecialName]
			[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.model.NavigationContent;Lcom.daltedor.sharepoint.sidebar.controls.DocumentsViewer;)V")]
			internal class TreeResizeListener : global::java.lang.Object, global::org.eclipse.swt.widgets.Listener
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal BaseSingleColumnTreeProvider outer;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					232,
					161,
					90
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal TreeResizeListener(BaseSingleColumnTreeProvider provider)
				{
					outer = provider;
				}

				[LineNumberTable(348)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void handleEvent(Event @event)
				{
					outer.handleTreeChangeAsync(false);
				}
			}

			// Expanding or collapsing changes the visible rows, so both force a repack.
			[SpecialName]
			[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.model.NavigationContent;Lcom.daltedor.sharepoint.sidebar.controls.DocumentsViewer;)V")]
			internal class TreeExpansionHandler : global::java.lang.Object, global::org.eclipse.jface.viewers.ITreeViewerListener
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal BaseSingleColumnTreeProvider outer;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					232,
					161,
					93
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal TreeExpansionHandler(BaseSingleColumnTreeProvider provider)
				{
					outer = provider;
				}

				[LineNumberTable(353)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void treeExpanded(global::org.eclipse.jface.viewers.TreeExpansionEvent @event)
				{
					outer.handleTreeChangeAsync(true);
				}

				[LineNumberTable(355)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void treeCollapsed(global::org.eclipse.jface.viewers.TreeExpansionEvent @event)
				{
					outer.handleTreeChangeAsync(true);
				}
			}

			// New rows in the viewer force a repack as well.
			[SpecialName]
			[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.model.NavigationContent;Lcom.daltedor.sharepoint.sidebar.controls.DocumentsViewer;)V")]
			internal class TreeContentChangeHandler : global::java.lang.Object, DocumentsViewer.TreeContentChange
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal BaseSingleColumnTreeProvider outer;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					232,
					161,
					100
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal TreeContentChangeHandler(BaseSingleColumnTreeProvider provider)
				{
					outer = provider;
				}

				[LineNumberTable(358)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void onContentChange(BaseViewItem[] addedItems)
				{
					outer.handleTreeChangeAsync(true);
				}
			}

			// Runs later, after the queuing event. It only fits when the tree is alive and has at
			// least one column, since the fit reads column 0. The fit runs inside
			// JUIUtil.singleRedraw, and the finally block clears the packing flag even if the fit
			// throws, so later events can queue again.
			[SpecialName]
			[EnclosingMethod(null, "handleTreeChangeAsync", "(Z)V")]
			internal class TreeChangeRunnable : global::java.lang.Object, global::java.lang.Runnable
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal BaseSingleColumnTreeProvider outer;

				[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
				private bool contentChange;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					97,
					67,
					239,
					161,
					115
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal TreeChangeRunnable(BaseSingleColumnTreeProvider provider, bool b)
				{
					outer = provider;
					contentChange = b;
				}

				[LineNumberTable(372)]
				[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
				internal static BaseSingleColumnTreeProvider getProvider(TreeChangeRunnable runnable)
				{
					return runnable.outer;
				}

				[LineNumberTable(new byte[]
				{
					159,
					49,
					162,
					127,
					7,
					223,
					3,
					109,
					36,
					131
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void run()
				{
					try
					{
						if (JUIUtil.notDisposed((Widget)outer.tree) && outer.tree.getColumnCount() > 0)
						{
							JUIUtil.singleRedraw(outer.tree, new TreeRedrawHandler(this, contentChange));
						}
					}
					finally
					{
						setPacking(outer, false);
					}
				}

				/// <summary>
				/// Callback given to singleRedraw; it runs the fit with the flag captured when the
				/// change was queued, and the Control overload casts and forwards.
				/// </summary>
				[Signature("Ljava/lang/Object;Lcom/daltedor/common/ui/widgets/IOnSingleRedraw<Lorg/eclipse/swt/widgets/Tree;>;")]
				[SpecialName]
				[EnclosingMethod(null, "run", "()V")]
				internal class TreeRedrawHandler : global::java.lang.Object, IOnSingleRedraw
				{
					[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
					internal TreeChangeRunnable outer;

					[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
					private bool contentChange;

					[LineNumberTable(377)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public virtual void onSetRedraw(Tree ctrl)
					{
						TreeChangeRunnable.getProvider(outer).handleTreeChange(contentChange);
					}

					[LineNumberTable(new byte[]
					{
						159,
						142,
						97,
						67,
						239,
						161,
						119
					})]
					[MethodImpl(MethodImplOptions.NoInlining)]
					internal TreeRedrawHandler(TreeChangeRunnable runnable, bool b)
					{
						outer = runnable;
						contentChange = b;
					}

					[LineNumberTable(1)]
					[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public virtual void onSetRedraw(Control c)
					{
						onSetRedraw((Tree)(object)c);
					}
				}
			}
		}

		// The provider also serves as its own deferred workbench adapter. A
		// DeferredTreeContentManager is created on first use and drives fetchDeferredChildren for
		// it. getElements routes the root through getChildren, so roots and children share one
		// path.
		[Implements(new string[]
		{
			"org.eclipse.ui.progress.IDeferredWorkbenchAdapter"
		})]
		public abstract class DeferredSidebarTableProvider : global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.Adapter, global::org.eclipse.ui.progress.IDeferredWorkbenchAdapter, global::org.eclipse.ui.model.IWorkbenchAdapter
		{
			internal DocumentsViewer viewer;

			private DeferredTreeContentManager _deferred;

			[HideFromJava]
			public abstract void fetchDeferredChildren(object p0, global::org.eclipse.ui.progress.IElementCollector p1, global::org.eclipse.core.runtime.IProgressMonitor p2);

			[HideFromJava]
			public abstract bool isContainer();

			[HideFromJava]
			public abstract global::org.eclipse.core.runtime.jobs.ISchedulingRule getRule(object p0);

			[LineNumberTable(new byte[]
			{
				159,
				93,
				66,
				137,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal DeferredSidebarTableProvider(DocumentsViewer viewer)
			{
				this.viewer = viewer;
			}

			[LineNumberTable(new byte[]
			{
				159,
				92,
				162,
				113,
				148
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal virtual DeferredTreeContentManager getDeferred()
			{
				// Built lazily; while there is no viewer it stays null, and each call tries again.
				if (_deferred == null && viewer != null)
				{
					this._deferred = new DeferredContentManager(this, this, viewer);
				}
				return _deferred;
			}

			[LineNumberTable(211)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object[] getElements(object element)
			{
				return getChildren(element);
			}

			[LineNumberTable(216)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ImageDescriptor getImageDescriptor(object o)
			{
				// Image from the item's general image; anything other than a BaseViewItem has no
				// image.
				return (!(o is BaseViewItem)) ? null : ImageDescriptor.createFromImage(((BaseViewItem)o).getImage(ImgType.General));
			}

			[LineNumberTable(221)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getLabel(object o)
			{
				return (!(o is BaseViewItem)) ? null : ((BaseViewItem)o).getName();
			}

			[Modifiers(Modifiers.Protected | Modifiers.Final)]
			protected internal DocumentsViewer _viewer
			{
				[HideFromJava]
				get
				{
					return viewer;
				}
				[HideFromJava]
				private set
				{
					viewer = value;
				}
			}

			// Manager subclass whose adapter lookup passes the platform's adapter for the element
			// and the provider to JTextUtil.valOrDefault; the provider stands in where the element
			// has none, so fetching goes through its fetchDeferredChildren.
			[SpecialName]
			[EnclosingMethod(null, "getDeferred", "()Lorg.eclipse.ui.progress.DeferredTreeContentManager;")]
			internal class DeferredContentManager : DeferredTreeContentManager
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal DeferredSidebarTableProvider outer;

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					232,
					160,
					203
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal DeferredContentManager(DeferredSidebarTableProvider provider, ITreeContentProvider a, AbstractTreeViewer b)
					: base(a, b)
				{
					outer = provider;
				}

				[LineNumberTable(205)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				protected internal override IDeferredWorkbenchAdapter getAdapter(object element)
				{
					return (IDeferredWorkbenchAdapter)JTextUtil.valOrDefault(base.getAdapter(element), outer);
				}
			}
		}

		// Flat list over an input fixed at construction. Elements, count and key lookup are all
		// derived from getTopLevelChildren, which subclasses supply.
		[Signature("<Input:Ljava/lang/Object;>Lcom/daltedor/sharepoint/sidebar/model/SidebarTableContentProvider$Adapter;")]
		public abstract class FlatAdapter : global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.Adapter
		{
			[Signature("TInput;")]
			internal object input;

			[Signature("()Ljava/util/Collection<+Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			public abstract override global::java.util.Collection getTopLevelChildren();

			[LineNumberTable(145)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(TInput;)V")]
			public FlatAdapter(object input)
			{
				this.input = input;
			}

			[LineNumberTable(146)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object[] getElements(object root)
			{
				global::java.util.Collection topLevelChildren = getTopLevelChildren();
				// The root argument is ignored; the typed empty array makes the result a
				// BaseViewItem array sized to the collection.
				return topLevelChildren.toArray(new BaseViewItem[0]);
			}

			[LineNumberTable(147)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override int getItemsCount()
			{
				return getTopLevelChildren().size();
			}

			[LineNumberTable(151)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override BaseViewItem getItemByKey(object key)
			{
				// Linear search comparing the given key with getPathKey of each top-level item.
				return (BaseViewItem)JColl.find(getTopLevelChildren(), new PathKeyPredicate(this, key));
			}

			[Modifiers(Modifiers.Protected | Modifiers.Final)]
			protected internal object _input
			{
				[HideFromJava]
				get
				{
					return input;
				}
				[HideFromJava]
				private set
				{
					input = value;
				}
			}

			/// <summary>
			/// Same matching as the predicate of the single-column provider, but tied to this
			/// adapter's getPathKey.
			/// </summary>
			[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[SpecialName]
			[EnclosingMethod(null, "getItemByKey", "(Ljava.lang.Object;)Lcom.daltedor.sharepoint.view.BaseViewItem;")]
			internal class PathKeyPredicate : global::java.lang.Object, global::com.daltedor.common.collections.Predicate
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal FlatAdapter outer;

				[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Final)]
				private object key;

				[LineNumberTable(152)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(BaseViewItem item)
				{
					return JTextUtil.nullEquals(key, outer.getPathKey(item));
				}

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					239,
					160,
					150
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal PathKeyPredicate(FlatAdapter adapter, object obj)
				{
					outer = adapter;
					key = obj;
				}

				[LineNumberTable(1)]
				[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(object obj)
				{
					return evaluate((BaseViewItem)obj);
				}
			}
		}

		// Builds the tree for a library view once, in the constructor, and answers tree queries
		// from it. The root kind is chosen from the grouping settings, every view item is added
		// under it, and the back link goes directly under the root. _itemsParents lets parent,
		// path, remove and refresh find an item's container by id.
		[Implements(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider$IViewItemsContainer"
		})]
		public class LibraryProvider : global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.Adapter, global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.IViewItemsContainer, global::org.eclipse.jface.viewers.ITreeContentProvider
		{
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
			private static Logger Log;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private ContainerViewItem _root;

			// Maps a view item id to the container it was placed in; an item missing from it has
			// no parent and no path here.
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/view/ContainerViewItem;>;")]
			private Map _itemsParents;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private NavigationContent _input;

			[LineNumberTable(new byte[]
			{
				159,
				1,
				130,
				233,
				61,
				236,
				69,
				104,
				99,
				114,
				108,
				124,
				116,
				99,
				227,
				61,
				237,
				72,
				110,
				100,
				159,
				20,
				105,
				111,
				159,
				2,
				117,
				122,
				48,
				141,
				112,
				191,
				0,
				126,
				42,
				138,
				105,
				116
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public LibraryProvider(NavigationContent input)
			{
				_itemsParents = new HashMap();
				_input = input;
				int isPathTree = 0;
				LibraryView view = _input.getNavigationData().getView();
				// The pseudo path field is looked for in the view's own group-by info, while
				// ordinary grouping below reads input.getGroupBy; the two come from different
				// sources.
				if (view != null && view.getGroupByInfo() != null)
				{
					SortingField[] groupByFields = view.getGroupByInfo().groupByFields;
					int num2 = groupByFields.Length;
					for (int i = 0; i < num2; i++)
					{
						SortingField sortingField = groupByFields[i];
						if (String.instancehelper_equals("---pseudopathfield---", sortingField.fieldName))
						{
							isPathTree = 1;
							break;
						}
					}
				}
				string firstNonIconColumn = SidebarModel.ListTableVisibleColumns.getFirstNonIconColumn(input.getVisibleColumns());
				if (isPathTree != 0)
				{
					// In path mode the root is built from the current folder's path.
					_root = new TreeViewItem(null, ((ContentNode)_input.getNavigationData().getFolder()).getPath(), "", firstNonIconColumn);
				}
				else
				{
					GroupByInfo groupBy = input.getGroupBy();
					if (groupBy == null || groupBy.groupByFields.Length == 0)
					{
						// Without grouping fields the root is built with a null group field and no
						// further fields.
						_root = new GroupByViewItem(null, null, "I am the root of the Tree", null, "", null, null, null);
					}
					else
					{
						ArrayList arrayList = new ArrayList(groupBy.groupByFields.Length);
						SortingField[] groupByFields2 = groupBy.groupByFields;
						int num3 = groupByFields2.Length;
						for (int i = 0; i < num3; i++)
						{
							SortingField sortingField2 = groupByFields2[i];
							arrayList.add(sortingField2.fieldName);
						}
						// Group fields A, B, C give a root that groups by A and is handed the
						// remaining list B, C; remove(0) takes the first entry and shifts the rest
						// down.
						string firstGroupByField = (string)arrayList.remove(0);
						_root = new GroupByViewItem(null, null, "I am the root of the Tree", null, "", firstGroupByField, arrayList, firstNonIconColumn);
					}
				}
				// Each item goes through add, which also records its container.
				Iterator iterator = input.getViewItems().iterator();
				while (iterator.hasNext())
				{
					ViewItem viewItem = (ViewItem)(object)iterator.next();
					add(viewItem);
				}
				if (input.getBackLink() != null)
				{
					// The back link is added to the root directly and is not entered in
					// _itemsParents.
					_root.add(input.getBackLink());
				}
			}

			[LineNumberTable(new byte[]
			{
				158,
				242,
				98,
				120
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual TreePath remove(ViewItem item)
			{
				// Drops the id mapping and asks the former container to remove the item; an
				// unknown item gives null.
				ContainerViewItem containerViewItem = (ContainerViewItem)_itemsParents.remove(item.getId());
				return containerViewItem?.remove(item);
			}

			[LineNumberTable(new byte[]
			{
				158,
				244,
				162,
				120
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool refresh(ViewItem item)
			{
				// False when the item is unknown or its container does not report a refresh.
				ContainerViewItem containerViewItem = (ContainerViewItem)_itemsParents.get(item.getId());
				if (containerViewItem != null && containerViewItem.refresh(item))
				{
					return true;
				}
				return false;
			}

			[LineNumberTable(new byte[]
			{
				158,
				247,
				162,
				110,
				116,
				99,
				99,
				99,
				9,
				196
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual TreePath add(ViewItem item)
			{
				// The root picks the container and the mapping records it. The loop then climbs to
				// the topmost container below the root: an item placed in group B under group A
				// yields A's path. When the root itself received the item, the root's own path is
				// returned.
				ContainerViewItem containerViewItem = _root.add(item);
				_itemsParents.put(item.getId(), containerViewItem);
				BaseViewItem baseViewItem = item;
				for (; containerViewItem != null; containerViewItem = getParent(containerViewItem))
				{
					baseViewItem = containerViewItem;
				}
				return getPath(baseViewItem);
			}

			[LineNumberTable(new byte[]
			{
				158,
				225,
				98,
				99,
				105,
				127,
				0,
				105,
				109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public new virtual ContainerViewItem getParent(object element)
			{
				// View items find their container through the map, and containers ask their own
				// parent. The root is reported as null, so top-level elements have no parent as
				// JFace expects.
				ContainerViewItem containerViewItem = null;
				if (element is ViewItem)
				{
					containerViewItem = (ContainerViewItem)_itemsParents.get(((ViewItem)element).getId());
				}
				else if (element is ContainerViewItem)
				{
					containerViewItem = ((ContainerViewItem)element).getParent();
				}
				return (containerViewItem != null && containerViewItem != _root) ? containerViewItem : null;
			}

			[LineNumberTable(new byte[]
			{
				158,
				232,
				162,
				100,
				99,
				105,
				111,
				120,
				100,
				99
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override TreePath getPath(BaseViewItem baseViewItem)
			{
				// A null item gives null. Containers know their own path. A view item's path is
				// its container's path with the item appended, and an unmapped item gives null.
				if (baseViewItem == null)
				{
					return null;
				}
				if (baseViewItem is ContainerViewItem)
				{
					return ((ContainerViewItem)baseViewItem).getTreePath();
				}
				ContainerViewItem containerViewItem = (ContainerViewItem)_itemsParents.get(baseViewItem.getId());
				if (containerViewItem == null)
				{
					return null;
				}
				return containerViewItem.getTreePath().createChildPath(baseViewItem);
			}

			[LineNumberTable(new byte[]
			{
				158,
				220,
				162,
				103,
				114,
				116,
				119,
				109,
				106,
				113,
				127,
				2,
				122,
				109,
				234,
				55,
				236,
				76
			})]
			public static string getAccessibilityText(BaseViewItem baseItem, TableVisibleColumn[] visibleColumns)
			{
				// For each visible column, the Type column uses the accessible type and any other
				// column uses the item's cell value; empty values are skipped. Each part is the
				// column's display name, or the type label for Type, then a space and the value,
				// and parts are joined by a comma and a space. For a checked-out document, the
				// checked-out text comes before the type value.
				StringBuilder stringBuilder = new StringBuilder();
				TableVisibleColumn[] array = visibleColumns;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					TableVisibleColumn tableVisibleColumn = array[i];
					bool isTypeColumn = String.instancehelper_equals("Type", tableVisibleColumn.getName());
					string text = (!isTypeColumn ? baseItem.getValueForColumn(tableVisibleColumn) : baseItem.getAccessibleType());
					if (!JTextUtil.notEmpty(text))
					{
						continue;
					}
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append(',').append(' ');
					}
					stringBuilder.append(!isTypeColumn ? tableVisibleColumn.getDisplayName() : SideBarMessages.AccessibilityType).append(' ');
					if (isTypeColumn && baseItem is DocumentItem && ((DocumentItem)baseItem).isCheckedOut())
					{
						stringBuilder.append(SideBarMessages.AccessibilityCheckedOut);
					}
					stringBuilder.append(text);
				}
				return stringBuilder.toString();
			}

			[LineNumberTable(601)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override int getItemsCount()
			{
				// Counts the input's view items rather than the tree's nodes, so the back link and
				// group containers are not counted.
				return _input.getViewItems().size();
			}

			[LineNumberTable(602)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int getTotalResultsCount()
			{
				return _input.getViewItems().getTotalResultsCount();
			}

			[LineNumberTable(603)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int getFolderItemCount()
			{
				return _input.getViewItems().getFolderItemCount();
			}

			[LineNumberTable(604)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool isHierarchical()
			{
				return _input.isTrue("IsGroupByViewLocation");
			}

			[LineNumberTable(631)]
			[Signature("()Ljava/util/Collection<Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override global::java.util.Collection getTopLevelChildren()
			{
				// Once disposed, a new empty list is returned; otherwise the root's children are
				// returned directly.
				global::java.util.Collection collection = ((!JUIUtil.notDisposed((Disposable)this)) ? new ArrayList() : _root.getChildrenValues());
				return collection;
			}

			[LineNumberTable(new byte[]
			{
				158,
				239,
				66,
				105,
				111,
				103,
				99,
				110,
				10,
				237,
				69
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object getPathKey(BaseViewItem item)
			{
				// A view item's key is its id string. A container's key is the array of ids from
				// the top level down to it, with the root left out: a group B inside group A gives
				// A's id then B's.
				if (item is ViewItem)
				{
					return ((ViewItem)item).getId();
				}
				ArrayList arrayList = new ArrayList();
				while (item != null && item != _root)
				{
					arrayList.add(0, item.getId());
					item = getParent(item);
				}
				return arrayList.toArray(new string[0]);
			}

			[LineNumberTable(new byte[]
			{
				158,
				236,
				98,
				110,
				111,
				105,
				117,
				105,
				99,
				104,
				104,
				101,
				105,
				146,
				227,
				60,
				237,
				69
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override BaseViewItem getItemByKey(object okey)
			{
				// Reverses getPathKey. ".." gives the back link, and a string is looked up as a
				// view item id in the input. A string array is walked from the root with getChild
				// one id at a time; a missing child ends the walk with null, and reaching a
				// non-container while ids remain also gives null.
				if (String.instancehelper_equals("..", okey))
				{
					return _input.getBackLink();
				}
				if (okey is string)
				{
					return _input.getViewItemById((string)okey);
				}
				if (!(okey is string[]))
				{
					return null;
				}
				string[] array = (string[])okey;
				BaseViewItem baseViewItem = _root;
				for (int i = 0; i < array.Length && baseViewItem != null; i++)
				{
					if (baseViewItem is ContainerViewItem)
					{
						baseViewItem = ((ContainerViewItem)baseViewItem).getChild(array[i]);
						continue;
					}
					return null;
				}
				return baseViewItem;
			}

			[LineNumberTable(679)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object[] getElements(object inputElement)
			{
				// The input argument is ignored; the root's children are always the elements.
				return _root.getChildrenValues().toArray();
			}

			[LineNumberTable(new byte[]
			{
				158,
				227,
				66,
				105,
				116,
				105,
				116
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object[] getChildren(object parentElement)
			{
				// Containers give their children. A navigation content gives its flat list of base
				// items, and any other element gives null.
				if (parentElement is ContainerViewItem)
				{
					return ((ContainerViewItem)parentElement).getChildrenValues().toArray();
				}
				if (parentElement is NavigationContent)
				{
					return ((NavigationContent)parentElement).getViewItems().getBaseItems();
				}
				return null;
			}

			[LineNumberTable(703)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool hasChildren(object element)
			{
				// Only containers that report themselves as containers get an expander.
				if (element is ContainerViewItem && ((ContainerViewItem)element).isContainer())
				{
					return true;
				}
				return false;
			}

			[LineNumberTable(new byte[]
			{
				158,
				221,
				66,
				113,
				107
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string getAccessibilityText(object item)
			{
				// Non-items and the browse-up entry get the default text; every other item gets
				// the column-based text.
				if (!(item is BaseViewItem) || item is BrowseUpItem)
				{
					return base.getAccessibilityText(item);
				}
				return getAccessibilityText((BaseViewItem)item, _input.getVisibleColumns());
			}

			// getParent above is declared new with a narrower return type, so the tree interface
			// member is implemented explicitly and forwards to it.
			object global::org.eclipse.jface.viewers.ITreeContentProvider.getParent(object obj)
			{
				return getParent(obj);
			}

			[LineNumberTable(new byte[]
			{
				159,
				2,
				98,
				26
			})]
			static LibraryProvider()
			{
				Log = Logger.getLogger(ClassLiteral<SidebarTableContentProvider.LibraryProvider>.Value.getName());
			}
		}

		// Flat list built once from the model. Each site configuration becomes a view item. The
		// all-favorites entry follows only when some configuration exists and the news feed
		// toolbar setting is on. Filtered content links and followed sites come last, in that
		// order.
		[Signature("Lcom/daltedor/sharepoint/sidebar/model/SidebarTableContentProvider$FlatAdapter<Lcom/daltedor/sharepoint/sidebar/model/SidebarModel;>;")]
		public class SiteConfigurationsProvider : global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.FlatAdapter
		{
			[Signature("Ljava/util/Collection<Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			internal global::java.util.Collection children;

			[LineNumberTable(new byte[]
			{
				159,
				102,
				130,
				106,
				232,
				72,
				125,
				127,
				1,
				114,
				114,
				114
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public SiteConfigurationsProvider(SidebarModel input)
				: base(input)
			{
				SiteConfigurationTransformer transformer = new SiteConfigurationTransformer(this);
				// The transformer maps each configuration to the view item class that matches it.
				children = (global::java.util.Collection)JColl.collect((object[])((SidebarModel)_input).getSiteConfigurations(), (Transformer)transformer);
				if (JColl.hasElements(children) && BrandingProvider.showNewsFeedToolbar.isTrue())
				{
					children.add(AllFavoritesViewItem.instance);
				}
				children.addAll(SiteHelper.getFilteredContentLinks());
				children.addAll(SiteHelper.getFilteredFollowedSites());
			}

			[Signature("()Ljava/util/Collection<Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[LineNumberTable(178)]
			public override global::java.util.Collection getTopLevelChildren()
			{
				return children;
			}

			[LineNumberTable(new byte[]
			{
				159,
				97,
				130,
				105,
				111,
				105,
				111,
				105,
				106
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object getPathKey(BaseViewItem item)
			{
				// Site items are keyed by their configuration object, content links by their link
				// and favorites by full URL; any other item gets the same empty-string key.
				if (item is SiteConfigViewItem)
				{
					return ((SiteConfigViewItem)item).getConfiguration();
				}
				if (item is ContentLinkViewItem)
				{
					return ((ContentLinkViewItem)item).getLink();
				}
				if (item is FavoriteViewItem)
				{
					return item.getFullUrl();
				}
				return "";
			}

			[Modifiers(Modifiers.Protected | Modifiers.Final)]
			protected internal global::java.util.Collection _children
			{
				[HideFromJava]
				get
				{
					return children;
				}
				[HideFromJava]
				private set
				{
					children = value;
				}
			}

			[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[SpecialName]
			[EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.model.SidebarModel;)V")]
			internal class SiteConfigurationTransformer : global::java.lang.Object, Transformer
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal SiteConfigurationsProvider outer;

				[LineNumberTable(new byte[]
				{
					159,
					101,
					98,
					105,
					107,
					115,
					106
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual BaseViewItem transform(ISiteConfiguration val)
				{
					// OneDrive sites are tested first, then the offline server type, and anything
					// else becomes a plain site item.
					if (val.isAnyOneDriveSite())
					{
						return new OneDriveViewItem(val, false);
					}
					if (String.instancehelper_equals("SharePointOffline", val.getServerType()))
					{
						return new OfflineSiteViewItem(val);
					}
					return new SiteConfigViewItem(val);
				}

				[LineNumberTable(new byte[]
				{
					159,
					142,
					98,
					232,
					160,
					162
				})]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal SiteConfigurationTransformer(SiteConfigurationsProvider provider)
				{
					outer = provider;
				}

				[LineNumberTable(1)]
				[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual object transform(object obj)
				{
					return transform((ISiteConfiguration)obj);
				}
			}
		}

		[Signature("Lcom/daltedor/sharepoint/sidebar/model/SidebarTableContentProvider$FlatAdapter<Lcom/daltedor/sharepoint/sidebar/model/NavigationContent;>;Lcom/daltedor/sharepoint/sidebar/model/SidebarTableContentProvider$IViewItemsContainer;")]
		[Implements(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider$IViewItemsContainer"
		})]
		public class SiteProvider : global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.FlatAdapter, global::com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.IViewItemsContainer
		{
			// Flat list over a navigation content's view items. Every member checks hasItems
			// first, so a missing input or item list yields empty arrays, empty collections, zero
			// or null rather than an exception.
			[LineNumberTable(540)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public SiteProvider(NavigationContent input)
				: base(input)
			{
			}

			[LineNumberTable(548)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool hasItems()
			{
				if (_input != null && ((NavigationContent)_input).getViewItems() != null)
				{
					return true;
				}
				return false;
			}

			[LineNumberTable(541)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object[] getElements(object navContent)
			{
				return (!hasItems()) ? new BaseViewItem[0] : ((NavigationContent)_input).getViewItems().getBaseItems();
			}

			[Signature("()Ljava/util/Collection<+Lcom/daltedor/sharepoint/view/BaseViewItem;>;")]
			[LineNumberTable(542)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override global::java.util.Collection getTopLevelChildren()
			{
				return (!hasItems()) ? ((global::java.util.Collection)new ArrayList()) : ((NavigationContent)_input).getViewItems().getItemsCollection();
			}

			[LineNumberTable(544)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override BaseViewItem getItemByKey(object key)
			{
				// Uses the view items' own key predicate rather than comparing getPathKey values
				// as FlatAdapter does.
				return (!hasItems()) ? null : ((ViewItem)JColl.find((global::java.lang.Iterable)((NavigationContent)_input).getViewItems(), new com.daltedor.sharepoint.view.ViewItem.PredFindByKey(key)));
			}

			[LineNumberTable(546)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int getTotalResultsCount()
			{
				return (!hasItems()) ? 0 : ((NavigationContent)_input).getViewItems().getTotalResultsCount();
			}

			[LineNumberTable(547)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int getFolderItemCount()
			{
				return (!hasItems()) ? 0 : ((NavigationContent)_input).getViewItems().getFolderItemCount();
			}

			[LineNumberTable(new byte[]
			{
				159,
				5,
				162,
				127,
				4,
				107
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string getAccessibilityText(object item)
			{
				// Column-based text is used only while the input's query is current; before that,
				// and for non-items and the browse-up entry, the default text applies.
				if (!(item is BaseViewItem) || item is BrowseUpItem || !((NavigationContent)_input).isQueryCurrent())
				{
					return base.getAccessibilityText(item);
				}
				return SidebarTableContentProvider.LibraryProvider.getAccessibilityText((BaseViewItem)item, ((NavigationContent)_input).getVisibleColumns());
			}
		}
	}
}
