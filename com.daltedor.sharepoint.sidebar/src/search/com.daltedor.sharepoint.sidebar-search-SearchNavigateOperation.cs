/*
 * Runs a text search over a folder, library or site and shows the results in the sidebar as a
 * query-backed view item. onStart resolves the location, connecting the configured site when none
 * was given. It builds a ContentQuery through the static getQuery and sets the item before the
 * base navigation starts. getQuery parses the search text into query elements through
 * QueryBuilderParseEvents, then appends equality elements for the extra scope properties. run logs
 * usage after the base run, and onUIFinally puts focus back on the search box when the explorer
 * shows no items.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.configurations;
using java.util;

namespace com.daltedor.sharepoint.sidebar.search
{
	public partial class SearchNavigateOperation : NavigateOperation
	{
		private String _searchQuery;
		private ContentNode _searchLocation;
		private IProperties _extraScope;
		private bool _useEnterpriseSearch;
		private ISiteConfiguration _config;

		/// <summary>
		/// The scope string is wrapped into a property bag under the key "Scope", and enterprise
		/// search is off.
		/// </summary>
		public SearchNavigateOperation(SideBarViewPart sidebar, Folder folder, String searchQuery, String scope):
			this(sidebar, folder, searchQuery, createFromSearchScope(scope), false)
		{
		}

		/// <summary>
		/// Passes no configuration, so getViewItem falls back to the sidebar's current site
		/// configuration.
		/// </summary>
		public SearchNavigateOperation(SideBarViewPart sidebar, ContentNode location, String searchQuery, IProperties extraScope, bool useEnterpriseSearch) :
			this(sidebar, location, null, searchQuery, extraScope, useEnterpriseSearch)
		{
		}

		/// <summary>
		/// Searches location, which is a folder, a library or a site; without a location the site
		/// of config is connected first.
		/// </summary>
		public SearchNavigateOperation(SideBarViewPart sidebar, ContentNode location, ISiteConfiguration config, String searchQuery, IProperties extraScope, bool useEnterpriseSearch) :
			base(sidebar, getName(sidebar, location))
		{
			_searchLocation = location;
			_config = config;
			_searchQuery = searchQuery;
			_extraScope = extraScope;
			_useEnterpriseSearch = useEnterpriseSearch;
		}

		/// <summary>
		/// The search results item: a query over the library, folder or site searched.
		/// </summary>
		private com.daltedor.sharepoint.view.ViewItem getViewItem(SideBarViewPart sidebar, String searchQuery, bool useEnterpriseSearch)
		{
			ContentNode location = _searchLocation;
			ISiteConfiguration config = _config != null ? _config : sidebar.getCurrentSiteConfiguration();
			if (location == null)
			{
				// With no location, the whole site of the configuration is searched, so the result
				// becomes a QuerySiteItem.
				location = SiteHelper.connect(config);
			}
			ContentSite site = location is ContentSite ? (ContentSite)location : location.getSite();
			ContentQuery query = getQuery(site, config, searchQuery, useEnterpriseSearch);
			// Library is checked before folder, and any other node is searched as its site. For
			// example, a ContentSite location yields a QuerySite over itself.
			if (location is ContentLibrary)
			{
				return new com.daltedor.sharepoint.view.QueryLibraryItem(new QueryLibrary((ContentLibrary)location, query), config);
			}
			if (location is Folder)
			{
				return new com.daltedor.sharepoint.view.QueryFolderItem(new QueryFolder((Folder)location, query), config);
			}
			return new com.daltedor.sharepoint.view.QuerySiteItem(new QuerySite(site, query), config);
		}

		/// <summary>
		/// A null or empty scope gives an empty bag, so getQuery adds no scope element. A scope "X"
		/// gives Scope=X, which later becomes an equals element on the "Scope" field.
		/// </summary>
		public static IProperties createFromSearchScope(String scope)
		{
			PropertyBag bag = new PropertyBag();
			if (JTextUtil.notEmpty(scope))
			{
				bag.setProperty("Scope", scope);
			}
			return bag;
		}

		public static ContentQuery getQuery(ContentSite site, ISiteConfiguration config, String searchText, IProperties extraScope, bool useEnterpriseSearch)
		{
			ContentQuery query = null;
			QueryManager manager = site.getQueryManager();
			// SearchException here is caught by onStart, which then returns false instead of
			// starting navigation.
			if (manager == null)
			{
				String message = SideBarMessages.SearchServicesNotAvailable;
				throw new SearchTextParser.SearchException(message);
			}
			// The enterprise search flag only takes effect when the manager is a QueryManagerEx;
			// otherwise it is ignored.
			if (manager is QueryManagerEx)
			{
				query = ((QueryManagerEx)manager).createQuery(searchText, QueryLanguage.Simple, useEnterpriseSearch);
			}
			else
			{
				query = manager.createQuery(searchText, QueryLanguage.Simple);
			}
			Map keywordsMapping = ResourceProvider.searchInstance(config).getSearchKeywordsMap(manager, null);
			// A non-null keyword map also makes the provider keep only the fields that have a
			// mapping entry.
			SearchTextParser parser = new SearchTextParser(new SearchFieldsProvider(keywordsMapping, manager.getSearchMetadata(false), keywordsMapping!=null));
			QueryBuilderParseEvents events = new QueryBuilderParseEvents(query);
			// Each parsed element is added to query as it is recognized. A syntax error throws
			// SearchSyntaxException out of parse.
			parser.parse(searchText, events);
			// Extra scope is applied only with a QueryManagerEx.
			if (extraScope != null && manager is QueryManagerEx)
			{
				query.flushFreeTextElement();//to be sure we are not in the middle of something
				String[] keys = extraScope.getPropertyNames();
				int keyCount = keys.Length;
				for (int i = 0; i < keyCount; i++)
				{
					String key = keys[i];
					// Keys containing a dot are skipped and add no element.
					if (!key.Contains("."))
					{
						query.addEqualsElement(manager.getSearchMetadataField(key), extraScope.getString(key));
					}
				}
			}
			return query;
		}

		private static String getName(SideBarViewPart sidebar, ContentNode location)
		{
			sidebar.getNavigationContent();
			// Only a ContentLibrary gets the library progress text; folders and sites both get the
			// site text.
			return location is ContentLibrary ? ResourceProvider.searchInstance(sidebar).getLibraryProgressBarText() : ResourceProvider.searchInstance(sidebar).getSiteProgressBarText();
		}

		private ContentQuery getQuery(ContentSite site, ISiteConfiguration config, String searchText, bool useEnterpriseSearch)
		{
			return getQuery(site, config, searchText, _extraScope, useEnterpriseSearch);
		}

		protected internal override bool onStart()
		{
			try
			{
				setItem(getViewItem(_sidebar, _searchQuery, _useEnterpriseSearch));
			}
			catch (SearchTextParser.SearchException)
			{
				return false;
			}
			return base.onStart();
		}

		protected internal override void onUIError(Exception e)
		{
			if (e is SearchTextParser.SearchParseException)
			{
				// Parse errors are shown to the user with their own message rather than through
				// the default error handling.
				_sidebar.showError(e, e.Message);
				return;
			}
			base.onUIError(e);
		}

		protected internal override void run()
		{
			base.run();
			// Usage is logged after the base run, with the raw search text.
			usageLogActivity(UsageInfo.Search, null, _searchQuery);
		}

		protected internal override void onUIFinally()
		{
			base.onUIFinally();
			// Only when something has focus and the explorer lists zero items.
			if (JUIUtil.getCurrentFocus() != null && getSidebar().getSharepointExplorer().getItemsCount() == 0)
			{
				getSidebar().getNavigationControl().focusOnSearch(true);
			}
		}
	}
}
