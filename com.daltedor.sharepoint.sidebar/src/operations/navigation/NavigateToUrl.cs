/*
 * Turns a URL into a sidebar favorite and hands navigation to a follow-up operation that also
 * selects or opens items. run picks a site configuration: a resolved candidate first, then a
 * general URL lookup, then full-URL resolution. When _resolveUrlOnSite is set, it also rewrites
 * viewer, ID, guest-access and wopiframe links through a site item before building _fav.
 * onGetNextOperation wraps _fav in SelectingNavigateToFavorite, which after UI success selects or
 * opens either the items the caller passed or the item matching the favorite's document. The
 * static accessors let that nested class read and replace this operation's private fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.license;
using com.daltedor.sharepoint;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.core.runtime;


namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	public partial class NavigateToUrl : BaseNavigateOperation
	{
		/// <summary>
		/// Created in the static constructor, from the class name and the caller ID.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.logging.Logger Log;

		/// <summary>
		/// Query parameter names read by urlResolveWopiFrame: sourcedoc first, id as the fallback.
		/// </summary>
		private const string ID = "id";

		private const string SOURCEDOC = "sourcedoc";

		private const string DOCID = "docid";

		/// <summary>
		/// Path fragments that run matches case-insensitively to choose which link resolver
		/// applies.
		/// </summary>
		private const string GUESTACCESS = "/guestaccess.aspx";

		private const string WOPIFRAME = "/wopiframe.aspx";

		/// <summary>
		/// Rewritten during run when site resolution is on; onError still uses whatever value it
		/// holds at failure.
		/// </summary>
		protected internal string _url;

		/// <summary>
		/// Null until run completes. onGetNextOperation then returns no follow-up, and
		/// getUrlToSelect must not be called.
		/// </summary>
		private IFavorite _fav;

		private string _viewID;

		private string[] _libraryTags;

		/// <summary>
		/// May be null on entry; run fills it, and every later step reads it.
		/// </summary>
		private ISiteConfiguration _conf;

		/// <summary>
		/// May be replaced by SelectingNavigateToFavorite with the item it finds for the favorite.
		/// </summary>
		private ViewItem[] _toSelect;

		private bool _openItemOnTheNextOp;

		/// <summary>
		/// When true, run builds a site item and uses its content node to rewrite special document
		/// links.
		/// </summary>
		private bool _resolveUrlOnSite;

		/// <summary>
		/// Filled lazily by getCallerId.
		/// </summary>
		[SpecialName]
		private static CallerID callerId;

		/// <summary>
		/// URL only: no configuration, no items to select and no opening, so run has to discover
		/// the configuration.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 98, 110 })]
		public NavigateToUrl(SideBarViewPart sidebar, string url) : this(sidebar, url, null, null, false)
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 98, 104 })]
		public static string prepareSearchUrlForNavigation(string url)
		{
			bool allowSpecialCharacters = SiteHelper.allowSpecialCharactersInFileFolderNames(url);
			string s = com.daltedor.utils.WebHelpers.removeAppSegment(url);
			string s2 = s.Replace(":80", "");
			return JFileUtil.decodeUrl(SiteHelper.urlResolveRootFolder(s2.Replace(":443", ""), allowSpecialCharacters));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 111, 66, 105 })]
		private string urlResolveGuestAccessUrl(ContentSite site, string url)
		{
			// An empty lookup result falls back to the unchanged guest URL.
			string documentUrlByGuestUrl = site.getDocumentUrlByGuestUrl(url);
			return (!com.daltedor.common.JTextUtil.notEmpty(documentUrlByGuestUrl)) ? url : documentUrlByGuestUrl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 162, 109, 176, 171,
			122
		})]
		private string urlResolveWopiFrame(ContentSite site, string url)
		{
			string sourceDoc = WebHelpers.getQueryParamFromUrl(url, "sourcedoc");
			if (sourceDoc == null)
			{
				sourceDoc = WebHelpers.getQueryParamFromUrl(url, "id");
			}
			// An absolute http value in the parameter is already the document URL and is returned
			// without any site lookup.
			if (com.daltedor.common.JFileUtil.isHttpUrl(sourceDoc))
			{
				return sourceDoc;
			}
			// A GUID parameter is looked up by GUID; otherwise the whole wopiframe URL is passed
			// to the site. Either way, an empty result keeps the original URL.
			string documentUrl = com.daltedor.common.JTextUtil.isGuid(sourceDoc) ? site.getDocumentUrlByGuid(sourceDoc) : site.getDocumentUrlByWopiFrameUrl(url);
			return (!com.daltedor.common.JTextUtil.notEmpty(documentUrl)) ? url : documentUrl;
		}

		[LineNumberTable(new byte[] { 159, 129, 135, 26 })]
		static NavigateToUrl()
		{
			// The base class is initialized before the logger is created.
			BaseNavigateOperation.ClassInit();
			Log = java.util.logging.Logger.getLogger(ClassLiteral<NavigateToUrl>.Value.getName(), getCallerId());
		}

		public NavigateToUrl(SideBarViewPart sidebar, string url, ISiteConfiguration conf, ViewItem[] toSelect, bool openItemOnTheNextOp) : this(sidebar, url, null, null, conf, toSelect, openItemOnTheNextOp)
		{
		}

		/// <summary>
		/// The items in toSelect are selected after the navigation, and opened when
		/// openItemOnTheNextOp is set.
		/// </summary>
		public NavigateToUrl(SideBarViewPart sidebar, string url, string viewId, string[] libraryTags, ISiteConfiguration conf, ViewItem[] toSelect, bool openItemOnTheNextOp) : base(BaseNavigateOperation.getDefaultName(conf), sidebar, 4)
		{
			// The arrays are kept by reference; onUISuccess later replaces the _toSelect field
			// rather than writing into the caller's array.
			_url = url;
			_viewID = viewId;
			_libraryTags = libraryTags;
			_conf = conf;
			_toSelect = toSelect;
			_openItemOnTheNextOp = openItemOnTheNextOp;
		}

		/// <summary>
		/// View and library tags only; the configuration is found in run, and nothing is selected
		/// or opened.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 162, 113 })]
		public NavigateToUrl(SideBarViewPart sidebar, string url, string viewId, string[] libraryTags) : this(sidebar, url, viewId, libraryTags, null, null, false)
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(133)]
		protected internal override SidebarErrorHandler.ErrorStyle getErroStyle()
		{
			// When the configuration's temporary flag reads false, the fdb style is used;
			// otherwise the base style applies.
			return (!ISiteConfiguration.Properties.IsTemporaryConfiguration.isFalse(_conf)) ? base.getErroStyle() : SidebarErrorHandler.ErrorStyle.fdb;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 167, 105, 104, 39, 167,
			147, 105, 114, 152, 153, 102, 137, 117,
			131, 159, 48, 98, 159, 29, 103, 110,
			116, 115, 119, 115, 223, 13, 127, 1,
			159, 28, 99, 111, 109, 137
		})]
		protected internal override void run()
		{
			// The base step runs before any URL or configuration work.
			base.run();
			try
			{
				if (_conf == null)
				{
					// Only configurations that are already resolved are candidates here; the
					// general URL lookup below is the fallback.
					java.util.List siteConfigurationsResolved = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.NavigableOnlineSitesWithoutDefault | IConfigurationProvider.WithOfflineSite, new ResolvedConfigurationFilter(this));
					// Can yield null, in which case the general lookup below runs.
					_conf = SitesConfiguration.findSiteConfiguration(_url, siteConfigurationsResolved);
				}
				if (_conf == null)
				{
					_conf = SiteHelper.findSiteConfiguration(_url);
					_conf = SiteHelper.editProvisionedSiteIfNeeded(_conf, getDialogsShell());
				}
				// Runs for every path, including a _conf passed in by the caller.
				_conf = SiteHelper.resolveFullUrlConfiguration(_url, _conf, false);
				// Inside the try, so a ContentLibraryException raised here goes through the
				// ItemNotFound mapping below.
				JContentLibraryUtils.throwsContentLibraryException();
				if (_resolveUrlOnSite)
				{
					IFavorite siteFavorite = SiteHelper.createFavoriteFromUrl(_conf, _url, null, null);
					ViewItem obj = null;
					try
					{
						_sidebar.getNavigationContent();
						obj = NavigationContent.createViewItemForSite(siteFavorite, _conf, UserProfileHelper.CacheRefreshLevel.iui, new NullProgressMonitor());
					}
					catch (NavigationFailedException)
					{
						// The failure is only logged; obj stays null, so the rewriting below is
						// skipped and navigation continues with the unchanged URL.
						Log.severe("Failed creating site item for url " + _url);
					}
					if (obj != null)
					{
						ContentSite contentSite = (ContentSite)obj.getContentNode();
						// Viewer and ID links are rewritten first, so the guest-access and
						// wopiframe checks see the rewritten URL.
						_url = SiteHelper.resolveDocumentViewerOrIDLink(contentSite, _url);
						// Guest access is tested first, so a URL containing both fragments gets
						// only guest-access resolution.
						if (JTextUtil.containsIgnoreCase(_url, "/guestaccess.aspx"))
						{
							_url = urlResolveGuestAccessUrl(contentSite, _url);
						}
						else if (JTextUtil.containsIgnoreCase(_url, "/wopiframe.aspx"))
						{
							_url = urlResolveWopiFrame(contentSite, _url);
						}
					}
				}
				// Built from the possibly rewritten _url, together with the caller's view ID and
				// library tags.
				IFavorite favorite = SiteHelper.createFavoriteFromUrl(_conf, _url, _viewID, _libraryTags);
				// Office 365 group URLs get the group favorite instead of the plain one built from
				// the URL.
				_fav = ((!Office365GroupsHelper.isOffice365Group(favorite.getFullUrl())) ? favorite : Office365GroupViewItem.getOffice365GroupFavorite(favorite.getFullUrl()));
			}
			catch (ContentLibraryException v)
			{
				// A missing item is reported as an unreachable location. Any other error, or a
				// return from that call, rethrows the original exception.
				if (v.getErrorCode() == ContentLibraryError.ItemNotFound)
				{
					NavigationContent.throwLocationIsUnreachable(_url, null);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[]
		{
			159, 96, 162, 127, 9, 106
		})]
		protected internal override void onError(Exception e)
		{
			// When run failed before setting _conf, the configuration is looked up again from the
			// URL so the failure can be recorded against a site.
			getNavigationContent().setNavigationFailed(null, (_conf != null) ? _conf : SiteHelper.findSiteConfiguration(_url));
			base.onError(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(193)]
		protected internal virtual string getUrlToSelect()
		{
			// Returns null when the favorite has no document name; otherwise its full URL, which
			// SelectingNavigateToFavorite then searches for.
			return (!JTextUtil.notEmpty(_fav.getDocumentName())) ? null : _fav.getFullUrl();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 93, 130, 105, 131
		})]
		protected internal override com.daltedor.common.OperationBase onGetNextOperation()
		{
			if (_fav == null)
			{
				return null;
			}
			// The follow-up keeps a reference to this operation, so it can read and replace the
			// selection state after the UI step.
			return new SelectingNavigateToFavorite(this, _sidebar, _fav, _conf);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(67)]
		internal static ViewItem[] getToSelect(NavigateToUrl ntu)
		{
			return ntu._toSelect;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(63)]
		internal static IFavorite getFavorite(NavigateToUrl ntu)
		{
			return ntu._fav;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(67)]
		internal static void setToSelect(NavigateToUrl ntu, ViewItem[] viarr)
		{
			ntu._toSelect = viarr;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(68)]
		internal static bool isOpenItemOnTheNextOp(NavigateToUrl ntu)
		{
			return ntu._openItemOnTheNextOp;
		}

		internal static CallerID getCallerId()
		{
			// The first call comes from the static constructor; later calls return the cached
			// instance.
			CallerID result = callerId;
			if (result == null)
			{
				result = new NavigateToUrlCallerID();
			}
			callerId = result;
			return result;
		}

		[SpecialName]
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
		[EnclosingMethod(null, "run", "()V")]
		internal class ResolvedConfigurationFilter : java.lang.Object, Predicate
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal NavigateToUrl outer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(144)]
			public virtual bool evaluate(ISiteConfiguration item)
			{
				// Every candidate must implement IAuthentication, because the cast fails
				// otherwise; only resolved ones pass.
				return ((IAuthentication)item).isResolved();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 142 })]
			internal ResolvedConfigurationFilter(NavigateToUrl ntu)
			{
				outer = ntu;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public virtual bool evaluate(object obj)
			{
				// The untyped overload casts and delegates to the typed one.
				return evaluate((ISiteConfiguration)obj);
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "onGetNextOperation", "()Lcom.daltedor.common.OperationBase;")]
		internal class SelectingNavigateToFavorite : NavigateToFavorite
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal NavigateToUrl outer;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 200 })]
			internal SelectingNavigateToFavorite(NavigateToUrl ntu, SideBarViewPart a, IFavorite b, ISiteConfiguration c) : base(a, b, c)
			{
				outer = ntu;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 91, 98, 103, 127, 12, 125, 123,
				127, 3, 100, 146, 115, 130, 113, 127,
				0, 124, 114, 105, 183, 223, 2, 126
			})]
			protected internal override void onUISuccess()
			{
				// The base UI step finishes before any selection is made.
				base.onUISuccess();
				// Runs only when the caller passed no items and the favorite names a document. The
				// lookup tries the full URL first and then the document name, so a document
				// reached through a different URL can still be matched by name.
				if (JColl.isNullOrEmpty(NavigateToUrl.getToSelect(outer)) && JTextUtil.notEmpty(outer.getUrlToSelect()))
				{
					ViewItem viewItem = getNavigationContent().getViewItems().getViewItemByUrl(outer.getUrlToSelect());
					if (viewItem == null && JTextUtil.notEmpty(NavigateToUrl.getFavorite(outer).getDocumentName()))
					{
						viewItem = getNavigationContent().getViewItems().getViewItemByName(NavigateToUrl.getFavorite(outer).getDocumentName());
					}
					if (viewItem != null)
					{
						// The single item found is wrapped in an array and becomes the selection.
						NavigateToUrl.setToSelect(outer, viewItem.asArray());
					}
				}
				// Without caller items or a matched document, nothing is selected or opened.
				if (JColl.isNullOrEmpty(NavigateToUrl.getToSelect(outer)))
				{
					return;
				}
				if (NavigateToUrl.isOpenItemOnTheNextOp(outer))
				{
					// For search-results items, the explorer selection is opened rather than the
					// item itself, and nothing opens if the reselect leaves nothing selected.
					if (NavigateToUrl.getToSelect(outer)[0].getLibrary().isTrue("library.IsSearchResultsLibrary"))
					{
						_sidebar.getSharepointExplorer().reselect(NavigateToUrl.getToSelect(outer));
						ViewItem[] selectedItems = _sidebar.getSharepointExplorer().getSelectedItems();
						if (selectedItems != null && selectedItems.Length > 0)
						{
							_sidebar.getUserOperations().open(selectedItems[0]);
						}
					}
					else
					{
						// Only the first item is opened, even when several were passed.
						_sidebar.getUserOperations().open(NavigateToUrl.getToSelect(outer)[0]);
					}
				}
				else
				{
					// Without the open flag the items are only selected.
					_sidebar.getSharepointExplorer().reselect(NavigateToUrl.getToSelect(outer));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 84, 66, 104 })]
			protected internal override OperationBase onGetNextOperation()
			{
				// Sets the inherited flag before delegating, so the base class builds its next
				// operation with it on.
				_findFavByLocation = true;
				return base.onGetNextOperation();
			}

			[HideFromJava]
			static SelectingNavigateToFavorite()
			{
				// Initializes NavigateToFavorite before this nested class is used.
				NavigateToFavorite.ClassInit();
			}
		}

		/// <summary>
		/// Empty subclass; its instance is the caller ID passed to the logger.
		/// </summary>
		private sealed class NavigateToUrlCallerID : CallerID
		{
			internal NavigateToUrlCallerID()
			{
			}
		}
	}
}
