/*
 * A toolbar for the people tab that builds its views and manages an optional Updates view.
 * registerAllViews adds Recent and Colleagues when their settings allow it, then Updates, then
 * Search. The Updates view is added or removed by the social server type, both during registration
 * and again in onSocialServerResolved. In updates mode the toolbar shrinks to the Updates view
 * alone, and getView, getViews, getVisibleViewsCount, hasUpdates, the arrow and the labels all
 * check _updatesMode. Tab selection and layout changes are deferred through small Runnable tasks
 * passed to JUIUtil.asyncExec.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using System;


namespace com.daltedor.sharepoint.sidebar.peopletab.views
{



	using ViewFullScreenSource = com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.ViewFullScreenSource;
	using IViewListener = com.daltedor.sharepoint.sidebar.externaltabs.views.IViewListener;
	using IViewsTab = com.daltedor.sharepoint.sidebar.externaltabs.views.IViewsTab;
	using BaseToolBar = com.daltedor.sharepoint.sidebar.externaltabs.views.BaseToolBar;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using ActionsManager = com.daltedor.sharepoint.sidebar.externaltabs.actions.ActionsManager;
	using IView = com.daltedor.sharepoint.sidebar.externaltabs.views.IView;
	using ISidebarTab = com.daltedor.sharepoint.sidebar.tabs.ISidebarTab;
	using Composite = org.eclipse.swt.widgets.Composite;
	using FullScreenType = Obvaro.SDK.Social.Internal.FullScreenType;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using BrandingProvider = com.daltedor.sharepoint.sidebar.extensions.BrandingProvider;
	using Object = java.lang.Object;
	using Runnable = java.lang.Runnable;

	public class PeopleToolBar : BaseToolBar
	{


		/// <summary>
		/// The methods below look the view up with the literal "Updates" rather than this constant,
		/// so the two must keep the same value.
		/// </summary>
		public const string UpdatesId = "Updates";

		/// <summary>
		/// When true, the toolbar presents only the Updates view.
		/// </summary>
		private bool _updatesMode;

		[LineNumberTable(new byte[] {159, 134, 98, 146, 119})]
		public PeopleToolBar(IViewsTab tab, object key, Composite parent, int style, IViewListener ivl, ActionsManager actionsManager, Composite viewsParent):base(tab, key, parent, style, ivl, actionsManager, viewsParent)
		{
			// Pairs this toolbar class and the AllComments full-screen type with AllPersonComments
			// in ViewFullScreenSource.
			ViewFullScreenSource.addSupportingViewClass(ikvm.@internal.ClassLiteral<PeopleToolBar>.Value, FullScreenType.AllComments, ikvm.@internal.ClassLiteral<AllPersonComments>.Value);
		}

		[LineNumberTable(138)]
		public virtual bool getUpdatesMode()
		{
			return _updatesMode;
		}

		/// <summary>
		/// Turning the mode on disposes the toolbar, ensures the Updates view exists at index 0
		/// (not as a constructor call, so it may be selected), and schedules a tab folder layout.
		/// Turning it off rebuilds the toolbar and repaints.
		/// </summary>
		[LineNumberTable(new byte[] {159, 96, 97, 67, 136, 105, 104, 137, 206, 103, 138})]
		public virtual void setUpdatesMode(bool updatesMode)
		{
			this._updatesMode = updatesMode;
			if (_updatesMode)
			{
				disposeToolbar(true);
				addUpdatesIfNeeded(false, 0);
				JUIUtil.asyncExec(new PeopleToolBar.LayoutTabFolderTask(this));
			}
			else
			{
				createToolBar();
				repaint(true);
			}
		}

		/// <summary>
		/// Keeps Updates when no social configuration is known or the server type is exactly
		/// "SharePoint"; any other type removes it. ivl and viewsParent are unused; the view is
		/// built from the fields.
		/// </summary>
		[LineNumberTable(new byte[] {159, 123, 97, 67, 103, 155, 100, 140, 105})]
		private void registerUpdatesIfNeeded(IViewListener ivl, Composite viewsParent, bool fromCtor, int viewIndex)
		{
			ISiteConfiguration socialSiteConfiguration = UserProfileHelper.getSocialServerConfiguration();
			if (socialSiteConfiguration == null || "SharePoint".Equals(socialSiteConfiguration.getServerType()))
			{
				addUpdatesIfNeeded(fromCtor, viewIndex);
			}
			else
			{
				removeUpdatesIfNeeded();
			}
		}

		[LineNumberTable(new byte[] {159, 107, 161, 67, 110, 130, 115, 109, 110, 109, 137, 100, 130, 115, 122, 239, 70})]
		private void addUpdatesIfNeeded(bool fromCtor, int viewIndex)
		{
			// Once the view exists this returns at once, so repeated calls add nothing.
			if (getViewById("Updates") != null)
			{
				return;
			}
			Updates updatesView = new Updates(this, _viewsParent);
			updatesView.addListener(_ivl);
			// As with Colleagues, the second listener is attached only in the Explorer host.
			if (_tabHostAdapter.isExplorer())
			{
				updatesView.addListener(_ivl2);
			}
			registerView(updatesView, viewIndex);
			// During initial registration no tab selection is attempted.
			if (fromCtor)
			{
				return;
			}
			ISidebarTab tab = _tabHostAdapter.getTab(PeopleTabMessages.UpdatesTabName, true);
			// Selection is deferred, and only when the Updates tab exists, is the selected tab and
			// is not hidden.
			if (tab != null && tab == _tabHostAdapter.getSelectedTab() && !tab.shouldHide())
			{
				JUIUtil.asyncExec(new PeopleToolBar.SelectUpdatesViewTask(this, updatesView));
			}
		}

		[LineNumberTable(new byte[] {159, 101, 162, 109, 100, 106, 236, 73, 138})]
		private void removeUpdatesIfNeeded()
		{
			IView updatesView = getViewById("Updates");
			if (updatesView != null)
			{
				// Unregistering happens right away, so the deferred reset runs after the view is
				// already gone.
				if (updatesView == getSelectedView())
				{
					JUIUtil.asyncExec(new PeopleToolBar.ResetSelectedViewTask(this));
				}
				unregisterView(updatesView);
			}
		}

		[LineNumberTable(new byte[] {159, 132, 66, 115, 130, 99, 115, 105, 104, 173, 109, 105, 104, 110, 109, 173, 143, 105, 104, 107})]
		protected internal override void registerAllViews(IViewListener ivl, Composite viewsParent)
		{
			// Toolbars whose view-state key starts with "updates" register no views here.
			if (getViewStateKey().StartsWith("updates"))
			{
				return;
			}

			// viewIndex counts only the views actually added: with Recent on and Colleagues off,
			// Recent gets 0 and Updates 1; with both off, Updates gets 0.
			int viewIndex = 0;
			if (BrandingProvider.SocialTabContentsEnabled.isTrue())
			{
				Recent recentView = new Recent(this, viewsParent);
				recentView.addListener(ivl);
				registerView(recentView, viewIndex++);
			}
			if (SocialConfiguration.EnablePeopleViews.isTrue())
			{
				Colleagues colleaguesView = new Colleagues(this, viewsParent);
				colleaguesView.addListener(ivl);
				if (_tabHostAdapter.isExplorer())
				{
					colleaguesView.addListener(_ivl2);
				}
				registerView(colleaguesView, viewIndex++);
			}
			registerUpdatesIfNeeded(ivl, viewsParent, true, viewIndex++);

			Search searchView = new Search(this, viewsParent);
			searchView.addListener(ivl);
			// Search is registered with -1 rather than the running index.
			registerView(searchView, -1);
		}

		/// <summary>Shows the people tab with the given view selected.</summary>
		public virtual void activateView(IView view)
		{
			_tabHostAdapter.selectTab(_tabHostAdapter.getPeopleTab(), true);
			setSelectedView(view);
		}

		[LineNumberTable(67)]
		public override bool showViewsToolbar()
		{
			return BrandingProvider.SocialToolBarEnabled.isTrue();
		}

		[LineNumberTable(72)]
		protected internal override int getViewImageWidth()
		{
			return 78;
		}

		[LineNumberTable(88)]
		protected internal override IView getView(int index)
		{
			// In updates mode every index maps to the Updates view.
			return !_updatesMode?base.getView(index):getViewById("Updates");
		}

		[LineNumberTable(93)]
		protected internal override bool shouldShowArrow(int visibleViewsCount)
		{
			return !_updatesMode && base.shouldShowArrow(visibleViewsCount);
		}

		[LineNumberTable(new byte[] {159, 118, 130, 105, 118})]
		public override IView[] getViews()
		{
			if (_updatesMode)
			{
				return new IView[]{getViewById("Updates")};
			}
			return base.getViews();
		}

		[LineNumberTable(new byte[] {159, 116, 66, 105, 131})]
		public override int getVisibleViewsCount()
		{
			if (_updatesMode)
			{
				return 1;
			}
			return base.getVisibleViewsCount();
		}

		[LineNumberTable(new byte[] {159, 114, 66, 105, 107})]
		protected internal override void updateLabelsUI(IView view, int visibleViewsCount)
		{
			if (!_updatesMode)
			{
				base.updateLabelsUI(view, visibleViewsCount);
			}
		}

		[LineNumberTable(new byte[] {159, 113, 129, 67, 105, 127, 2, 168, 106})]
		public override void onSocialServerResolved(bool changed)
		{
			if (!_updatesMode)
			{
				// The Updates view is re-evaluated once the server is known, at index size-1 of
				// _viewsTab, e.g. 3 when it holds four entries.
				registerUpdatesIfNeeded(_ivl, _viewsParent, false, base._viewsTab.size() - 1);
				repaint(true);
			}
			base.onSocialServerResolved(changed);
		}

		[LineNumberTable(new byte[] {159, 110, 66, 105, 109, 170})]
		public override bool hasUpdates()
		{
			if (_updatesMode)
			{
				IView updatesView = getViewById("Updates");
				// Relies on the Updates view being registered while in updates mode, which
				// setUpdatesMode(true) ensures.
				return updatesView.hasUpdates();
			}
			return base.hasUpdates();
		}

		[SpecialName]
		[EnclosingMethod(null, "addUpdatesIfNeeded", "(ZI)V")]
		internal class SelectUpdatesViewTask : Object, Runnable
		{
			internal PeopleToolBar ptb;

			private Updates updatesView;

			[LineNumberTable(new byte[] {159, 142, 98, 239, 160, 156})]
			internal SelectUpdatesViewTask(PeopleToolBar ptb, Updates updatesView)
			{
				this.ptb = ptb;
				this.updatesView = updatesView;
			}

			[LineNumberTable(new byte[] {159, 103, 162, 127, 3, 116})]
			public virtual void run()
			{
				ptb._tabHostAdapter.selectTab(ptb._tabHostAdapter.getPeopleTab(), true);
				ptb.setSelectedView(updatesView);
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "removeUpdatesIfNeeded", "()V")]
		internal class ResetSelectedViewTask : Object, Runnable
		{
			internal PeopleToolBar ptb;

			[LineNumberTable(new byte[] {159, 142, 98, 232, 160, 169})]
			internal ResetSelectedViewTask(PeopleToolBar ptb)
			{
				this.ptb = ptb;
			}

			[LineNumberTable(new byte[] {159, 99, 66, 120, 127, 7, 115, 127, 2})]
			public virtual void run()
			{
				ISidebarTab affectedElement = ptb._tabHostAdapter.getTab(PeopleTabMessages.UpdatesTabName, false);
				// If an Updates tab exists while the people tab is selected, that tab is selected
				// instead.
				if (affectedElement != null && ptb._tabHostAdapter.getPeopleTab() == ptb._tabHostAdapter.getSelectedTab())
				{
					ptb._tabHostAdapter.selectTab(affectedElement, true);
				}
				// The view at index 0 is selected in every case; the flag is true only when no
				// Updates tab was found.
				ptb.setSelectedView(ptb.getView(0), affectedElement == null);
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "setUpdatesMode", "(Z)V")]
		internal class LayoutTabFolderTask : Object, Runnable
		{
			internal PeopleToolBar ptb;

			[LineNumberTable(new byte[] {159, 142, 98, 232, 160, 190})]
			internal LayoutTabFolderTask(PeopleToolBar ptb)
			{
				this.ptb = ptb;
			}

			[LineNumberTable(192)]
			public virtual void run()
			{
				ptb._tabFolderComposite.layout(true, true);
			}
		}
	}
}
