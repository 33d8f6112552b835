/*
 * Reads a SharePoint library's schema and items over REST JSON, building on WSLibrarySchema.
 * Content types and views come from the library endpoint's "contentTypes" and "views" collections,
 * whose schema XML strings are parsed into XML nodes. Item listing and change reading go to the
 * base class until the library's UseRenderAsStreamAPI flag is set. The flag is set when a base
 * call fails with a SOAP error, or, for initial changes, a specific error code. From then on,
 * pages of rows are posted to RenderListDataAsStream and turned into content nodes through
 * RestDocumentReader. A change token carries both a change part and a page part, so paging can
 * resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint.providers
{
  internal class RESTLibrarySchema : WSLibrarySchema
  {
    private readonly RESTRequestProvider _requestProvider;

    public RESTLibrarySchema(RESTRequestProvider requestProvider, SPLibrary lib) : base(lib)
    {
      _requestProvider = requestProvider;
    }

    /// <summary>
    /// Parses the string stored under key as an XML document and returns its first child. Empty or
    /// malformed text makes LoadXml throw.
    /// </summary>
    private static System.Xml.XmlNode schemaToXml(object json, string key)
    {
      var mySchema = new System.Xml.XmlDocument();
      mySchema.LoadXml(ExtJson.getString((IDictionary<string, object>) json, key));
      return (mySchema.FirstChild);
    }
    /// <summary>
    /// The force argument is ignored, and the base clear always runs forced.
    /// </summary>
    public override void clear(bool force)
    {
      base.clear(true); // unfortunally it needed for some strange webserver setups

    }

    protected override ContentTypeInfo[] getContentTypeNodes(ContentTaskProgress progress)
    {
      // One GET on the contentTypes collection. Each element of its "results" array becomes one
      // ContentTypeInfo.
      object[] ctypes = ExtJson.getArray(this._requestProvider.sendJsonGet(_library.getEndpoint().addPathSegment("contentTypes")), "results");
      
      return Coll.ConvertAll(ctypes, o =>
        {
          var json = (IDictionary<string, object>) o;
          var schemaId = ExtJson.getString(json, "Id.StringValue");
          return new ContentTypeInfo()
          {
            Schema = schemaToXml(json, "SchemaXml"),
            Name = ExtJson.getString(json, "Name"),
            Description = ExtJson.getString(json, "Description"),
            Id = schemaId,
          };
        });
    }

    /// <summary>
    /// A configured override, when not null, decides the path: false uses the base web-service call
    /// and true reads changes through the stream. With no override the library flag decides. A SOAP
    /// failure from the base call sets the flag only when there is no override; any other failure
    /// is rethrown.
    /// </summary>
    public override ContentNode[] getListItems(IRequestBuilder r)
    {
      var overriden = NavigationConfiguration.GetChangesUsingStream.getListItemsOverride();
      try
      {
        if (!(overriden ?? _library.UseRenderAsStreamAPI)) return base.getListItems(r);
      }
      catch (SharePointException ex)
      {
        if (ex.InnerException is System.Web.Services.Protocols.SoapException && overriden == null)
          _library.UseRenderAsStreamAPI = true;
        else
          throw;
      }

      // A true override goes straight to the stream. Otherwise getInitialChanges checks the
      // library flag again.
      var changes = overriden == true ? this.getStreamChanges(r, null) : this.getInitialChanges(r, null);

      return changes.getUpdatedNodes();
    }

    /// <summary>
    /// When the base call fails with a SOAP inner exception or the given error code, the library
    /// switches to the stream API. With no token the read restarts through the stream; with a
    /// token, a change set carrying that token is returned marked not valid.
    /// </summary>
    public override ContentChanges getInitialChanges(IRequestBuilder reqBuilder, string token)
    {
      SPContentChanges retval;
      try
      {
        if (!_library.UseRenderAsStreamAPI) return base.getInitialChanges(reqBuilder, token);
      }
      catch (SharePointException ex)
      {
        if (ex.InnerException is System.Web.Services.Protocols.SoapException || ex.ErrorCode == -2147024860)
        {
          _library.UseRenderAsStreamAPI = true;
          if (_library.UseRenderAsStreamAPI)
          {
            Logger.Info("Switching to RenderAsStream for library '{0}' id='{1}'", this._library.getName(), this._library.getId());
            if (CultureUtils.isEmpty(token)) return this.getInitialChanges(reqBuilder, null);
            retval = new SPContentChanges(token);
            retval.setNotValid();
            return retval;
          }
        }
        throw;
      }


      return getStreamChanges(reqBuilder, token);
    }

    /// <summary>
    /// The token is split into a change part and a page part. The page part resumes paging, and the
    /// change part is reused or, when empty, replaced by a freshly fetched change token. Pages are
    /// read until RowLimit rows are counted or NextHref is empty, with at least one page always
    /// read. For example, RowLimit 4000 with full pages requests 1500, 1500 and then 1000 rows.
    /// </summary>
    private ContentChanges getStreamChanges(IRequestBuilder reqBuilder, string token)
    {
      SPContentChanges retval;
      var itemsFetcher = new SPUtils.BaseItemsFetcher(reqBuilder.Folder, reqBuilder.Library);

      var tokenParts = SPContentChanges.getChangeAndPageTokens(token);
      itemsFetcher.PageToken = tokenParts[1];
      var retToken = CultureUtils.NotEmpty(tokenParts[0]) ? tokenParts[0] : TokenUpdateRequestBuilder.getRefreshedChangeToken(reqBuilder.Library);

      var cnt = reqBuilder.RowLimit;
      do
      {
        cnt -= this.readSinglePage(reqBuilder, itemsFetcher.PageToken, itemsFetcher, Math.Min(1500, cnt));
      } while (cnt > 0 && CultureUtils.NotEmpty(itemsFetcher.PageToken));
      retval = new SPContentChanges(retToken);
      retval.setPageToken(itemsFetcher.PageToken);
      retval.SetModifiedAndNewItems(itemsFetcher.ContentNodes);
      return retval;

    }

    /// <summary>
    /// Requests the same page once per fields node from GetFieldsNodes(true). Only the first
    /// response fetches items, sets the folder's content type order and stores NextHref as the next
    /// page token. Later responses add their fields to the same items through updateItems. The
    /// returned count is the row count of the first response only.
    /// </summary>
    private int readSinglePage(IRequestBuilder reqBuilder, string pageToken, SPUtils.BaseItemsFetcher itemsFetcher, int rowLimit)
    {
      var count = 0;
      var builder = _library.getAltEndpoint().addPathSegment("RenderListDataAsStream");
      // A NextHref page token starts with '?', which is trimmed so it can be added as query
      // parameters. The first page instead addresses the folder through RootFolder.
      if (CultureUtils.NotEmpty(pageToken))
        builder.addQueryParam(pageToken.TrimStart('?'));
      else
        builder.addQueryParam("RootFolder", _library.GetLocation(reqBuilder.Folder));
      bool firstPage = true;
      foreach (var fieldsNode in reqBuilder.GetFieldsNodes(true))
      {
        var source = ExtJson.CreateJsonObj();
        var parameters = ExtJson.CreateJsonObj(source, "parameters");
        parameters["DatesInUtc"] = true;
        parameters["AddRequiredFields"] = false;
        parameters["RenderOptions"] = 0x24003;
        // The View element gets attributes from the "ViewAttributes" option node and then from the
        // query options node itself. It then contains the fields node, the query, and a paged row
        // limit such as <RowLimit Paged="TRUE">1500</RowLimit>.
        parameters["ViewXml"] = new System.Text.StringBuilder().AppendFormat("<View")
          .AppendAttributes(reqBuilder.GetQueryOptions()["ViewAttributes"])
          .AppendAttributes(reqBuilder.GetQueryOptions())
          .Append(">").Append(fieldsNode.OuterXml).Append(reqBuilder.GetQuery().OuterXml)
          .AppendFormat("<RowLimit Paged=\"TRUE\">{0}</RowLimit>", rowLimit)
          .Append("</View>").ToString();

        var res = _requestProvider.sendJsonPost(builder, source);
        var cur = new RestDocumentReader(this._library, ExtJson.getArray(res, "ListData.Row"));
        if (firstPage)
        {
          count = cur.Count;
          setContentTypeOrder(reqBuilder.Folder, com.daltedor.utils.ExtJson.getArray(res, "FolderContentTypeOrder"));
          itemsFetcher.fetchItems(cur);
          itemsFetcher.PageToken = com.daltedor.utils.ExtJson.getString(res, "ListData.NextHref");
        }
        else
        {
          itemsFetcher.updateItems(cur);
        }
        firstPage = false;
      }
      return count;
    }

    /// <summary>
    /// Joins each entry's contentTypeId with commas into the folder's vti_contenttypeorder value.
    /// This applies only when the folder metadata is a VFMetadataItem, and an empty or null array
    /// leaves the value unchanged.
    /// </summary>
    private void setContentTypeOrder(Folder folder, object[] cTypes)
    {
      if (Coll.isEmptyOrNull(cTypes)) return;

      var fm = folder.getMetadata() as VFMetadataItem;
      if (fm != null)
        fm.setValue("vti_contenttypeorder", string.Join(",", Coll.ConvertAll(cTypes, o => ExtJson.getString((IDictionary<string, object>)o, "contentTypeId"))));
    }
    
    /// <summary>
    /// Forward-only cursor over the JSON row dictionaries. read must be called before any property,
    /// because the current row starts as null. Strings are interned per reader, so repeated keys
    /// and values share one instance.
    /// </summary>
    class RestDocumentReader : IDocumentReader
    {
      private readonly object[] _elems;
      private readonly SPLibrary _library;
      private IDictionary<string, object> _currentElem;
      private int _curInd;
      private readonly System.Collections.Hashtable _uniqueKeys = new System.Collections.Hashtable(StringComparer.Ordinal);

      public RestDocumentReader(SPLibrary library, object[] elems)
      {
        _elems = elems;
        _curInd = -1;
        _library = library;
      }

      public string ContentType { get { return getString("ContentType"); } }
      public string ContentTypeId { get { return getString("ContentTypeId"); } }
      public string CreatedBy { get { return getValueString("Author"); /* Lookup */ } }
      public string ModifiedBy { get { return getValueString("Editor"); /* User */ } }
      public string CheckedOutUser { get { return getValueString("CheckoutUser"); /* User */ } }
      public DateTime Created { get { return getDate("Created"); } }
      public DateTime Modified { get { return getDate("Modified"); } }
      public string Title { get { return getString("Title"); } }
      public string DocIcon { get { return getString("File_x0020_Type"); } }
      public long FileSize { get { return getLong("File_x0020_Size"); } }
      public int Id { get { return (int)getLong("ID"); } }
      public bool IsCheckedoutToLocal { get { return isTrue("IsCheckedoutToLocal"); } }
      public string CheckinComment { get { return getString("_CheckinComment"); } }
      public string ModerationComments { get { return getString("_ModerationComments"); } }
      public string ModerationStatus { get { return getValueString("_ModerationStatus"); /* Moderation */ } }
      public double Rating { get { return CultureUtils.InvParseDouble(getString("AverageRating")); } }
      public string UniqueId { get { return getString("UniqueId"); } }
      public string Version
      {
        get
        {
          var val = getString("_UIVersionString");
          return CultureUtils.NotEmpty(val) ? val : getString("owshiddenversion");
        }
      }

      /// <summary>
      /// Falls back from LinkFilename to FileLeafRef to LinkTitle, taking the first one that is not
      /// null.
      /// </summary>
      public string Name { get { return getString("LinkFilename") ?? getString("FileLeafRef") ?? getString("LinkTitle"); } }
      public string RelativeUrl
      {
        get
        {
          // The leading slash is removed, and when urlStartsWith matches the site prefix, that
          // prefix plus one following separator is dropped. For example, "/sites/a/Docs/x.doc"
          // with prefix "sites/a" gives "Docs/x.doc".
          var retval = (getString("FileRef") ?? String.Empty).TrimStart('/');
          return retval.urlStartsWith(_library.SitePrefix) ? retval.Substring(_library.SitePrefix.Length + 1) : retval;

        }
      }
      public bool IsDirectory
      {
        get
        {
          // FSObjType decides when it is present ("1" means folder). Otherwise a content type id
          // starting with 0x0120 marks a folder, and without an id only the content type name
          // "Folder" does.
          var isFolder = getString("FSObjType");
          if (isFolder != null) return isFolder.Equals("1");

          var ctype = this.ContentTypeId;
          return ctype != null ? ctype.StartsWith("0x0120") : this.ContentType == "Folder";
        }
      }


      private string getString(string fieldName) { return ExtJson.getString(_currentElem, fieldName, false); }

      private string getValueString(string fieldName)
      {
        return getValue(fieldName, ExtJson.@get(_currentElem, fieldName, false), false) as string;
      }

      private bool isTrue(string fieldName)
      {
        var itemVal = getString(fieldName);
        return com.daltedor.utils.Utils.IsTrue(itemVal);
      }

      private DateTime getDate(string fieldName)
      {
        var val = getValue(fieldName, getString(fieldName), false);
        return val is DateTime ? (DateTime)val : new DateTime();
      }

      private long getLong(string fieldName)
      {
        return CultureUtils.InvParseLong(getString(fieldName));
      }

      /// <summary>
      /// Null and empty-string values become null. For a field with an SPFieldDefinition, a value
      /// is kept only when the key's trailing-dot form matches useDotJsonValue, and is then
      /// converted by getJsonValue. So for such a field only one of "X" and "X." survives. Fields
      /// without a definition pass through unchanged.
      /// </summary>
      private object getValue(string fieldName, object val, bool hasDot)
      {
        if (val == null || (val is string && CultureUtils.isEmpty(val as string))) return null;

        var fld = _library.getFieldDefinition(fieldName.TrimEnd('.')) as SPFieldDefinition;
        if (fld != null)
        {
          if (fld.useDotJsonValue() == hasDot)
          {
            val = fld.getJsonValue(_currentElem, val);
          }
          else
          {
            return null;
          }
        }

        return internalize(val);
      }

      /// <summary>
      /// Strings are replaced by their interned instance, and other values are returned as they
      /// are.
      /// </summary>
      private object internalize(object v)
      {
        return internalize(v as string) ?? v;
      }

      private string internalize(string v)
      {
        if (v == null) return null;
        // The first occurrence of a string becomes the stored instance, which is then returned for
        // every equal string under ordinal comparison.
        var retval = (string)_uniqueKeys[v];
        if (retval == null) _uniqueKeys[v] = retval = v;
        return retval;
      }
      /// <summary>
      /// Keys with one trailing dot are mapped to the plain field name, for example "Modified." to
      /// "Modified". Keys with any other dot, such as "Author.title", are skipped. DocIcon and
      /// FileSizeDisplay are filled from File_x0020_Type and File_x0020_Size when the row did not
      /// supply them.
      /// </summary>
      public System.Collections.Hashtable GetMetadata()
      {
        var ret = new System.Collections.Hashtable(_currentElem.Count);
        foreach (var kv in _currentElem)
        {
          var hasDot = kv.Key[kv.Key.Length - 1] == '.';
          var name = hasDot ? kv.Key.Substring(0, kv.Key.Length - 1) : kv.Key;
          if (name.IndexOf('.') != -1) continue;
          var val = getValue(name, kv.Value, hasDot);
          if (val != null)
            ret[internalize(name)] = val;
        }
        if (!ret.ContainsKey("DocIcon"))
          ret["DocIcon"] = this.DocIcon;

        if (!ret.ContainsKey("FileSizeDisplay"))
          ret["FileSizeDisplay"] = this.FileSize;

        return ret;
      }

      public int Count { get { return _elems.Length; } }

      /// <summary>
      /// Past the last row, the current row becomes null and every further call returns false.
      /// </summary>
      public bool read()
      {
        if (++_curInd < _elems.Length)
          _currentElem = (IDictionary<string, object>)_elems[_curInd];
        else
          _currentElem = null;

        return _currentElem != null;
      }

    }


    /// <summary>
    /// Fetches the site's server-relative URL once. Each view's HtmlSchemaXml is parsed and passed
    /// with that URL to ParseView.
    /// </summary>
    public override SharepointViewDescription[] getViewsScheme()
    {
      var sitePath = this._requestProvider.getString("site.ServerRelativeUrl");
      var viewsEndpoint = _library.getEndpoint().addPathSegment("views");

      return Coll.ConvertAll(Coll.ConvertAll(ExtJson.getArray(this._requestProvider.sendJsonGet(viewsEndpoint), "results"),
        v => schemaToXml(v, "HtmlSchemaXml")), n => SharePointListSchema.ParseView(n, sitePath));
    }
  }

  static class MyExt
  {
    /// <summary>
    /// A null node appends nothing. Attribute values are escaped with xmlEscape, while names are
    /// written as they are.
    /// </summary>
    public static System.Text.StringBuilder AppendAttributes(this System.Text.StringBuilder that, System.Xml.XmlNode n)
    {
      if (n != null)
      {
        foreach (System.Xml.XmlAttribute attr in n.Attributes)
          that.AppendFormat(" {0}=\"{1}\"", attr.Name, attr.Value.xmlEscape());
      }
      return that;
    }
  }

  public static class RESTRequestProviderExt
  {
    internal static IDictionary<string, object> sendJsonPost(this RESTRequestProvider that, UriQueryBuilder endpoint, IDictionary<string, object> body)
    {
      // Forwards to the three-argument overload with null as the middle argument.
      return that.sendJsonPost(endpoint, null, body);
    }
  }
}
