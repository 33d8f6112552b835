/*
 * Holds the sidebar's current navigation state for one SidebarModel and offers static helpers that
 * load sites, folders and child lists from SharePoint. Loading runs as child jobs under the
 * caller's progress monitor, and each job writes its result into a one-element holder array that
 * the caller reads afterwards. Refreshes work on a copy of NavigationContentData. The copy only
 * replaces _navigationData inside raiseNavigationContextChangedEvent, which then notifies the
 * model's listeners. A single static content cache is shared by every instance.
 */
using System;
using System.Threading;
using IKVM.Runtime;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using j = global::java;
using n = global::com.daltedor.common;
using n7 = global::com.daltedor.sharepoint.services;
namespace com.daltedor.sharepoint.sidebar.model
{
	   public partial class NavigationContent : j.lang.Object, SidebarModelChangedListener, global::com.daltedor.utils.IPropertiesBase
  {
		static NavigationContent()
		{
			// Static setup runs once per type, so the logger and the _contentCache instance below
			// are shared by all NavigationContent objects, including clones made by cloneFor.
			assertionsDisabled = !ikvm.@internal.ClassLiteral<NavigationContent>.Value.desiredAssertionStatus();
			Log = j.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<NavigationContent>.Value.getName(), getCallerId());
			_contentCache = new global::com.daltedor.sharepoint.sidebar.model.content.ContentCache();
		}

