/*
 * Abstract base for SharePoint search query builders. Subclasses append clauses to the shared
 * _queryText buffer through the section and element methods, then format the final query for the
 * query type named by QueryType. Query options live in _queryOptions: initializeQueryOptions first
 * adds settings sections and then writes defaults only for keys still unset, while setOption with
 * asOverride replaces a value. The typed getters read options back as plain strings, as lists
 * split on comma or semicolon, or as ints. The copy constructor gives CloneQuery a new text buffer
 * holding the same text, plus the option bag's cloneBag result.
 */
using System;
using System.Linq;
using System.Text;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.settings;
using com.daltedor.configurations;

namespace com.daltedor.contentlibrary.sharepoint.Search.QuerySyntaxtBuilder
{
  internal abstract class SPQuery : ContentQuery
  {
    #region Constats and statics
    internal const string PropertyNamePlaceHolder = @"--property-name-place-holder--";
    protected const string DefaultResultsProvider = "Default";
    protected const string AndOperator = " AND ";
    protected const string OrOperator = " OR ";
    protected const string WildCard = @"*";
    // preferredresultsize
    protected static readonly int RangeCount = Settings.Default.SearchRangeCount;
    /// <summary>
    /// <see cref="http://msdn.microsoft.com/en-us/library/ms583271.aspx"/> <br/>
    /// When queryType = Full, available fields for sorting include Author, CreatedBy, Path, Rank, RenderTemplateID, 
    /// Size, and Write.
    /// </summary>
    protected static string[] PeopleSortByProperties = {"Rank"};
    /// <summary>
    /// same here
    /// </summary>
    protected static string[] DocumentSortByProperties = {"Rank"};
    /// <summary>
    /// default people selected properties as extracted from database
    /// previous<seealso cref="http://msdn.microsoft.com/en-us/library/ms493353.aspx"/>
    /// <![CDATA[LinkTitle','PreferredName','FirstName','LastName','workemail','workphone','department',location,title,path,description`,(uri)location]]>
    /// order<seealso cref="http://msdn.microsoft.com/EN-US/library/ms544724.aspx"/>
    /// now fetching all needed fields
    /// </summary>
    protected static string[] PeopleProperties = { "PictureURL", "Department", "Title", "Path", "Description", "JobTitle",
      "WorkPhone", "accountname", "FirstName", "LastName", "PreferredName", "mobilephone", "skills", "officenumber", 
      "UserProfile_GUID", "WorkEmail", "AboutMe", "responsibility", "Rank" };

    #endregion

    #region private

    /// <summary>
    /// Assigned only in the constructors, so it stays fixed for the life of a query.
    /// </summary>
    private bool useEnterpriseSearch;
    #endregion

    #region variables
    protected readonly string _description;
    protected readonly SPSite _site;
    /// <summary>
    /// Built up by the subclass element methods. The copy constructor copies its text into a new
    /// builder, so appends to a clone do not reach the original.
    /// </summary>
    protected readonly StringBuilder _queryText;

    protected readonly PropertyBag _queryOptions;
    #endregion

    #region abstracts
    protected abstract string QueryType { get; }
    public abstract void beginOrSection();
    public abstract void beginAndSection();
    public abstract void endSection();
    public abstract void addFreeTextElement(string text);
    public abstract void flushFreeTextElement();
    public abstract void addTextMatchElement(SearchMetadata field, string value, bool valueIsPrefix);
    public abstract void addFieldEqualsElement(SearchMetadata field, string value);
    public abstract void addEqualsElement(SearchMetadata field, string value);
    public abstract void addNotEqualsElement(SearchMetadata field, string value);
    public abstract void addLessThanElement(SearchMetadata field, string value);
    public abstract void addBiggerThanElement(SearchMetadata field, string value);
    public abstract void addEqualsOrLessThanElement(SearchMetadata field, string value);
    public abstract void addEqualsOrBiggerThanElement(SearchMetadata field, string value);
    public abstract SPQuery CloneQuery();

    protected abstract string CreateBasicQuery
    (int rangeMax, string resultsProvider, string[] resultProps, string[] sortBy, bool useDefaultProperties);

    /// <summary>
    /// Returns a new array on every call, so a caller can change the result without affecting other
    /// queries.
    /// </summary>
    protected virtual string[] DocumentProperties
    {
      get
      {
        return new string[] { "Author", "Title", "Path", "Description", "Write", "Rank", "Size", "HitHighlightedSummary", 
          "isDocument", "ContentClass" };
      }
    }

    #endregion
    #region properties

    public bool UseEnterpriseSearch { get => useEnterpriseSearch; private set => useEnterpriseSearch = value; }
    
