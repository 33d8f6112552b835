using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.net;
using java.util;
using org.eclipse.core.commands;
using org.eclipse.core.runtime;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.@internal;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.part;
using org.eclipse.ui.progress;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.common;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.common.win32;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : ViewPart, SidebarPluginContext, SidebarModelChangedListener, JobProgressUI.ProgressUIProvider, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable, PropertiesTabContainer.PropertiesTabListener, PropertyChangedListener, PropertiesHolderViewPart, ILicenseChanged, ISizeProvider, IUIWidgetsHandler, FocusHandler
	{
		[EnclosingMethod(null, "initialNavigate", "(Z)Lcom.daltedor.sharepoint.sidebar.operations.SidebarOperation;")]
		[SpecialName]
		internal class InitialNavigateToSiteOperation : NavigateToSiteOperation
		{
			private volatile bool hasAttemptedFavorite;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ISiteConfiguration initialSite;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ISiteConfiguration socialSite;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ISiteConfiguration favoriteSite;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private IFavorite favorite;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 255, 9, 169, 38, 139 })]
			internal InitialNavigateToSiteOperation(SideBarViewPart outer, SideBarViewPart view, ISiteConfiguration site, ISiteConfiguration initialSite, ISiteConfiguration socialSite, ISiteConfiguration favoriteSite, IFavorite favorite)
				: base(view, site)
			{
				this.sideBar = outer;
				this.initialSite = initialSite;
				this.socialSite = socialSite;
				this.favoriteSite = favoriteSite;
				this.favorite = favorite;

				// Field starts false; the barrier publishes it before the operation can run on
				// another thread.
				hasAttemptedFavorite = false;
				System.Threading.Thread.MemoryBarrier();
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(2343)]
			internal static SideBarViewPart accessSideBar(SideBarViewPart.InitialNavigateToSiteOperation navigation)
			{
				return navigation.sideBar;
			}

			[LineNumberTable(2349)]
			protected internal override ISiteConfiguration editProvisionedSiteIfNeeded(ISiteConfiguration conf)
			{
				// Sites are used as given; this navigation never edits a provisioned site.
				return conf;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "com.daltedor.sharepoint.sidebar.model.NavigationFailedException" })]
			[LineNumberTable(new byte[] { 157, 66, 130, 114, 169, 255, 4, 83, 123, 131, 111, 124, 114, 122 })]
			protected internal override bool navigateToFirstLocation()
			{
				// The starting site is registered with the side bar first, so later steps (social
				// connect, favorite jump) run against an opened start site.
				SideBarViewPart.setModelSiteConfiguration(sideBar, initialSite);
				// Connecting to the social server runs as a child job of this operation's monitor,
				// so it is cancelled and reported with the navigation.
				if (socialSite != null)
				{
					IProgressMonitor monitor = getMonitor();

					JUIUtil.execChildJob(monitor, new SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob(this, socialSite, initialSite));
				}

				// No favorite site was resolved although the favorite names a site URL, so the
				// favorite can't be opened; returning false leaves the attempt flag unset and
				// skips gotoFavorite. A favorite with an empty site URL falls through and is
				// opened in the current site.
				if (favoriteSite == null && JTextUtil.notEmpty(favorite.getSiteUrl()))
				{
					return false;
				}

				// Set before any favorite navigation, so throwOnFirstNavigationFailed can tell a
				// failed favorite jump from a failure at the starting site.
				hasAttemptedFavorite = true;
				// The flag is volatile and read by the failure handler, which may run on another
				// thread; the barrier publishes the write at once.
				System.Threading.Thread.MemoryBarrier();

				// Registers the favorite's site only when it differs from the starting site, so
				// the same site is never opened twice.
				if (favoriteSite != null && !java.lang.Object.instancehelper_equals(favoriteSite, initialSite))
				{
					SideBarViewPart.setModelSiteConfiguration(sideBar, favoriteSite);
				}

				// The favorite is opened after its site is registered; false and null are passed
				// straight to gotoFavorite.
				getNavigationContent().gotoFavorite(favorite, false, null, getMonitor());
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 157, 57, 130, 107, 191, 2 })]
			protected internal override bool throwOnFirstNavigationFailed(System.Exception e)
			{
				// Once the favorite was attempted, the failure is rethrown only when the favorite
				// lives on the starting site and the base rule also says to throw; a favorite on
				// another site fails quietly and the start site stays open.
				if (hasAttemptedFavorite)
				{
					if (JTextUtil.nullEquals(favoriteSite, initialSite) && base.throwOnFirstNavigationFailed(e))
						return true;
					return false;
				}
				// Before the favorite step, a failure is rethrown only when the starting site and
				// the social site are the same (or both null), since the social connect job
				// handles a separate social site on its own.
				return JTextUtil.nullEquals(initialSite, socialSite);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 157, 55, 162, 103, 110 })]
			protected internal override void onUIFinally()
			{
				// Base cleanup runs before the side bar's own finishing step.
				base.onUIFinally();
				SideBarViewPart.accessSetInitialized(sideBar);
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(2404)]
			protected internal override OperationBase onGetNextOperation()
			{
				// After the first navigation, a sync with the social server always follows.
				return new com.daltedor.sharepoint.sidebar.operations.SyncWithSocialServerOperation(com.daltedor.sharepoint.sidebar.operations.SyncWithSocialServerOperation.All, false);
			}

			[EnclosingMethod(null, "navigateToFirstLocation", "()Z")]
			[SpecialName]
			[InnerClass(null, default(Modifiers))]
			internal class ConnectSocialSiteJob : SecondJob
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal SideBarViewPart.InitialNavigateToSiteOperation navigation;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private ISiteConfiguration siteToConnect;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private ISiteConfiguration initialSite;

				[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
				[LineNumberTable(2358)]
				internal static SideBarViewPart.InitialNavigateToSiteOperation accessNavigation(SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob job)
				{
					return job.navigation;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 159, 142, 98, 246, 169, 53 })]
				internal ConnectSocialSiteJob(SideBarViewPart.InitialNavigateToSiteOperation navigation, ISiteConfiguration siteToConnect, ISiteConfiguration initialSite)
				{
					this.navigation = navigation;
					this.siteToConnect = siteToConnect;
					this.initialSite = initialSite;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] {
			157, 64, 98, 114, 191, 1, 162, 124, 117, 146, 
			167
		})]
				protected internal override void run()
				{
					try
					{
						// Connects to the social site on this background job; only on success is
						// the follow-up scheduled on the UI thread.
						SiteHelper.connect(siteToConnect, com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.iuh);
						JUIUtil.asyncExec(new SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob.CollageEnableRunnable(this));
					}
					catch (System.Exception ex)
					{
						System.Exception error = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
						// A failed social connect is swallowed unless the social site is the
						// starting site, because then the start site itself is unreachable.
						if (initialSite != null && java.lang.Object.instancehelper_equals(siteToConnect, initialSite))
						{
							// For an unauthorized error with social hidden from navigation, the
							// credentials dialog opens synchronously, before the error is
							// rethrown.
							if (SideBarViewPart.isUnauthorizedEx(error) && com.daltedor.configurations.SocialConfiguration.HideSocialFromNavigation.isTrue())
							{
								JUIUtil.syncExec(new SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob.OpenUpdateCredentialsRunnable(this, siteToConnect));
							}
							com.daltedor.utils.Utils.rethrow(error);
						}
					}
				}

				[SpecialName]
				[InnerClass(null, default(Modifiers))]
				[EnclosingMethod(null, "run", "()V")]
				internal class CollageEnableRunnable : java.lang.Object, Runnable
				{
					[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
					internal SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob job;

					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 142, 98, 232, 169, 57 })]
					internal CollageEnableRunnable(SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob job)
					{
						this.job = job;
					}

					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(2363)]
					public virtual void run()
					{

						// Collage view is turned on only when topics are enabled in the social
						// configuration.
						if (com.daltedor.configurations.SocialConfiguration.TopicsEnabled.isTrue())
						{
							SideBarViewPart.InitialNavigateToSiteOperation.accessSideBar(SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob.accessNavigation(job)).onCollageEnable();
						}

						return;
					}
				}

				[SpecialName]
				[InnerClass(null, default(Modifiers))]
				[EnclosingMethod(null, "run", "()V")]
				internal class OpenUpdateCredentialsRunnable : java.lang.Object, Runnable
				{
					[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
					internal SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob job;

					[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
					private ISiteConfiguration site;

					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(new byte[] { 159, 142, 98, 239, 169, 65 })]
					internal OpenUpdateCredentialsRunnable(SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob job, ISiteConfiguration site)
					{
						this.job = job;
						this.site = site;
					}

					[MethodImpl(MethodImplOptions.NoInlining)]
					[LineNumberTable(2371)]
					public virtual void run()
					{
						SideBarViewPart.InitialNavigateToSiteOperation.accessSideBar(SideBarViewPart.InitialNavigateToSiteOperation.ConnectSocialSiteJob.accessNavigation(job))._interactiveErrorPanel.openUpdateCredentialsDialog(site);
						return;
					}
				}
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "init", "(Lorg.eclipse.ui.IViewSite;)V")]
		[Implements(new string[] { "org.eclipse.swt.events.DisposeListener" })]
		internal class SettingsListenersDisposeListener : java.lang.Object, DisposeListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 163, 140 })]
			internal SettingsListenersDisposeListener(SideBarViewPart sideBar)
			{
				this.sideBar = sideBar;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(910)]
			public virtual void widgetDisposed(DisposeEvent e)
			{

				// Unhooks the view-configuration handler when the widget is disposed, so no
				// callback reaches a disposed view.
				ViewConfiguration.removeHandler(SideBarViewPart.accessViewConfigurationSettingsChangedListener(sideBar));
				ExtensionsHelper.getConfigurationProvider().removeChangeListener((java.beans.PropertyChangeListener)SideBarViewPart.accessViewConfigurationSettingsChangedListener(sideBar));
				return;
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "createFileDescriptorDnDContents", "(Ljava.lang.Iterable;)Lcom.daltedor.common.win32.FileDescriptorTransfer$FileDescriptorDnDContent;")]
		internal partial class DownloadableFileProvider : DnDFileProvider
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private ViewItem viewItem;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private IDownloadableItem downloadableItem;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private IDownloadableItem[] downloadableItems;
		}

		[SpecialName]
		[EnclosingMethod(null, "initNavigationHistoryDropMenu", "(Lorg.eclipse.swt.widgets.Menu;)Lorg.eclipse.swt.widgets.Menu;")]
		internal class HistoryMenuItemListener : SelectionAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private MenuItem menuItem;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private int historyIndex;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 246, 170, 66 })]
			internal HistoryMenuItemListener(SideBarViewPart sideBar, MenuItem menuItem, int historyIndex)
			{
				this.sideBar = sideBar;
				this.menuItem = menuItem;
				this.historyIndex = historyIndex;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 156, 253, 162, 110, 121 })]
			public override void widgetSelected(SelectionEvent @event)
			{
				// SWT sends selection events to radio items both when checked and when unchecked;
				// only the newly checked item navigates.
				if (menuItem.getSelection())
				{
					sideBar.getUserOperations().navigateHistory(historyIndex, true);
				}
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "enableUIWidgets", "(ZZLcom.daltedor.sharepoint.sidebar.operations.SidebarOperation;)V")]
		internal class EnableUIWidgetsRunnable : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool enable;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool option;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private SidebarOperation operation;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 97, 69, 254, 170, 148 })]
			internal EnableUIWidgetsRunnable(SideBarViewPart sideBar, bool enable, bool option, SidebarOperation operation)
			{
				this.sideBar = sideBar;
				this.enable = enable;
				this.option = option;
				this.operation = operation;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 156, 233, 162, 109, 108, 108, 126, 110, 110, 100, 
			110 })]
			public virtual void run()
			{
				// Records the state before the change, so the transitions enabled-to-disabled and
				// back can be handled apart.
				int wasEnabled = sideBar.isUIEnabled() ? 1 : 0;
				// Runs only when going from enabled to disabled, before the widgets change state.
				if (!enable && wasEnabled != 0)
				{
					SideBarViewPart.rememberSavedFocus(sideBar);
				}

				SideBarViewPart.setUIEnabled(sideBar, enable, option, operation);
				// Decided from the state after the change, not from the requested flag.
				if (sideBar.isUIEnabled())
				{
					SideBarViewPart.restoreFocus(sideBar);
				}
				else
				{
					// Runs only when the UI was enabled and stays disabled now.
					if (wasEnabled != 0)
					{
						SideBarViewPart.rememberDisabledFocus(sideBar);
					}
				}

			}
		}

		[SpecialName]
		[EnclosingMethod(null, "checkLicense", "()Z")]
		internal class gb : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private LicenseResults licenseResults;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 239, 169, 117 })]
			internal gb(SideBarViewPart sideBar, LicenseResults licenseResults)
			{
				this.sideBar = sideBar;
				this.licenseResults = licenseResults;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 157, 48, 66, 109, 109, 114, 127, 38, 103, 114, 
			105 })]
			public virtual void run()
			{
				// License failure locks the UI before the error shows.
				sideBar.enableUIWidgets(false);
				string errorMessage = licenseResults.getErrorMessage();
				// An empty or null message from the license check is reported as an expired
				// license.
				string reason = !JTextUtil.notEmpty(errorMessage) ? SideBarMessages.LicenseVerificationExpired : errorMessage;
				sideBar.showError(new java.lang.StringBuilder(java.lang.String.valueOf(SideBarMessages.LicenseError)).append(reason).append(".").append(JTextUtil.NewLine).append(SideBarMessages.AcquireLicense).toString(), false);
				// A CursorSuspender is created for the dialogs shell and resumed at once, so the
				// shell shows its normal cursor with the error.
				CursorSuspender cursorSuspender = new CursorSuspender();
				cursorSuspender.add(sideBar.getDialogsShell());
				cursorSuspender.resumeCursor();
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "registerForDsiplaySettingsChange", "()V")]
		internal class DisplaySettingsListener : java.lang.Object, org.eclipse.swt.widgets.Listener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 169, 105 })]
			internal DisplaySettingsListener(SideBarViewPart sideBar)
			{
				this.sideBar = sideBar;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(2411)]
			public virtual void handleEvent(Event @event)
			{
				// The display-change event may come after the explorer is disposed; reselect is
				// called only while it lives.
				if (JUIUtil.notDisposed(SideBarViewPart.accessSharepointTableExplorer(sideBar)))
				{
					((SharepointTableExplorer)SideBarViewPart.accessSharepointTableExplorer(sideBar)).reselect();
				}

				return;
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "enableUIWidgetsTask", "(ZZLcom.daltedor.sharepoint.sidebar.operations.SidebarOperation;)V")]
		internal class ToolbarActionsVisitor : ContentNodeVisitor
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SideBarViewPart sideBar;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool refreshEnabled;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool deleteEnabled;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool contentEnabled;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool searchAvailable;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private bool restricted;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 97, 79, 255, 13, 170, 224 })]
			internal ToolbarActionsVisitor(SideBarViewPart sideBar, bool refreshEnabled, bool deleteEnabled, bool contentEnabled, bool searchAvailable, bool restricted)
			{
				this.sideBar = sideBar;
				this.refreshEnabled = refreshEnabled;
				this.deleteEnabled = deleteEnabled;
				this.contentEnabled = contentEnabled;
				this.searchAvailable = searchAvailable;
				this.restricted = restricted;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 156, 209, 162, 124, 119, 124, 127, 26, 119, 121 })]
			private void enableQueryLocation()
			{
				// Query locations show search results, so upload and offline sync are always off,
				// and favorites always on.
				SideBarViewPart.accessActionsManager(sideBar).getActionDelete().setEnabled(deleteEnabled);
				SideBarViewPart.accessActionsManager(sideBar).getActionUpload().setEnabled(false);
				SideBarViewPart.accessActionsManager(sideBar).getActionRefresh().setEnabled(refreshEnabled);
				// Search here needs content enabled and search enabled for the navigation content;
				// searchAvailable and restricted are not checked.
				SideBarViewPart.accessActionsManager(sideBar).getActionSearch().setEnabled((!(contentEnabled && SideBarViewPart.accessModel(sideBar).getNavigationContent().IsSearchEnabled()) ? 0 : 1) != 0);
				SideBarViewPart.accessActionsManager(sideBar).getActionFavorites().setEnabled(true);
				SideBarViewPart.accessActionsManager(sideBar).getActionSyncToOffline().setEnabled(false);
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(2787)]
			public override void visitContentSite(ContentSite site)
			{
				// A content site only sets refresh; the other actions are left as they were.
				SideBarViewPart.setRefreshEnabled(sideBar, refreshEnabled);
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(2788)]
			public override void visitQueryFolder(QueryFolder folder)
			{
				enableQueryLocation();
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(2789)]
			public override void visitQueryLibrary(QueryLibrary lib)
			{
				enableQueryLocation();
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(2790)]
			public override void visitQuerySite(QuerySite site)
			{
				enableQueryLocation();
				return;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 156, 212, 98, 124, 119, 124, 124, 124, 113, 
			127, 26, 124, 124, 127, 13 })]
			public override void visitFolder(Folder fldr)
			{
				SideBarViewPart.accessActionsManager(sideBar).getActionDelete().setEnabled(deleteEnabled);
				// Rename is always off for a folder location itself.
				SideBarViewPart.accessActionsManager(sideBar).getActionRename().setEnabled(false);
				SideBarViewPart.accessActionsManager(sideBar).getActionUpload().setEnabled(contentEnabled);
				SideBarViewPart.accessActionsManager(sideBar).getActionRefresh().setEnabled(refreshEnabled);
				// Favorites follow the refresh flag for folders.
				SideBarViewPart.accessActionsManager(sideBar).getActionFavorites().setEnabled(refreshEnabled);
				// Folder search needs all four: search available, content enabled, search enabled
				// for the navigation content, and not restricted.
				SideBarViewPart.accessActionsManager(sideBar).getActionSearch().setEnabled((!(searchAvailable && contentEnabled && SideBarViewPart.accessModel(sideBar).getNavigationContent().IsSearchEnabled() && !restricted) ? 0 : 1) != 0);
				SideBarViewPart.accessActionsManager(sideBar).getActionViews().setEnabled(contentEnabled);
				SideBarViewPart.accessActionsManager(sideBar).getActionTagsFilter().setEnabled(contentEnabled);
				// Offline sync needs content enabled and a location that is not restricted.
				SideBarViewPart.accessActionsManager(sideBar).getActionSyncToOffline().setEnabled((!(contentEnabled && !restricted) ? 0 : 1) != 0);
				return;
			}
		}
	}
}
