/*
 * Records one visit to a view so that the sidebar's history can return to it as if it were a tab.
 * Each item keeps the view's id, a display title, a breadcrumb title, an icon, an optional feed
 * choice, an optional full-screen source and a parent item, but not the view itself. navigate is
 * the entry point: it asks the subclass for the owning ViewsTab and records the destination in a
 * property bag. It then either shows the view inside its tab through showView or opens the
 * full-screen source through showFullScreen. Both paths hand their UI work to a small Runnable
 * passed to JUIUtil.syncExec.
 */
using System;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.externaltabs;
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.common;
using com.daltedor.utils;
using System.Runtime.CompilerServices;
using ikvm.lang;
using java.lang;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	public abstract class ViewHistoryItem : com.daltedor.sharepoint.sidebar.externaltabs.views.IViewHistoryItem.Adapter
	{
		/// <summary>
		/// Subclasses supply the tab that owns this item's view; showView treats a null result as
		/// nothing to show, while navigate needs a non-null tab because it reads the tab id before
		/// either display path runs.
		/// </summary>
		protected internal abstract com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab getViewsTab(com.daltedor.sharepoint.sidebar.SideBarViewPart sbvp);
		
		/// <summary>
		/// Keeps title when it already ends with crumbTitle and otherwise combines the two with
		/// Favorite.joinCrumbs. For example, "My Files" with crumb "Files" is kept as is, while
		/// "Inbox" with crumb "Unread" is joined. The parent comes from view.getHistoryParent().
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 127, 9
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewHistoryItem(com.daltedor.sharepoint.sidebar.externaltabs.views.IView view, com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource fsSource, string title, string crumbTitle) : this(view, fsSource, !java.lang.String.instancehelper_endsWith(title, crumbTitle) ? com.daltedor.sharepoint.sidebar.favorites.Favorite.joinCrumbs(title, crumbTitle) : title, crumbTitle, view.getHistoryParent())
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 137, 109, 115, 115, 110, 
			104, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewHistoryItem(com.daltedor.sharepoint.sidebar.externaltabs.views.IView view, com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource fsSource, string title, string crumbTitle, com.daltedor.sharepoint.sidebar.IHistoryItem parent)
		{
            // The view is read only during construction; afterwards the item holds its id and
            // icon, not the view.
            _viewId = view.getId();
            // A null title falls back to the view id, and the result then passes through
            // addSocialServerPrefixToTitle, so getTitle and equals see the prefixed form.
            _title = title != null ? title : _viewId;
            _title = addSocialServerPrefixToTitle(_title);
			// getImage is virtual and called from the constructor, so a subclass override runs
			// before that subclass's own constructor body and cannot rely on its own fields yet.
			_image = getImage(view);
            _fullScreenSource = fsSource;
            _crumbTitle = crumbTitle;
            _parent = parent;
		}
		
		/// <summary>
		/// By default the icon is the view's hover menu icon; subclasses may override this to
		/// supply another image.
		/// </summary>
		[LineNumberTable(63)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual Image getImage(com.daltedor.sharepoint.sidebar.externaltabs.views.IView view)
		{
			Image hoverMenuIcon = view.getHoverMenuIcon();
			return hoverMenuIcon;
		}
		
		/// <summary>
		/// Show this IView. This is how views that are not shown full-screen
		/// are displayed.
		/// </summary>
		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.model.NavigationFailedException" })]
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 105, 100, 115, 100, 130, 
			241, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void showView(com.daltedor.sharepoint.sidebar.SideBarViewPart viewPart, IProgressMonitor monitor)
		{
			// Does nothing when the subclass returns no tab or when the tab has no view with this
			// id. The result of getViewById is cast to BaseView, so a view of another type makes
			// the cast throw.
			com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab viewsTab = getViewsTab(viewPart);
			if (viewsTab != null)
			{
				com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView baseView = (com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView)viewsTab.getViewById(this._viewId);
				if (baseView == null)
				{
					return;
				}
				// The runnable hands this item to the view through gotoHistory and then selects
				// the tab, in that order.
				com.daltedor.common.JUIUtil.syncExec(new ShowViewRunnable(this, baseView, viewPart, viewsTab));
			}
		}
		
		[LineNumberTable(68)]
		public override com.daltedor.sharepoint.sidebar.IHistoryItem getParent()
		{
			return _parent;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 104, 162, 240, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void showFullScreen(com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab viewsTab, com.daltedor.sharepoint.sidebar.SideBarViewPart viewPart)
		{
			// Called from navigate with the tab it already resolved; the actual work happens in
			// ShowFullScreenRunnable.
			com.daltedor.common.JUIUtil.syncExec(new ShowFullScreenRunnable(this, viewPart, viewsTab));
		}
		
		/// <summary>
		/// Uses the feed choice's name as the crumb title when a choice is given, and the view's
		/// name otherwise. It then chains to the four-argument constructor, which may join that
		/// crumb onto title; for example, choice "Unread" with title "Inbox" gives crumb title
		/// "Unread". _choice is set only after the chain returns, so the other constructors leave
		/// it null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 127, 0, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewHistoryItem(com.daltedor.sharepoint.sidebar.externaltabs.views.IView view, string title, com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource fsSource, com.daltedor.sharepoint.sidebar.externaltabs.views.FeedChoice choice) : this(view, fsSource, title, choice == null ? view.getName() : choice.getName())
		{
            _choice = choice;
		}
		
		[LineNumberTable(53)]
		public override string getCrumbTitle()
		{
			return _crumbTitle;
		}
		
		[LineNumberTable(58)]
		public override com.daltedor.sharepoint.sidebar.externaltabs.views.FeedChoice getFeedChoice()
		{
			return _choice;
		}
		
		/// <summary>
		/// Set the parent that should call us back when they jump back to us.
		/// </summary>
		/// <param name="parent">the parent history item</param>
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 104
		})]
		public virtual void setParent(com.daltedor.sharepoint.sidebar.externaltabs.views.IViewHistoryItem parent)
		{
            // Replaces the parent taken in the constructor. In the full-screen path navigate
            // passes getParent to the tab, so this changes where that tab returns to.
            _parent = parent;
		}
		
		[LineNumberTable(78)]
		public override string getViewId()
		{
			return _viewId;
		}
		
		[LineNumberTable(83)]
		public override string getTitle()
		{
			return _title;
		}
		
		/// <summary>
		/// Arbitrary context that can be attached to any ViewHistoryItem
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 104
		})]
		public virtual void setHistoryContext(object ctx)
		{
            // The context takes part in equals and hashCode, so changing it while the item sits in
            // a hashed collection changes its hash.
            _historyContext = ctx;
		}
		
		[LineNumberTable(93)]
		public virtual object getHistoryContext()
		{
			return _historyContext;
		}
		
		[LineNumberTable(98)]
		public override Image getIcon()
		{
			return _image;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 117, 162, 105, 131, 136, 127, 27, 
			45
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object other)
		{
			// Any object that is not a ViewHistoryItem, including null, is unequal.
			if (!(other is com.daltedor.sharepoint.sidebar.externaltabs.views.ViewHistoryItem))
			{
				return false;
			}
			com.daltedor.sharepoint.sidebar.externaltabs.views.ViewHistoryItem viewHistoryItem = (com.daltedor.sharepoint.sidebar.externaltabs.views.ViewHistoryItem)other;
			// View id, title and context are compared with JTextUtil.nullEquals, and base.equals
			// must also agree; the icon, crumb title, parent, feed choice and full-screen source
			// are not compared here.
			return com.daltedor.common.JTextUtil.nullEquals(this._viewId, viewHistoryItem._viewId)
				&& com.daltedor.common.JTextUtil.nullEquals(this._title, viewHistoryItem._title)
				&& com.daltedor.common.JTextUtil.nullEquals(this._historyContext, viewHistoryItem._historyContext)
				&& base.equals(other);
		}
		
		[LineNumberTable(114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Hashes the same three fields that equals compares, so items that are equal under
			// equals share a hash code.
			return com.daltedor.common.JTextUtil.getHashCode(new object[]
			{
				this._viewId,
				this._title,
				this._historyContext
			});
		}
		
		/// <summary>
		/// Change to the page of this viewable item. This method should NOT be
		/// overridden for most key functionality of ViewHistoryItem
		/// </summary>
		[Throws(new string[] { "com.daltedor.sharepoint.sidebar.model.NavigationFailedException" })]
		[LineNumberTable(new byte[]
		{
			159, 113, 162, 105, 137, 103, 115, 127, 
			4, 137, 105, 203, 109, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void navigate(com.daltedor.sharepoint.sidebar.SideBarViewPart viewPart, IProgressMonitor monitor)
		{
			// The base navigation runs first, and only then is the destination tab resolved.
			base.navigate(viewPart, monitor);
			com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab viewsTab = getViewsTab(viewPart);
			com.daltedor.utils.PropertyBag propertyBag = new com.daltedor.utils.PropertyBag();
			// The bag records the destination tab id and the full-screen type, which is null when
			// there is no full-screen source, and is handed to changeSocialIfNeeded before either
			// display path starts.
			propertyBag.setProperty("HIST_NAV_DEST_TABID", viewsTab.getTabId());
			propertyBag.setProperty("HIST_NAV_DEST_FSTYPE", _fullScreenSource == null ? null : _fullScreenSource.getFullScreenType());
			changeSocialIfNeeded(viewPart, propertyBag);
			// A null full-screen source means the view is shown inside its tab; otherwise the tab
			// first receives this item's parent as its history parent and then switches to full
			// screen.
			if (_fullScreenSource == null)
			{
				showView(viewPart, monitor);
			}
			else
			{
				viewsTab.setHistoryParent(getParent());
				showFullScreen(viewsTab, viewPart);
			}
		}
		
		/// <summary>
		/// Gives subclasses read access to the same field that ShowFullScreenRunnable reads; only
		/// this class can set it.
		/// </summary>
		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource _fsSource
		{
			[HideFromJava]
			get
			{
				return _fullScreenSource;
			}
			[HideFromJava]
			private set
			{
				_fullScreenSource = value;
			}
		}
		
		/// <summary>
		/// Null when the item shows its view inside the tab rather than full screen; navigate
		/// branches on this.
		/// </summary>
		internal com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource _fullScreenSource;
		
		private string _viewId;
		
		private string _title;
		
		private object _historyContext;
		
		private Image _image;
		
		private com.daltedor.sharepoint.sidebar.IHistoryItem _parent;
		
		/// <summary>
		/// Set only by the constructor that takes a FeedChoice, and null for items built by the
		/// other two.
		/// </summary>
		private FeedChoice _choice;
		
		private string _crumbTitle;
		
		/// <summary>
		/// Holds what showView resolved so that the UI steps can run inside JUIUtil.syncExec.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "showView", "(Lcom.daltedor.sharepoint.sidebar.SideBarViewPart;Lorg.eclipse.core.runtime.IProgressMonitor;)V")]
		internal class ShowViewRunnable : java.lang.Object, java.lang.Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal com.daltedor.sharepoint.sidebar.externaltabs.views.ViewHistoryItem _item;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView _view;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private com.daltedor.sharepoint.sidebar.SideBarViewPart _viewPart;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab _viewsTab;
			
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 254, 160, 144
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ShowViewRunnable(com.daltedor.sharepoint.sidebar.externaltabs.views.ViewHistoryItem viewHistoryItem, com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView view, com.daltedor.sharepoint.sidebar.SideBarViewPart sideBarViewPart, com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab viewsTab) : base()
			{
                _item = viewHistoryItem;
                _view = view;
                _viewPart = sideBarViewPart;
                _viewsTab = viewsTab;
			}
			
			[LineNumberTable(new byte[]
			{
				159, 106, 162, 114, 116
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
                // The view is moved to this history item before its tab is selected.
                _view.gotoHistory(_item);
                _viewPart.selectTab((com.daltedor.sharepoint.sidebar.tabs.ISidebarTab)_viewsTab);
			}
		}
		
		[SpecialName]
		[EnclosingMethod(null, "showFullScreen", "(Lcom.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab;Lcom.daltedor.sharepoint.sidebar.SideBarViewPart;)V")]
		internal class ShowFullScreenRunnable : java.lang.Object, java.lang.Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal com.daltedor.sharepoint.sidebar.externaltabs.views.ViewHistoryItem _item;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private com.daltedor.sharepoint.sidebar.SideBarViewPart _viewPart;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab _viewsTab;
			
			/// <summary>
			/// Keeps only the item, view part and tab; the full-screen source is read from the item
			/// when run executes, not when the runnable is created.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 246, 160, 154
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ShowFullScreenRunnable(com.daltedor.sharepoint.sidebar.externaltabs.views.ViewHistoryItem viewHistoryItem, com.daltedor.sharepoint.sidebar.SideBarViewPart sideBarViewPart, com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab viewsTab) : base()
			{
                _item = viewHistoryItem;
                _viewPart = sideBarViewPart;
                _viewsTab = viewsTab;
			}
			
			[LineNumberTable(new byte[]
			{
				159, 103, 98, 115, 123
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
                // The owning tab is selected first, then the item's full-screen source is opened
                // on that tab.
                _viewPart.selectTab((com.daltedor.sharepoint.sidebar.tabs.ISidebarTab)_viewsTab, false);
                _viewsTab.showFullScreen(_item._fullScreenSource, false, true);
			}
		}
	}
}