		[LineNumberTable(new byte[]{158, 132, 66, 99, 105, 23, 172}), MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isThresholdException(global::System.Exception ex)
		{
			// Walks the cause chain from the outermost exception inward. The first
			// SharePointException found decides the result: true only when its ErrorCode equals
			// this specific code. A matching exception deeper in the chain is never reached.
			for (; ex != null; ex = j.lang.Throwable.instancehelper_getCause(ex))
			{
				if (ex is n7.SharePointException)
				{
					if (((n7.SharePointException)(object)ex).ErrorCode == -2147024860)
					{
						return true;
					}
					return false;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			9,
			66,
			115,
			104,
			241,
			88
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		public static global::com.daltedor.sharepoint.view.ViewItem createViewItemForSite(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel refreshLevel, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			// The sub-site path is computed from the configured site URL and the favorite's site
			// URL, then handed to the job so it can locate the site under that configuration.
			string subSitePath = global::com.daltedor.common.JFileUtil.getSubSitePath(config.getSiteUrl(), fav.getSiteUrl());
			global::com.daltedor.sharepoint.view.ViewItem[] holder = new global::com.daltedor.sharepoint.view.ViewItem[1];
			// The job runs as a child of monitor and stores its result in holder[0]. If the job
			// stores nothing, the method returns null.
			global::com.daltedor.common.JUIUtil.execChildJob(monitor, new CreateSiteViewItemJob(config, refreshLevel, subSitePath, fav, holder));
			return holder[0];
		}

		[LineNumberTable(new byte[]
		{
			159,
			19,
			162,
			104,
			239,
			86
		})]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.daltedor.contentlibrary.Folder fetchFolder(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, global::com.daltedor.contentlibrary.ContentSite rootSite, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			global::com.daltedor.contentlibrary.Folder[] holder = new global::com.daltedor.contentlibrary.Folder[1];
			// Same holder pattern as createViewItemForSite: FetchFolderJob writes the folder into
			// holder[0], and the caller gets null if nothing was written.
			global::com.daltedor.common.JUIUtil.execChildJob(monitor, new FetchFolderJob(fav, rootSite, holder));
			return holder[0];
		}

		[LineNumberTable(new byte[]
		{
			159,
			21,
			98,
			100,
			99,
			111,
			110,
			112
		})]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.daltedor.sharepoint.view.ViewItem createViewItemWithContentNode(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			if (config == null)
			{
				return null;
			}
			// The site item is built with a null monitor, so only the later folder fetch reports
			// to the caller's monitor.
			global::com.daltedor.sharepoint.view.ViewItem viewItem = createViewItemForSite(fav, config, global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.iui, null);
			// A favorite without a library id stands for the site itself, so the site's content
			// node is wrapped again under config. Otherwise the site node is used as the
			// ContentSite root from which the favorite's folder is fetched.
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(fav.getLibraryId()))
			{
				return global::com.daltedor.sharepoint.view.ViewItem.createViewItem(viewItem.getContentNode(), config);
			}
			return global::com.daltedor.sharepoint.view.ViewItem.createViewItem(fetchFolder(fav, (global::com.daltedor.contentlibrary.ContentSite)(object)viewItem.getContentNode(), monitor), config);
		}

		[LineNumberTable((ushort)236)]
		public static global::com.daltedor.sharepoint.sidebar.model.content.IContentCache getContentCache()
		{
			return _contentCache;
		}

		[Signature("<T:Ljava/lang/Object;>(Lcom/daltedor/contentlibrary/LibraryViewFactory;[TT;Lcom/daltedor/contentlibrary/CamlLogicalOperator;Lcom/daltedor/common/collections/Transformer<TT;Lcom/daltedor/contentlibrary/LibraryView;>;)Lcom/daltedor/contentlibrary/LibraryView;")]
		[LineNumberTable((ushort)2828)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.daltedor.contentlibrary.LibraryView combineViews(global::com.daltedor.contentlibrary.LibraryViewFactory viewFact, object[] elems, global::com.daltedor.contentlibrary.CamlLogicalOperator pred, global::com.daltedor.common.collections.Transformer elemAppender)
		{
			// Covers the whole array. An empty elems array gives null, and a single element gives
			// elemAppender's view with no combining.
			return appendElements(viewFact, elems, 0, elems.Length, pred, elemAppender);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)753)]
		public virtual global::com.daltedor.contentlibrary.LibraryView getBaseView()
		{
			// This getter and the ones below forward to _navigationData. Because
			// raiseNavigationContextChangedEvent replaces that field, they always read the most
			// recently applied data.
			return _navigationData.getBaseView();
		}

		[LineNumberTable((ushort)271)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.daltedor.contentlibrary.ContentNode getNewTopLevelFolder()
		{
			return _navigationData.getNewTopLevelFolder();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)763)]
		public virtual bool hasModifiedViewQuery()
		{
			return _navigationData.hasModifiedViewQuery();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			87,
			130,
			137,
			111,
			104,
			110
		})]
		private NavigationContent(global::com.daltedor.sharepoint.sidebar.model.SidebarModel model, global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContentData navigationData)
			: base()
		{
			
			_navigationData = navigationData;
			// The barrier orders the store of _navigationData before the stores of _model and the
			// listener registration, so the data is written before this object is registered with
			// the model.
			Thread.MemoryBarrier();
			 _model = model;
			// Registering here means every instance, including each one made by cloneFor, starts
			// receiving the model's change events as soon as it is built.
			_model.addListener(this);
		}

		[LineNumberTable((ushort)231)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.daltedor.sharepoint.sidebar.model.NavigationContent cloneFor(global::com.daltedor.sharepoint.sidebar.model.SidebarModel model)
		{
			// The data is cloned for the target model rather than shared, so later swaps in either
			// instance leave the other unchanged.
			return new NavigationContent(model, _navigationData.cloneFor(model));
		}

		[LineNumberTable((ushort)241)]
		public virtual global::com.daltedor.sharepoint.sidebar.model.SidebarModel getModel()
		{
			return _model;
		}

		[LineNumberTable(new byte[]
		{
			159,
			24,
			97,
			67,
			106,
			131,
			104,
			100,
			99,
			115,
			43
		})]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.daltedor.sharepoint.view.ViewItem createViewItemWithContentNode(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, bool asSite, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			// Returns null, rather than throwing, when the favorite is not initialized or no site
			// configuration can be resolved for it.
			if (!fav.isInitialized(true))
			{
				return null;
			}
			global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration iSiteConfiguration = SiteHelper.resolveFavoriteConfig(fav);
			if (iSiteConfiguration == null)
			{
				return null;
			}
			// asSite chooses between a plain site item and the item for the favorite's own target,
			// which is either a library folder or the site node.
			if (!asSite)
			{
				return createViewItemWithContentNode(fav, iSiteConfiguration, monitor);
			}
			return createViewItemForSite(fav, iSiteConfiguration, global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.iui, monitor);
		}

		[LineNumberTable(new byte[]
		{
			158,
			161,
			162,
			103,
			135,
			100,
			113,
			104,
			113,
			127,
			10,
			104,
			249,
			100,
			244,
			80,
			104,
			127,
			13,
			8,
			104,
			255,
			13,
			47,
			135,
			99,
			109,
			125,
			109,
			152,
			101,
			110,
			41,
			239,
			71,
			104,
			127,
			13,
			6,
			104,
			255,
			13,
			56,
			196,
			182,
			104,
			127,
			13
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		public static global::com.daltedor.contentlibrary.ContentChanges getChildren(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, global::com.daltedor.contentlibrary.ContentNode node, int promptCredentialsCounter, global::com.daltedor.contentlibrary.LibraryView view, string token, string[] invalidatedIds, global::com.daltedor.sharepoint.sidebar.RefreshLevel refreshLevel, global::com.daltedor.social.QueryArguments extraArgs, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			// The start time is taken before anything else so that the finally block logs the
			// elapsed time for every exit path. Each recursive retry logs its own time as well.
			long startTime = j.lang.System.currentTimeMillis();
			global::com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider configurationProvider = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider();
			try
			{
				if (configurationProvider == null)
				{
					// The exception is thrown inside the try, so the catch below turns it into a
					// NavigationFailedException like any other library failure.
					throw new global::com.daltedor.contentlibrary.ContentLibraryException("");
				}
				configurationProvider.assertLicense(config);
				if (node != null && global::com.daltedor.common.JTextUtil.notEmpty(node.getUrl()))
				{
					Log.log(j.util.logging.Level.FINE, global::com.daltedor.common.JTextUtil.format("getChildren.location: {0}", node.getUrl()));
				}
				global::com.daltedor.contentlibrary.ContentChanges[] holder = new global::com.daltedor.contentlibrary.ContentChanges[1];
				// GetChildrenJob does the fetch under monitor and leaves its ContentChanges in
				// holder[0].
				global::com.daltedor.common.JUIUtil.execChildJob(monitor, new GetChildrenJob(node, extraArgs, config, holder, refreshLevel, view, token, invalidatedIds));
				return holder[0];
			}
			catch (global::com.daltedor.contentlibrary.ContentLibraryException ex)
			{
				// Only credential failures on a monitor that was not cancelled can lead to a
				// prompt. Any other error goes straight to the rethrow below.
				if (!monitor.isCanceled() && (ex.getErrorCode() == global::com.daltedor.contentlibrary.ContentLibraryError.UsernameOrPasswordIncorrect || ex.getErrorCode() == global::com.daltedor.contentlibrary.ContentLibraryError.CannotUseIntegratedSecurity))
				{
					// The counter caps the number of prompts. A call that starts at 0 can prompt
					// at counters 0, 1 and 2, and a failure at counter 3 is rethrown.
					if (configurationProvider.supportsPromptAuthentication() && promptCredentialsCounter < 3)
					{
						// The prompt runs synchronously on the UI thread. Its Integer result
						// decides whether the call is retried.
						int result = ((j.lang.Integer)global::com.daltedor.common.JUIUtil.syncExec(new AuthenticationPromptRunnable(config))).intValue();
						if (result == 0)
						{
							// A result of 0 retries with the counter raised by one. The retry
							// drops extraArgs (passes null) and reports through a
							// SubProgressMonitor of the original monitor.
							return getChildren(config, node, promptCredentialsCounter + 1, view, token, invalidatedIds, refreshLevel, null, new global::org.eclipse.core.runtime.SubProgressMonitor(monitor, -1));
						}
					}
				}
				// Any other prompt result, and every non-credential error, ends here. The library
				// exception is wrapped with its message kept.
				string message = j.lang.Throwable.instancehelper_getMessage(ex);
				throw new NavigationFailedException(message, ex);
			}
			finally
			{
				long endTime = j.lang.System.currentTimeMillis();
				Log.log(j.util.logging.Level.FINE, global::com.daltedor.common.JTextUtil.format("Elapsed time for navigation: {0}", j.lang.Long.valueOf(endTime - startTime)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			0,
			66,
			106
		})]
		public static void throwLocationIsUnreachable(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
		{
			// Delegates with no cause, so the thrown exception carries only the location text.
			throwLocationIsUnreachable(fav, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			88,
			162,
			113
		})]
		public NavigationContent(global::com.daltedor.sharepoint.sidebar.model.SidebarModel model, string siteURL)
			: this(model, new NavigationContentData(model, siteURL))
		{
			
		}

		[LineNumberTable((ushort)251)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getString(string prop)
		{
			return _navigationData.getString(prop);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			76,
			130,
			113
		})]
		public virtual void setNewTopLevelFolder(global::com.daltedor.contentlibrary.ContentNode f)
		{
			_navigationData.setNewTopLevelFolder(f);
		}

		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			196,
			162,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void raiseNavigationContextChangedEvent(global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContentData newData, global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason action, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			raiseNavigationContextChangedEvent(newData, action, true, monitor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)303)]
		public virtual global::com.daltedor.contentlibrary.SortingField[] getOrderByFlds(global::com.daltedor.sharepoint.view.BaseViewItem item)
		{
			return _navigationData.getNavigationView().getOrderByFields(item);
		}

		[LineNumberTable(new byte[]
		{
			158,
			193,
			129,
			70,
			112,
			118,
			114,
			162,
			113,
			140,
			111,
			104,
			127,
			8,
			111,
			123,
			105,
			115,
			113
		})]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void raiseNavigationContextChangedEvent(global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContentData newData, global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason reason, bool userTrigger, bool notifyAll, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			int notify = (notifyAll ? 1 : 0);
			// This full overload holds the logic. The shorter overloads pass true for userTrigger
			// and notifyAll.
			Log.finer("raiseNavigationContextChangedEvent called");
			// A cancelled monitor drops the new data and sends no event. The exception is when
			// this content is empty, in which case the data is applied anyway.
			if (monitor != null && monitor.isCanceled() && !isEmpty())
			{
				Log.finer("raiseNavigationContextChangedEvent monitor cancelled");
				return;
			}
			// A failed navigation that has not yet recorded a history entry gets an error entry,
			// so the history stays in step with what was attempted.
			if (newData.isNavigationFailed() && !newData.isHistoryItemAdded())
			{
				newData.getNavigationHistory().addErrorItem();
			}
			global::com.daltedor.sharepoint.view.BaseViewItem baseLocation = _navigationData.getBaseLocation();
			global::com.daltedor.sharepoint.view.BaseViewItem baseLocation2 = newData.getBaseLocation();
			// The place counts as changed (1) if newData.resetPlaceChanged() is true, if the
			// current data had failed, or if the two base locations differ. Only when all three
			// are false is it 0.
			int placeChanged = ((!newData.resetPlaceChanged() && !_navigationData.isNavigationFailed() && !global::com.daltedor.common.JTextUtil.notEquals(baseLocation, baseLocation2)) ? 0 : 1);
			// The swap happens before the checks below, so isQueryCurrent and isNavigationFailed
			// run after _navigationData already holds newData.
			_navigationData = newData;
			Thread.MemoryBarrier();
			// Listeners are told to act only for a user-triggered change, with notifyAll set, when
			// no current query is active and navigation did not fail. In every other case notify
			// ends as 0.
			notify &= ((userTrigger && !isQueryCurrent() && !isNavigationFailed()) ? 1 : 0);
			// The generic NavigateToAnyLocation reason is resolved here into a same-location or
			// another-location reason, using placeChanged.
			if (reason == NavigationContextChangeReason.NavigateToAnyLocation)
			{
				reason = ((placeChanged == 0) ? NavigationContextChangeReason.NavigateToSameLocation : NavigationContextChangeReason.NavigateToAnotherLocation);
			}
			_model.fireNavigationContextChanged(newData, notify != 0, reason);
		}

		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			53,
			66,
			136,
			110,
			174,
			111,
			36,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void refresh(global::com.daltedor.contentlibrary.ContentNode[] modifiedItems, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			// The refresh works on a copy, so the live data stays in place until the event applies
			// the copy.
			global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContentData cloneNavigationData = getNavigationDataCopy();
			try
			{
				// Cached entries for the modified items are invalidated first, so the refresh
				// below does not reuse stale content.
				_contentCache.invalidateItems(modifiedItems, null, true);
				cloneNavigationData.refresh(modifiedItems, monitor);
			}
			finally
			{
				// Raised in finally, so the copy is applied and listeners are notified even when
				// the refresh throws. That exception still propagates after the event.
				raiseNavigationContextChangedEvent(cloneNavigationData, NavigationContextChangeReason.RefreshNavigationLocation, true, monitor);
			}
		}

		[LineNumberTable(new byte[]
		{
			158,
			194,
			65,
			67,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void raiseNavigationContextChangedEvent(global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContentData newData, global::com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason action, bool userTrigger, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			raiseNavigationContextChangedEvent(newData, action, userTrigger, true, monitor);
		}

		[LineNumberTable(new byte[]
		{
			159,
			45,
			130,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		public virtual void refresh(global::com.daltedor.sharepoint.sidebar.RefreshLevel refreshLevel, global::com.daltedor.settings.ISettingsEnum configurationChange, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			// Passes true for the third argument, which is consumed by an overload not shown.
			refresh(refreshLevel, configurationChange, true, monitor);
		}

		[LineNumberTable(new byte[]
		{
			159,
			30,
			98,
			103,
			103,
			101,
			117,
			110,
			227,
			61,
			235,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static j.util.ArrayList getBreadCrumbsInternal(global::com.daltedor.contentlibrary.ContentNode node, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			j.util.ArrayList arrayList = new j.util.ArrayList();
			global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginsChain sidebarPluginsChain = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getSidebarPluginsChain();
			// The walk goes from node up through getParent. Inserting at index 0 leaves the list
			// root-first. For node C under B under A, the result is [A, B, C].
			for (global::com.daltedor.contentlibrary.ContentNode contentNode = node; contentNode != null; contentNode = contentNode.getParent())
			{
				arrayList.@add(0, sidebarPluginsChain.getViewItemHandler().createViewItem(contentNode, config));
				// A node marked node.UrlBasedBreadCrumb is included and ends the walk. If B in the
				// example is marked, the result is [B, C].
				if (((global::com.daltedor.utils.IPropertiesBase)contentNode).isTrue("node.UrlBasedBreadCrumb"))
				{
					break;
				}
			}
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159,
			26,
			130,
			119,
			120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static global::com.daltedor.sharepoint.view.ViewItem[] toArray(j.util.ArrayList list)
		{
			// Only the first element is type-checked. An empty list gives an empty typed array,
			// and a list whose first element is not a ViewItem also gives an empty array.
			if (list.size() == 0 || list.@get(0) is global::com.daltedor.sharepoint.view.ViewItem)
			{
				return (global::com.daltedor.sharepoint.view.ViewItem[])(object)(object[])list.toArray(new global::com.daltedor.sharepoint.view.ViewItem[list.size()]);
			}
			return new global::com.daltedor.sharepoint.view.ViewItem[0];
		}

		[LineNumberTable(new byte[]
		{
			158,
			255,
			98,
			122
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwLocationIsUnreachable(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, global::System.Exception cause)
		{
			// The favorite's full URL is the main text, with its short breadcrumbs passed to
			// valOrDefault as the default.
			throwLocationIsUnreachable(n.JTextUtil.valOrDefault(fav.getFullUrl(), fav.getShortBreadCrumbs()), cause);
		}

		[LineNumberTable((ushort)578)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void throwLocationIsUnreachable(string url, global::System.Exception cause)
		{
			// The message combines the localized not-accessible text for url with details taken
			// from cause.
			string message = n.JTextUtil.getMoreDetails(cause, n.JTextUtil.format(SideBarMessages.LocationNotAccessible, url));
			// The flag passed to SideBarException records whether url is an HTTP URL.
			bool visitedSite = n.JFileUtil.isHttpUrl(url);
			throw new SideBarException(message, visitedSite, cause);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)743)]
		public virtual global::com.daltedor.contentlibrary.search.ContentQueryNode getCurrentQuerySite()
		{
			// getCurrentSite is called twice, once for the type test and once for the cast.
			return (!(getCurrentSite() is global::com.daltedor.contentlibrary.search.ContentQueryNode)) ? null : ((global::com.daltedor.contentlibrary.search.ContentQueryNode)(object)getCurrentSite());
		}

		[LineNumberTable((ushort)738)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.daltedor.contentlibrary.search.ContentQueryNode getCurrentQueryFolder()
		{
			return (!(getCurrentDocumentsFolder() is global::com.daltedor.contentlibrary.search.ContentQueryNode)) ? null : ((global::com.daltedor.contentlibrary.search.ContentQueryNode)(object)getCurrentDocumentsFolder());
		}

		[LineNumberTable(new byte[]
		{
			158,
			216,
			130,
			104,
			100,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.daltedor.contentlibrary.search.ContentQueryNode getCurrentQuery()
		{
			// A query at the site level takes precedence. The folder-level query is used only when
			// no site query exists, and null is returned when neither exists.
			global::com.daltedor.contentlibrary.search.ContentQueryNode contentQueryNode = getCurrentQuerySite();
			if (contentQueryNode == null)
			{
				contentQueryNode = getCurrentQueryFolder();
			}
			return contentQueryNode;
		}

		[Signature("<T:Ljava/lang/Object;>(Lcom/daltedor/contentlibrary/LibraryViewFactory;[TT;IILcom/daltedor/contentlibrary/CamlLogicalOperator;Lcom/daltedor/common/collections/Transformer<TT;Lcom/daltedor/contentlibrary/LibraryView;>;)Lcom/daltedor/contentlibrary/LibraryView;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			156,
			202,
			130,
			101,
			99,
			103,
			113,
			98,
			114,
			20
		})]
		private static global::com.daltedor.contentlibrary.LibraryView appendElements(global::com.daltedor.contentlibrary.LibraryViewFactory viewFact, object[] elems, int start, int end, global::com.daltedor.contentlibrary.CamlLogicalOperator pred, global::com.daltedor.common.collections.Transformer elemAppender)
		{
			// The range is half-open [start, end). An empty range yields null, which can only
			// reach the top when elems is empty.
			if (start >= end)
			{
				return null;
			}
			if (start + 1 == end)
			{
				return (global::com.daltedor.contentlibrary.LibraryView)(object)elemAppender.transform(elems[start]);
			}
			// The range is split at its midpoint and the two halves are combined with pred, which
			// builds a balanced tree. For 5 elements, [0,5) splits into [0,2) and [2,5), and [2,5)
			// splits into [2,3) and [3,5).
			return viewFact.combineViews(appendElements(viewFact, elems, start, (start + end) / 2, pred, elemAppender), appendElements(viewFact, elems, (start + end) / 2, end, pred, elemAppender), pred);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)2793)]
		private static bool isNameColumn(string colName)
		{
			// The comparison ignores case, so "name" and "NAME" both match. A null colName gives
			// false.
			return j.lang.String.instancehelper_equalsIgnoreCase("Name", colName);
		}

		[LineNumberTable((ushort)2788)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isTypeIconColumn(string colName)
		{
			return j.lang.String.instancehelper_equalsIgnoreCase("Type", colName);
		}

		[LineNumberTable((ushort)563)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void throwNoBrowserCredentials(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
		{
			// Uses the same localized text as throwLocationIsUnreachable, but with no cause
			// details and a distinct exception type, so callers can tell a missing-credentials
			// failure apart.
			string message = n.JTextUtil.format(SideBarMessages.LocationNotAccessible, fav.getFullUrl());
			throw new NoBrowserCredentialsException(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			55,
			162,
			112
		})]
		[Throws(new string[]
		{
			"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"
		})]
		public virtual void refresh(global::com.daltedor.sharepoint.view.ViewItem[] modifiedItems, global::org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			// The view items are converted to content nodes so that the ContentNode overload
			// performs the cache invalidation, refresh and event.
			refresh(global::com.daltedor.sharepoint.view.ViewItem.toContentNodes(modifiedItems), monitor);
		}
	}
}