    #endregion
    #region constructor
    protected SPQuery(SPSite site, string description, bool useEnterpriseSearch)
    {
      this.UseEnterpriseSearch = useEnterpriseSearch;
      _description = description;
      _site = site;
      // The capacity is only an initial size, and the builder grows as text is appended.
      _queryText = new StringBuilder(2046);
      _queryOptions = new PropertyBag();
    }
    /// <summary>
    /// Adds up to two settings sections to the option bag, query-type specific first and then
    /// general, and then writes defaults. setAsDefault writes only when getProperty returns null
    /// for the key, so a key the bag already answers keeps its value.
    /// </summary>
    public virtual void initializeQueryOptions(bool isPeople)
    {
      ISettingsProvider sp = BaseConfigurationElement.MainProvider;
      if (sp != null)
      {
        String section = isPeople? "PeopleSearch" : "DocumentsSearch";
        // For example, a people search with QueryType "Keywords" adds section
        // "KeywordsPeopleSearch" first and then "PeopleSearch".
        String sectionQT = this.QueryType + section;
        SettingsPropertyBag settings = new SettingsPropertyBag(sp, sectionQT);

        _queryOptions.addPropertySource(new PropertyBag.Cache(settings));

        settings = new SettingsPropertyBag(sp, section);
        _queryOptions.addPropertySource(new PropertyBag.Cache(settings));

      }

      setAsDefault(SPQueryOptions.EnableNicknames, true);
      setAsDefault(SPQueryOptions.EnablePhonetic, true);
      setAsDefault(SPQueryOptions.EnableStemming, false);
      // REST queries receive only the nickname, phonetic and stemming defaults above. The options
      // below are set only for other query types.
      if (this.QueryType == "REST") return;


      // A relevance model default is added only for people searches that use the Keywords query
      // type.
      if (isPeople && QueryType == "Keywords")
        setAsDefault(SPQueryOptions.RelevanceModel, Settings.Default.KeywordsPeopleSearchModelId);
      
      // Defaults to true when there is no site or the site is older than SharePoint 2013, and to
      // false for 2013 or later.
      setAsDefault(SPQueryOptions.TrimDuplicates, _site == null || !_site.IsSharePoint2013OrLater);
      setAsDefault(SPQueryOptions.IgnoreAllNoiseQuery, true);
      setAsDefault(SPQueryOptions.ImplicitAndBehavior, true);
      setAsDefault(SPQueryOptions.IncludeRelevanceResults, true);
      setAsDefault(SPQueryOptions.IncludeSpecialTermResults, true);
      setAsDefault(SPQueryOptions.IncludeHighConfidenceResults, true);
    }
    protected SPQuery(SPQuery that)
    {
      useEnterpriseSearch = that.UseEnterpriseSearch;
      _site = that._site;
      _description = that._description;
      // Takes the bag's cloneBag result rather than sharing the field, so option changes on the
      // clone are made on that result.
      _queryOptions = that._queryOptions.cloneBag();
      _queryText = new StringBuilder(that._queryText.Capacity);
      _queryText.Append(that._queryText.ToString());
    }

    #endregion
    #region methods
    public string getQueryContext()
    {
      return _description;
    }

    // query parameters:
    protected virtual String ResultsProvider
    {
      get { return DefaultResultsProvider; }
    }

    #region Query type dependent abstracts
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/ms582764.aspx
    /// <br/>uses _queryText
    /// </summary>
    /// <param name="value"></param>
    protected virtual void addPathContainsElement(string value) { }
    /// <summary>
    /// add doc mandatory constraints, such as which content classes should be included in the query results
    /// </summary>
    protected virtual void addContentClassCondition() { }
    /// <summary>
    /// Returns null unless a subclass overrides it; the same holds for FormatPeopleQuery and
    /// FormatQuery below.
    /// </summary>
    protected virtual string GetMainQuery(bool useDefaultProperties, string[] resultProps, string[] orderByProps)
    {
      return null;
    }
    protected virtual void addPathQuery(string[] urls) { }
    
    public virtual string FormatPeopleQuery(bool useDefaultProperties)
    {
      return null;
    }
    public virtual string FormatQuery(string[] urls, bool useLibrarySearch)
    {
      return null;
    }

    
    #endregion

    #region query options
    /// <summary>
    /// A null value is stored as an empty string. Without asOverride the value is written only when
    /// the key is still absent, so the first value written wins.
    /// </summary>
    protected void setOption(string key, string val, bool asOverride)
    {
      if (asOverride || _queryOptions.getProperty(key) == null)
        _queryOptions.setProperty(key, val ?? String.Empty);
    }
    protected void setOption(SPQueryOptions key, string val, bool asOverride)
    {
      this.setOption(key.ToString(), val, asOverride);
    }
    protected void setAsDefault(string key, string val)
    {
      setOption(key, val, false);
    }
    protected void setAsDefault(SPQueryOptions key, string val)
    {
      this.setAsDefault(key.ToString(), val);
    }

