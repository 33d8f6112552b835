/*
 * Builds and caches the view objects for a content library and also serves as its terms provider.
 * View descriptions from the server are filtered, wrapped and cached under a lock, while factory
 * methods build client-side views such as recursive, recent-items, ordered, field-query and
 * combined views. Creating or deleting a server view goes through a CSOM manager that posts a
 * ProcessQuery XML request. reset then drops the cached views so the next getViews reloads them
 * and the outcome can be checked. Term lookups merge the terms of each visible taxonomy field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using System.Linq;

using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.configurations;

using Environment = System.Environment;

namespace com.daltedor.contentlibrary.sharepoint
{
  using SPLibraryViewImpl = SPLibraryView.SPLibraryViewImpl;

  class SPLibraryViewFactory : LibraryViewFactory4Test, LibraryViewFactory, com.daltedor.contentlibrary.metadata.ITermsProvider
  {
    public const string RecursiveAllItemsViewId = "com.daltedor.contentlibrary.sharepoint.RecursiveAllItems";

    protected readonly VFContentLibrary _library;

    /// <summary>
    /// One shared instance, created in the constructor, returned by both getNoView and
    /// getSearchView.
    /// </summary>
    SPLibraryView _noView;

    /// <summary>
    /// Visible taxonomy fields, filled on the first GetTagFields call and never cleared by this
    /// class.
    /// </summary>
    TaxonomyFieldDefinition[] _tagFields;
    /// <summary>
    /// Cached server views, guarded by lock(this) in getViews and reset; null means reload on the
    /// next access.
    /// </summary>
    LibraryView[] _views;

    /// <summary>
    /// Base for managers that change views on the server; the site is resolved from the library
    /// once, at construction.
    /// </summary>
    public abstract class ServerViewsManager
    {
      protected readonly SPLibrary _library;
      protected readonly SPSite _site;

      public abstract string createView(SPLibraryView view, string displayName, bool isPersonal);
      public abstract void deleteView(LibraryView view);

      public ServerViewsManager(SPLibrary lib) 
      {
        _library = lib;
        _site = _library.getSite() as SPSite;
      }
    }

    public class CSOMViewsManager : ServerViewsManager
    {
      /// <summary>
      /// Filled by MiscExts.format with the site, web, list and view ids, in that order.
      /// </summary>
      const string CSOMDeleteView = @"<Request AddExpandoFieldTypeSuffix=""true"" SchemaVersion=""14.0.0.0"" LibraryVersion=""14.0.0.0"" ApplicationName="".NET Library"" xmlns=""http://schemas.microsoft.com/sharepoint/clientquery/2009""><Actions><Method Name=""DeleteObject"" Id=""21"" ObjectPathId=""17"" /></Actions><ObjectPaths><Identity Id=""17"" Name=""740c6a0b-85e2-48a0-a494-e0f1759d4aa7:site:{0}:web:{1}:list:{2}:view:{3}"" /></ObjectPaths></Request>";
      /// <summary>
      /// Placeholders {0} to {7} are the Add parameters (personal flag, query, row limit, default
      /// flag, title, fields, view type kind, paged), {8} is the content type id, {9} the scope,
      /// and {10} to {12} the site, web and list ids.
      /// </summary>
      const string CSOMCreateView = @"<Request AddExpandoFieldTypeSuffix=""true"" SchemaVersion=""14.0.0.0"" LibraryVersion=""14.0.0.0"" ApplicationName="".NET Library"" xmlns=""http://schemas.microsoft.com/sharepoint/clientquery/2009""><Actions><ObjectPath Id=""16"" ObjectPathId=""15"" /><ObjectPath Id=""18"" ObjectPathId=""17"" /><ObjectIdentityQuery Id=""19"" ObjectPathId=""17"" /><SetProperty Id=""20"" ObjectPathId=""17"" Name=""ContentTypeId""><Parameter TypeId=""{{da0f1e90-296f-480e-bc27-cefe51eff241}}""><Property Name=""StringValue"" Type=""String"">{8}</Property></Parameter></SetProperty><SetProperty Id=""21"" ObjectPathId=""17"" Name=""Scope""><Parameter Type=""Enum"">{9}</Parameter></SetProperty><Method Name=""Update"" Id=""22"" ObjectPathId=""17"" xmlns=""http://schemas.microsoft.com/sharepoint/clientquery/2009"" /></Actions><ObjectPaths><Property Id=""15"" ParentId=""8"" Name=""Views"" /><Method Id=""17"" ParentId=""15"" Name=""Add""><Parameters><Parameter TypeId=""{{a3547807-7266-42f3-b055-afa6e840e458}}""><Property Name=""PersonalView"" Type=""Boolean"">{0}</Property><Property Name=""Query"" Type=""String"">{1}</Property><Property Name=""RowLimit"" Type=""UInt32"">{2}</Property><Property Name=""SetAsDefaultView"" Type=""Boolean"">{3}</Property><Property Name=""Title"" Type=""String"">{4}</Property><Property Name=""ViewFields"" Type=""Array"">{5}</Property><Property Name=""ViewTypeKind"" Type=""Enum"">{6}</Property><Property Name=""Paged"" Type=""Boolean"">{7}</Property></Parameter></Parameters></Method><Identity Id=""8"" Name=""740c6a0b-85e2-48a0-a494-e0f1759d4aa7:site:{10}:web:{11}:list:{12}"" /></ObjectPaths></Request>";
      
      public CSOMViewsManager(SPLibrary lib) : base(lib) { }

      public override void deleteView(LibraryView view)
      {
        // Requests are posted to the site's client.svc ProcessQuery endpoint.
        string url = _site.getUrl() + @"/_vti_bin/client.svc/ProcessQuery";

        string[] siteInfo = _site.getSiteCollectionData(_site.getUrl());
        // The second element of the site collection data is used as the site id; if that data is
        // null, an empty id goes into the request.
        string csom_site_uuid = (siteInfo != null) ? ExtJson.toJsonGuid(siteInfo[1]) : string.Empty;
        string csom_web_uuid = ExtJson.toJsonGuid(_site.getString("site.RequestWebUUID"));
        string csom_list_uuid = ExtJson.toJsonGuid(_library.getListUUID());
        string csom_view_uuid = ExtJson.toJsonGuid(view.getId());

        string body = MiscExts.format(CSOMDeleteView, csom_site_uuid, csom_web_uuid, csom_list_uuid, csom_view_uuid);

        // The first element of the JSON response array carries the error info; a non-null
        // ErrorMessage there is raised as ApplicationException.
        object[] response = ExtJson.readJsonArray(_site.getConnection(true).postRestRequest(url, false, body));
        IDictionary<string, object> fault = (IDictionary<string, object>)response[0];
        string fault_msg = ExtJson.getString(fault, "ErrorInfo.ErrorMessage");
                
        if (null != fault_msg)
          throw new ApplicationException(fault_msg);
      }
      public override string createView(SPLibraryView view, string displayName, bool isPersonal)
      {
        string url = _site.getUrl() + @"/_vti_bin/client.svc/ProcessQuery";

        string[] siteInfo = _site.getSiteCollectionData(_site.getUrl());
        string csom_site_uuid = (siteInfo != null) ? ExtJson.toJsonGuid(siteInfo[1]) : string.Empty;
        string csom_web_uuid = ExtJson.toJsonGuid(_site.getString("site.RequestWebUUID"));
        string csom_list_uuid = ExtJson.toJsonGuid(_library.getListUUID());

        // isPersonal and a false default flag are written as JSON literals for the Boolean
        // properties.
        string viewType = ExtJson.toJsonString(isPersonal);
        string setAsDefault = ExtJson.toJsonString(false);
        int rowlimit = view.getRowLimit(true);
        // Paging is on only when the view's absolute-row-limit flag is false.
        string paged = ExtJson.toJsonString(view.isFalse("library.view.HasAbsoluteRowLimit"));

        string fieldsNames = getViewFieldsNamesForCSOM(view);
        // Query and display name are XML-escaped because they go into the XML body as text; field
        // names from getViewFieldsNamesForCSOM are inserted unescaped.
        string query = SecurityElement.Escape(view.getFullQuery());
        // A missing content type id falls back to "0x", and a negative scope is clamped to 0.
        string contentTypeId = view.getString("library.view.ContentTypeId") ?? "0x";
        int scope = Math.Max(0, (int)view.getViewScope());
        string body = MiscExts.format(CSOMCreateView, viewType, query, rowlimit, setAsDefault, SecurityElement.Escape(displayName), fieldsNames, 1, paged, contentTypeId, scope, csom_site_uuid, csom_web_uuid, csom_list_uuid);

        if (Logger.Instance.IsEnabled(LogEnum.Debug))
          Logger.Debug("Create view request. View name: '" + displayName + "', request body: " + body);

        object[] response = ExtJson.readJsonArray(_site.getConnection(true).postRestRequest(url, false, body));
        if (Logger.Instance.IsEnabled(LogEnum.Debug))
          Logger.Debug("Create view responce: " + Environment.NewLine + ExtJson.toJsonString(response));

        // Scans each dictionary entry of the response. The first error message found aborts with
        // ApplicationException; otherwise the first object identity containing ":view:" gives the
        // new id, e.g. "...:list:L:view:V" returns "V". If no entry matches, null is returned.
        foreach (object o in response)
        {
          if (!(o is IDictionary<string, object>))
            continue;

          IDictionary<string, object> result = o as IDictionary<string, object>;
          string faultMsg = ExtJson.getString(result, "ErrorInfo.ErrorMessage");
          if (null != faultMsg)
            throw new ApplicationException(faultMsg);

          string identity = ExtJson.getString(result, @"_ObjectIdentity_");
          if (null != identity && identity.ContainsIgnoreCase(":view:"))
            return identity.Substring(identity.IndexOf(":view:") + (":view:").Length);
        }

        return null;
      }

      /// <summary>
      /// Emits one String object element per visible field name, forming the ViewFields array of
      /// the request.
      /// </summary>
      private string getViewFieldsNamesForCSOM(SPLibraryView view)
      {
        StringBuilder result = new StringBuilder();
        foreach (FieldDefinition field in view.getVisibleFields())
          result.AppendFormat(@"<Object Type=""String"">{0}</Object>", field.getName());

        return result.ToString();
      }
    }

    /// <summary>
    /// Created lazily by getServerViewsManager; stays null for libraries without view creation
    /// support.
    /// </summary>
    ServerViewsManager _serverViewsManager;

    public SPLibraryViewFactory(VFContentLibrary owner)
    {
      _library = owner;
      _noView = new SPLibraryView.NoView(_library);
    }

    private ServerViewsManager getServerViewsManager()
    {
      // A manager exists only for SPLibrary instances whose library.SupportsViewCreation property
      // is true, and once created it is reused.
      if (_serverViewsManager == null && _library is SPLibrary && _library.isTrue("library.SupportsViewCreation"))
        _serverViewsManager = new CSOMViewsManager((SPLibrary)_library);

      return _serverViewsManager;
    }

    /// <summary>
    /// Appends synthetic views after the server views: always a RecursiveAllItemsView, plus the
    /// checked-out-items view when the library provides one. getView searches this list, so those
    /// views are found by id as well.
    /// </summary>
    LibraryView[] getAllViews()
    {
      LibraryView myCheckedOutItemsView = getMyCheckedOutItemsView();
      
      LibraryView[] result = getViews();
      int oldLen = result.Length;
      Array.Resize(ref result, result.Length + (myCheckedOutItemsView == null ? 1 : 2));
      
      result[oldLen] = new SPLibraryView.RecursiveAllItemsView(_library);
      if (myCheckedOutItemsView != null)
        result[oldLen + 1] = myCheckedOutItemsView;

      return result;
    }

    public LibraryView[] getViews()
    {
      LibraryView[] result;
      // The lock makes loading and storing _views atomic with respect to reset.
      lock (this)
      {
        if (_views == null)
        {
          // FilterSpecialViews drops null descriptions, hidden views, views needing client
          // integration and render types other than "HTML".
          SharepointViewDescription[] descriptions = _library.getViewDescriptions();
          descriptions = Array.FindAll(descriptions, this.FilterSpecialViews);

          _views = Array.ConvertAll(descriptions, 
            (SharepointViewDescription d) => new SPLibraryViewImpl(d, _library, d.DisplayName));
        }

        result = _views;
      }

      // Callers get a copy, so the optional alphabetical sort and any changes they make leave the
      // cached order untouched.
      result = (LibraryView[])result.Clone();
      if ((result.Length > 0) && ViewConfiguration.SortViewAlphabetically.isTrue())
        Array.Sort(result, new SharepointViewDescriptionComparer());
      
      return result;
    }

    private class SharepointViewDescriptionComparer : IComparer<LibraryView>
    {
      public int Compare(LibraryView left, LibraryView right)
      {
        // Orders views by display name using string.CompareTo.
        return left.getDisplayName().CompareTo(right.getDisplayName());
      }
    }

    public LibraryView getNoView()
    {
      return _noView;
    }

    public LibraryView getSearchView()
    {
      return _noView;
    }

    public LibraryView createRecursiveView(ContentNode root, bool useGroupBy)
    {
      // A null root yields a scope-based recursive view instead of one rooted at a node.
      return root != null ? new SPLibraryView.RecursiveView(_library, root, useGroupBy) : new SPLibraryView.RecursiveScopeView(_library);
    }

    public LibraryView createRecentItemsView(LibraryView src, int itemsCount)
    {
      // A null source means the no-view; sources not built as SPLibraryView are rejected.
      src = src ?? getNoView();
      if (!(src is SPLibraryView))
        throw new ArgumentException("View must be created by the same view factory", "src");

      // If src is an override combination whose overriding view is already a recent-items view,
      // that inner view becomes the source, so a new recent-items view builds on it instead of
      // nesting one more combination.
      if (src is SPLibraryView.CombinedView && ((SPLibraryView.CombinedView)src).getOverrideView() is SPLibraryView.RecentItemsView)
        src = ((SPLibraryView.CombinedView)src).getOverrideView();

      var recentItemsView = new SPLibraryView.RecentItemsView((SPLibraryView)src, itemsCount);

      // The recent-items limit is combined only for an SPLibrary whose item count exceeds the row
      // limit; a missing count defaults to int.MaxValue, so the limit applies. Otherwise src is
      // returned unchanged, e.g. 50 items with a limit of 100 returns src.
      if (_library is SPLibrary &&
          ((IPropertiesBase)_library).getIntProperty("library.schema.ItemCount", int.MaxValue) > recentItemsView.getRowLimit(false))
        return combineViews(recentItemsView, src, SPLibraryView.ViewCombinations.Override);

      return src;
    }

    public LibraryView getMyCheckedOutItemsView()
    {
      // Custom lists have no checked-out view, so getAllViews then adds only one synthetic view.
      if (_library is CustomList)     
        return null;

      var result = new SPLibraryView.MyCheckedOutItemsView(_library);

      return result;
    }

    public LibraryView createOrderByView(SortingField sortField, bool clientSide)
    {
      return new SPLibraryView.OrderByView(_library, sortField, clientSide);
    }

    public LibraryView createVisibleFieldsView(FieldDefinition[] visibleFields)
    {
      return new SPLibraryView.VisibleFieldsView(_library, visibleFields);
    }

    public LibraryView createAdditionalItemsView(Folder loc, ContentNode[] nodes)
    {
      return new SPLibraryView.AdditionalItemsView(_library, loc, nodes);
    }

    public LibraryView createQueryView(string displayName, string query)
    {
      return new SPLibraryView.AdditionalQueryView(_library, displayName, query);
    }

    public LibraryView combineViews(LibraryView overridingView, LibraryView baseView, CamlLogicalOperator predicate)
    {
      // And maps to a conjunction; every other operator maps to an override.
      return combineViews(overridingView, baseView, predicate == CamlLogicalOperator.And ? SPLibraryView.ViewCombinations.Conjunction : SPLibraryView.ViewCombinations.Override);
    }

    LibraryView combineViews(LibraryView overridingView, LibraryView baseView, SPLibraryView.ViewCombinations vPred)
    {
      // If one side is null the other is returned without combining, and null if both are.
      if (overridingView == null || baseView == null)
        return overridingView ?? baseView;

      if (!(overridingView is SPLibraryView) || !(baseView is SPLibraryView))
        throw new ArgumentException("Views must be created by the same view factory", "overridingView and baseView");

      return new SPLibraryView.CombinedView((SPLibraryView)overridingView, (SPLibraryView)baseView, vPred);
    }

    public LibraryView createQueryView(FieldDefinition field, object value, CamlOperator op)
    {
      return new SPLibraryView.FieldQueryView(_library, field, value, op);
    }

    public LibraryView createQueryView(string displayName, FieldDefinition field, object value, CamlOperator op)
    {
      return new SPLibraryView.FieldQueryView(displayName, _library, field, value, op);
    }

    public com.daltedor.contentlibrary.metadata.ITermsProvider getTagsProvider()
    {
      // Returns itself as provider only when at least one visible taxonomy field exists.
      return GetTagFields().Length == 0 ? null : this;
    }

    bool FilterSpecialViews(SharepointViewDescription desc)
    {
      return desc != null &&
        !desc.RequiresClientIntegration &&
        !desc.Hidden &&
        desc.RenderType == "HTML";
    }

    /// <summary>
    /// Non-taxonomy and hidden fields are skipped, and the result is cached for the factory's
    /// lifetime.
    /// </summary>
    protected TaxonomyFieldDefinition[] GetTagFields()
    {
      if (this._tagFields == null)
      {
        List<TaxonomyFieldDefinition> tagFields = new List<TaxonomyFieldDefinition>();
        foreach (FieldDefinition fd in _library.getFieldsDefinition(false))
        {
          if (!(fd is TaxonomyFieldDefinition))
            continue;

          if (((TaxonomyFieldDefinition)fd).isHidden())
            continue;

          tagFields.Add((TaxonomyFieldDefinition)fd);
        }

        _tagFields = tagFields.ToArray();
      }

      return _tagFields;
    }

    public LibraryView createSearchView(QueryLibrary queryLibrary)
    {
      return new SPLibraryView.SearchQueryView(queryLibrary);
    }

    public virtual ITerm[] getTerms(string startString, int matchOptions, bool fromServer)
    {
      Dictionary<string, ITerm> allTerms = new Dictionary<string, ITerm>();
      Dictionary<string, ITermSet> allTermSets = new Dictionary<string, ITermSet>();
      foreach (var fd in GetTagFields())
      {
        try
        {
          // Fields that share a term set key are queried only once; the dictionary serves as a set
          // of seen keys.
          var tsk = fd.getTermSetKey();
          if (allTermSets.ContainsKey(tsk))
            continue;

          allTermSets.Add(tsk, null);
          // A failing field is logged and the rest continue. Terms are merged by id, later ones
          // replacing earlier ones, and then sorted.
          ITerm[] tsTerms = fd.getTerms(startString, matchOptions, fromServer);
          addTerms(allTerms, tsTerms);
        }
        catch (Exception e)
        {
          Logger.Error("SPLibraryViewFactory:getTerms - Could not resolve terms from field " + fd.getName(), e);
        }
      }

      List<ITerm> allTermsSorted = new List<ITerm>(allTerms.Values);
      allTermsSorted.Sort();

      return allTermsSorted.ToArray();
    }

    
    public virtual ITerm[] resolveTermIDs(string[] ids)
    {
      // Ids are lowercased so that, once a term resolves, its id is removed from the remaining
      // list regardless of case.
      List<String> remainingIds = new List<String>();
      var terms = new List<ITerm>();
      foreach (string id in ids)
        remainingIds.Add(id.ToLowerInvariant());

      TaxonomyFieldDefinition serverManagedTermsField = null;
      foreach (TaxonomyFieldDefinition tagField in GetTagFields())
      {
        // Custom fields are asked first, each only for ids still unresolved. Of the non-custom
        // fields only the last one seen is kept, and it is queried once at the end for whatever
        // remains. Terms come back in resolution order, unsorted.
        if (tagField.isCustom())
        {
          var tmp = tagField.resolveTermIDs(remainingIds.ToArray());
          foreach (ITerm term in tmp)
          {
            remainingIds.Remove(term.getTermId().ToLowerInvariant());
            terms.Add(term);
          }
        }
        else
        {
          serverManagedTermsField = tagField;
        }    
      }

      if (serverManagedTermsField != null)
      {
        var tmp = serverManagedTermsField.resolveTermIDs(remainingIds.ToArray());
        foreach (ITerm term in tmp)
        {
          remainingIds.Remove(term.getTermId().ToLowerInvariant());
          terms.Add(term);
        }
      }


      return terms.ToArray();
    }

    /// <summary>
    /// A null array is ignored; a later term with the same id overwrites an earlier one.
    /// </summary>
    protected static void addTerms(Dictionary<string, ITerm> allTerms, ITerm[] terms)
    {
      if (null == terms)
        return;

      foreach (ITerm term in terms)
        allTerms[term.getTermId()] = term;
    }
    #region ITermsProvider implementation

    public bool isMulti()
    {
      return true;
    }

    /// <summary>
    /// Initializes each visible taxonomy field.
    /// </summary>
    public void init()
    {
      foreach (TaxonomyFieldDefinition fd in GetTagFields())
        fd.init();
    }

    #endregion

    internal void reset()
    {
      // For SP libraries, the connection's stored views for this list are also removed, so the
      // next getViews fetches fresh descriptions.
      var splib = _library as SPLibrary;
      if (splib != null)
        splib.getConnection(false).Lists.RemoveViews(_library.getId());
      lock (this)
        _views = null;
    }

    /// <summary>
    /// Picks the compatible default-for-type view with the longest content type id, the most
    /// specific one; on equal length the earlier view in getViews order is kept. E.g. default views
    /// for "0x" and "0x0101" give the latter. Returns null if none qualifies.
    /// </summary>
    public LibraryView getDefaultView(Folder location)
    {
      LibraryView defaultView = null;
      int currentRank = -1;

      foreach (LibraryView view in getViews())
      {
        if (!(view is SPLibraryViewImpl))
          continue;

        var descriptionInfo = ((SPLibraryViewImpl)view).DescriptionInfo;
        if (descriptionInfo.IsDefaultViewForType && 
            descriptionInfo.ContentTypeId.Length > currentRank &&
            view.isCompatibleWith(location))
        {
          defaultView = view;
          currentRank = descriptionInfo.ContentTypeId.Length;
        }
      }

      return defaultView;
    }

    public LibraryView getView(string viewId)
    {
      // Searches both the server views and the synthetic views, comparing ids as exact strings.
      return Array.Find(getAllViews(), 
        delegate(LibraryView v) { return v.getId() == viewId; });
    }

    public LibraryView createServerView(LibraryView view, string displayName, bool isPersonal)
    {
      // Throws ArgumentException when no manager is available or the view was not built by this
      // factory.
      if (this.getServerViewsManager() == null || !(view is SPLibraryView))
        throw new ArgumentException("Library does not support server view creation.");

      string viewId = getServerViewsManager().createView((SPLibraryView)view, displayName, isPersonal);
      // reset comes before the lookup so the new view is loaded; each view id is compared in JSON
      // GUID form with the returned id. A null or empty id, or no match, raises
      // FailedToCreateView.
      reset();
      LibraryView result = CultureUtils.NotEmpty(viewId) ? 
        Array.Find(getViews(), v => ExtJson.toJsonGuid(v.getId()) == viewId) : null;
      if (result == null)
        throw new ApplicationException(com.daltedor.contentlibrary.Properties.ErrorMessages.FailedToCreateView);

      return result;
    }

    public void deleteServerView(LibraryView view)
    {
      if (this.getServerViewsManager() == null)
            throw new ArgumentException("Library does not support deletion of server views.");

      getServerViewsManager().deleteView(view);
      // The views are reloaded after deletion; if a view with the same id is still found, the
      // delete counts as failed.
      reset();

      if (getView(view.getId()) != null)
        throw new ApplicationException(com.daltedor.contentlibrary.Properties.ErrorMessages.FailedToDeleteView);
    }

    #region LibraryViewFactory implementation


    public ContentLibrary getLibrary()
    {
      return _library;
    }


    #endregion

    public LibraryView createContentTypeView(string name, string ctId)
    {
      return new SPLibraryView.ContentTypeView(_library, name, ctId);
    }
  }
}
