using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
	/// <summary>
	/// Search editor setup for document scopes: the fields are the searchable metadata of the
	/// scope's site (filtered by the site's keyword map, as in the query itself) and the history
	/// is the documents history; without history none is offered.
	/// </summary>
	public class SiteSearchEditorConfig : SearchEditorConfigBase
	{
		private static readonly Logger Log = Logger.getLogger(typeof(SiteSearchEditorConfig).FullName);

		private readonly SearchScope _scope;
		private ISearchFieldsProvider _searchFieldsProvider;

		public SiteSearchEditorConfig(SearchScope scope, SearchPanel.Controller controller, ISearchHistory history)
			: base(controller, history)
		{
			_scope = scope;
		}

		public override ISearchFieldsProvider getSearchFieldsProvider()
		{
			if (_searchFieldsProvider == null)
			{
				_searchFieldsProvider = createFieldsProvider();
			}
			return _searchFieldsProvider;
		}

		private ISearchFieldsProvider createFieldsProvider()
		{
			if (_scope is SearchScope.WithConfiguration)
			{
				ISiteConfiguration config = ((SearchScope.WithConfiguration)_scope).getConfiguration();
				try
				{
					ContentSite site = config == null ? null : SiteHelper.connect(config);
					QueryManager manager = site == null ? null : site.getQueryManager();
					if (manager != null)
					{
						ContentLibrary library = _scope is SearchScope.WithLibrary ? ((SearchScope.WithLibrary)_scope).getLibrary() : null;
						Map keywordsMapping = ResourceProvider.searchInstance(config).getSearchKeywordsMap(manager, library);
						return new SearchFieldsProvider(keywordsMapping, manager.getSearchMetadata(false), keywordsMapping != null);
					}
				}
				catch (System.Exception e)
				{
					Log.log(Level.WARNING, "Search fields are not available.", e);
				}
			}
			return new SearchFieldsProvider(new SearchMetadata[0]);
		}

		public override string[] getHistory(string prefix)
		{
			return _history == null ? new string[0] : _history.getHistory(SearchContext.DOCUMENTS, prefix);
		}
	}
}