    /// <summary>
    /// Always overrides the stored value. For example, a stored "a,b" with ["c","d"] becomes
    /// "a,b,c,d", while an empty stored value becomes just "c,d".
    /// </summary>
    protected void addToOption(SPQueryOptions key, string[] val)
    {
      string old = getStringOption(key);
      this.setOption(key, (old.NotEmpty() ? old + "," : string.Empty) + String.Join(",", val), true);

    }
    protected void setAsDefault(SPQueryOptions key, string[] val)
    {
      setAsDefault(key, String.Join(",", val));
    }
    protected void setAsDefault(SPQueryOptions key, bool val)
    {
      // Booleans are stored as the lowercase strings "true" and "false".
      setAsDefault(key, val ? "true" : "false");
    }

    protected void setAsDefault(SPQueryOptions key, int val)
    {
      setAsDefault(key, val.ToString());
    }
    #endregion
    #region query options get

    internal string getStringOption(SPQueryOptions key)
    {
      return _queryOptions.getString(key.ToString());
    }

    internal string[] getStringsOption(SPQueryOptions key)
    {
      // A missing option yields a new empty array rather than null.
      return getStringsOption(key, new string[0]);
    }
    protected string[] getStringsOption(SPQueryOptions key, string[] defVal)
    {
      // The raw value is split on both ',' and ';', and empty pieces are dropped, so "a;;b," gives
      // ["a","b"]. An option that is present but empty gives an empty array, not defVal.
      String opt = _queryOptions.getString(key.ToString());
      return opt != null
        ? opt.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
        : defVal;
    }
    /// <summary>
    /// "12" gives 12. A missing or non-numeric value, such as "abc", gives defVal.
    /// </summary>
    protected int getIntOption(SPQueryOptions key, int defVal)
    {
      string opt = getStringOption(key);
      int intVal;
      return opt != null && Int32.TryParse(opt, out intVal) ? intVal : defVal;
    }
    #endregion

    /// <summary>
    /// Matching ignores case, and any parse failure yields null. Enum.Parse also accepts numeric
    /// strings, so "1" parses to RowLimit.
    /// </summary>
    protected SPQueryOptions? ParseSPOption(string option)
    {
      SPQueryOptions? ret;
      try
      {
        ret = (SPQueryOptions) Enum.Parse(typeof (SPQueryOptions), option, true);
      }
      catch
      {
        ret = null;
      }
      return ret;
    }
    #endregion
    #region enums
    /// <summary>
    /// Members are turned into option keys with ToString, so renaming a member changes the key that
    /// is looked up in settings and in the bag.
    /// </summary>
    internal enum SPQueryOptions
    {
      Culture, // int
      RowLimit, // int
      SelectProperties, // string
      SortList, // string
      Hint, // string
      EnableStemming, // bool
      TrimDuplicates, // bool
      IgnoreAllNoiseQuery, // bool
      HighlightedSentenceCount, // int
      IncludeSpecialTermResults, // bool
      /// <summary>
      /// IncludeRelevantResults and IncludeRelevanceResults are separate keys.
      /// initializeQueryOptions sets a default only for IncludeRelevanceResults.
      /// </summary>
      IncludeRelevantResults, // bool
      IncludeRelevanceResults, //  bool
      ImplicitAndBehavior, // bool
      IncludeHighConfidenceResults, // bool
      RelevanceModel,
      PreQuerySuggestions, // bool
      HighlightQuerySuggestions, // bool
      HitHighlightedProperties, // String[]
      CapitalizeFirstLetters, // bool
      ResubmitFlags, // int
      EnableSpellcheck, // bool
      IncludeRefinementResults, // bool
      RefinementFilters, // string[]
      Refiners, // string[]
      EnableNicknames, // bool
      EnablePhonetic, // bool
      ClientType, // string
      HiddenConstraints, /*'string'*/
      ReorderingRules, /*'string'*/
      CollapseSpecifiation,
      EnableSorting,
      TrimDuplicatesIncludeId, /* int */
      BlockDedupeMode, /* Check:0-based int range */
      BypassResultTypes, // bool
      DesiredSnippetLength, // int
      EnableInterleaving, // bool
      EnableOrderingHitHighlightedProperty, // bool
      EnableQueryRules, // bool
      GenerateBlockRankLog, //bool
      HitHighlightedMultivaluePropertyLimit, // int
      IgnoreSafeQueryPropertiesTemplateUrl, // bool
      ImpressionID, // Guid?
      MaxSnippetLength, // int
      ProcessBestBets, // bool
      ProcessPersonalFavorites, // bool
      QueryTag, // string
      QueryTemplate, // string
      QueryTemplateParameters, // string
      RankingModelId, // Guid?
      ResultsUrl, // url
      SafeQueryPropertiesTemplateUrl, // string
      ShowPeopleNameSuggestions, // bool
      SourceId, // Guid?
      SummaryLength, // int
      TotalRowsExactMinimum, // int
      UILanguage,// Culture?
    }
    #endregion
  }
}
