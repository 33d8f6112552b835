/*
 * Manages SharePoint content types for a site. It checks whether content types and fields exist by
 * querying REST endpoints, attaches a site content type to a library, and builds new content types
 * through CSOM requests. Content type lookups go through getContentTypeFromEndPoint, which reads
 * the JSON "d" object, or the first entry of its "results" array, into a ContentTypeInfo. Any
 * exception there is logged and turned into null. Creating a content type needs a fixed call
 * order: start puts a ContentTypeCreator in _creator, the add*Field calls append fields to it, and
 * create serializes and posts it. CSOM replies are passed to checkPostError, which turns a
 * reported ErrorInfo into a ContentLibraryException.
 */
using System.Collections.Generic;
using System.Resources;

using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.contentlibrary.metadata
{
    public class SPContentTypeManager : IContentTypeManager
    {
        /// <summary>
        /// Site used for every REST and CSOM call; the constructor sets it once.
        /// </summary>
        private SPSite _site = null;
        /// <summary>
        /// Pending content type builder: set by start, cleared by create once generate succeeds,
        /// and required by addField and create.
        /// </summary>
        private ContentTypeCreator _creator = null;

        public SPContentTypeManager(SPSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Only the first element of the CSOM reply is inspected. If it is a dictionary holding an
        /// ErrorInfo object, the method throws with the prefix and the ErrorMessage joined by ": ".
        /// A null or empty reply, or a first element of another type, passes silently.
        /// </summary>
        private void checkPostError(string prefix, object[] ret)
        {
            if (ret != null && ret.Length > 0)
            {
                if (ret[0] is IDictionary<string, object>)
                {
                    IDictionary<string, object> dict = (IDictionary<string, object>)ret[0];
                    IDictionary<string, object> error = ExtJson.getJsonObj(dict, "ErrorInfo");
                    if (error != null)
                    {
                        string message = ExtJson.getString(error, "ErrorMessage");
                        throw new ContentLibraryException(prefix + ": " + message);
                    }
                }
            }
        }

        /// <summary>
        /// Callers pass only the suffix of a content type id, and this prepends a fixed prefix, so
        /// "AB" becomes "0x010100AB". Every id-based lookup and the add-to-list call build ids
        /// here, so they stay consistent.
        /// </summary>
        private string ContentTypeFullId(string id)
        {
            return "0x010100" + id;
        }
        /// <summary>
        /// multi selects the response shape: false reads "d" as the content type itself, true takes
        /// the first entry of "d.results". Because every failure, including "d" not being a
        /// dictionary, is logged and yields null, callers cannot tell "not found" from a failed
        /// request.
        /// </summary>
        private ContentTypeInfo getContentTypeFromEndPoint(string ep, bool multi)
        {
            ContentTypeInfo ret = null;
            try
            {
                IDictionary<string, object> json = _site.getJsonResponse(ep);
                IDictionary<string, object> retJson = (IDictionary<string, object>)ExtJson.get(json, "d");
                if (retJson != null)
                {
                    IDictionary<string, object> ctDict = null;
                    if (!multi)
                    {
                        ctDict = retJson;
                    }
                    else
                    {
                        object[] results = ExtJson.getArray(retJson, "results");
                        // A missing or empty results array leaves ctDict null, so the method
                        // returns null.
                        if (results != null && results.Length > 0)
                            ctDict = (IDictionary<string, object>)results[0];
                    }

                    if (ctDict != null)
                    {
                        ret = ContentTypeInfo.FromJson(ctDict);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Info(ex, "Content Type not found in \"{0}\".", ep);
            }
            return ret;
        }

        /// <summary>
        /// A site lookup by id returns a single object, while a list lookup by id is read as a
        /// collection, so multi follows whether a library was given.
        /// </summary>
        private ContentTypeInfo getContentType(string id, ContentLibrary library)
        {
            return getContentTypeFromEndPoint((library == null) ?
                ContentTypeEndPoints.QuerySiteContentType(ContentTypeFullId(id)) :
                ContentTypeEndPoints.QueryListContentType(library, ContentTypeFullId(id)), (library != null));
        }
        /// <summary>
        /// Lookups by name always come back as collections, so multi is always true here.
        /// </summary>
        private ContentTypeInfo getContentTypeByName(string name, ContentLibrary library)
        {
            return getContentTypeFromEndPoint((library == null) ?
                ContentTypeEndPoints.QuerySiteContentTypeByName(name) :
                ContentTypeEndPoints.QueryListContentTypeByName(name, library), true);
        }

        private object[] postCSOMRequest(string payload)
        {
            // Posts the raw CSOM payload to the site's ProcessQuery endpoint and parses the reply
            // as a JSON array. The cast needs getConnection(true) to return a RESTConnection;
            // another type makes it throw InvalidCastException.
            return ExtJson.readJsonArray(((RESTConnection)_site.getConnection(true)).postRestRequest(_site.getUrl() + "/_vti_bin/client.svc/ProcessQuery", false, payload));
        }

        #region IContentTypeManager Members

        /// <summary>
        /// Any exception is swallowed and reported as false, including one raised while building
        /// the endpoint before the inner lookup's own catch applies.
        /// </summary>
        public bool exists(string contentTypeId)
        {
            try
            {
                ContentTypeInfo cti = getContentType(contentTypeId, null);
                if (cti != null)
                    return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Same as exists(string), but checks the content types attached to the given library.
        /// </summary>
        public bool exists(string contentTypeId, ContentLibrary library)
        {
            try
            {
                ContentTypeInfo cti = getContentType(contentTypeId, library);
                if (cti != null)
                    return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Name lookup is done at site level only.
        /// </summary>
        public bool existsByName(string contentTypeName)
        {
            try
            {
                ContentTypeInfo cti = getContentTypeByName(contentTypeName, null);
                if (cti != null)
                    return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns true only when the site field query yields a "d" object with a non-empty
        /// "results" array. A null response, a missing part or any exception gives false.
        /// </summary>
        public bool fieldExists(string fieldName)
        {
            try
            {
                IDictionary<string, object> json = _site.getJsonResponse(ContentTypeEndPoints.QuerySiteField(fieldName));
                if (json != null)
                {
                    IDictionary<string, object> d = ExtJson.getJsonObj(json, "d");
                    if (d == null)
                        return false;

                    object[] arrayResult = ExtJson.getArray(d, "results");
                    if (arrayResult == null || arrayResult.Length == 0)
                        return false;

                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Same checks as fieldExists(string), but queries the library's own fields.
        /// </summary>
        public bool fieldExists(string fieldName, ContentLibrary library)
        {
            try
            {
                IDictionary<string, object> json = _site.getJsonResponse(ContentTypeEndPoints.QueryListField(library, fieldName));
                if (json != null)
                {
                    IDictionary<string, object> d = ExtJson.getJsonObj(json, "d");
                    if (d == null)
                        return false;

                    object[] arrayResult = ExtJson.getArray(d, "results");
                    if (arrayResult == null || arrayResult.Length == 0)
                        return false;

                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// The content type must exist at site level, or SharePointException is thrown. The steps
        /// run in order: attach to the list, read back the list's copy, unhide it, build a view,
        /// drop cached schema, refresh. viewFields must not be null, since foreach over null throws
        /// NullReferenceException.
        /// </summary>
        public void addContentType(string contentTypeId, ContentLibrary library, string[] viewFields, string viewName)
        {
            if (exists(contentTypeId))
            {
                //Add content type to list
                _site.postJsonRequest(ContentTypeEndPoints.ListAddAvailableContentType(library, ContentTypeFullId(contentTypeId)), null);

                //make the new content type visible
                ContentTypeInfo cti = getContentType(contentTypeId, library);

                // Partial-update body typed as SP.ContentType that sends only Hidden = false.
                IDictionary<string, object> dict = ExtJson.CreateJsonObj();
                ExtJson.setMetadata(dict, "SP.ContentType");
                dict.Add("Hidden", false);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                // MERGE through X-HTTP-Method turns the POST into a partial update, and IF-MATCH
                // "*" applies it whatever the item's current ETag.
                headers.Add("X-HTTP-Method", "MERGE");
                headers.Add("IF-MATCH", "*");
                // Addressed by cti.stringId, the id the list reports for its copy, not the
                // site-level full id.
                _site.postJsonRequest(ContentTypeEndPoints.GetListContentType(library, cti.stringId), headers, dict);


                // The view is tied to the list copy's id and name, so it is built after the lookup
                // above.
                ViewCreator viewCreator = new ViewCreator();
                viewCreator.ContentTypeId = cti.id;
                viewCreator.ContentTypeName = cti.name;
                viewCreator.ContentLibrary = library;
                viewCreator.Title = viewName;
                foreach (string vf in viewFields)
                    viewCreator.Fields.Add(vf);

                // When generate returns false, no view request is sent and no error is raised.
                if (viewCreator.generate())
                {
                    try
                    {
                        object[] ret = postCSOMRequest(CSOMSerializer.ToXml<CSOMRequest>(viewCreator.Request));
                        checkPostError("Failed creating view", ret);
                    }
                    catch (System.InvalidCastException ex)
                    {
                        //mono posting which produce invalid cast
                        //object will be null so no point to check the error code
                    }
                }


                // For SPLibrary the cached schema is held both on the library and in the site,
                // keyed by list id. Both are cleared so that the refresh below reloads the new
                // content type and its fields.
                if (library is SPLibrary)
                {
                    ((SPLibrary)library).ResetSchema();
                    ((SPSite)((ContentNode)library).getSite()).clearListSchema(((ContentNode)library).getId());
                }
                library.refresh();
            }
            else
            {
                throw new SharePointException("Content type does not exist in site.");
            }
        }

        /// <summary>
        /// Begins a new content type definition and replaces any unfinished one. It must come
        /// before the add*Field calls and create.
        /// </summary>
        public void start(string id, string name, string group, string description)
        {
            _creator = new ContentTypeCreator(_site);
            _creator.Id = id;
            _creator.Name = name;
            _creator.Group = group;
            _creator.Description = description;
        }

        /// <summary>
        /// Shared by the three field helpers, and throws if start has not been called. The static
        /// name also serves as Name, and the group comes from the creator. The field is shown only
        /// in display and view forms, not in edit or new forms. It returns the field so the caller
        /// can set its type.
        /// </summary>
        private CSOMField addField(string staticName, string displayName, bool hidden, bool required)
        {
            if (_creator == null)
                throw new SharePointException("Did not start creating content type");

            CSOMField fld = new CSOMField();
            fld.Name = staticName;
            fld.StaticName = staticName;
            fld.DisplayName = displayName;
            fld.Hidden = hidden;
            fld.Required = required;
            fld.Group = _creator.Group;
            //default show in view form, the rest of the forms editing should be false
            fld.ShowInDisplayForm = true;
            fld.ShowInViewForms = true;
            fld.ShowInEditForm = false;
            fld.ShowInNewForm = false;
            _creator.Fields.Add(fld);

            return fld;
        }
        
        public void addDateTimeField(string staticName, string displayName, bool hidden, bool required)
        {
            CSOMField fld = addField(staticName, displayName, hidden, required);
            // TypeID is set to a fixed GUID string here and in the multi-line helper; the
            // single-line helper sets only Type.
            fld.TypeID = "{4f9dc9b4-d900-40eb-94b9-008abbfb22e1}";
            fld.Type = FieldType.DateTime.ToString();
            
        }
        public void addMultiLineField(string staticName, string displayName, bool isUnlimited, bool hidden, bool required)
        {
            CSOMField fld = addField(staticName, displayName, hidden, required);
            fld.Type = FieldType.Note.ToString();
            fld.TypeID = "{9ae17ecc-11a6-4433-8b51-7ecb865ffe05}";
            // isUnlimited feeds UnlimitedLengthInDocumentLibrary only.
            fld.UnlimitedLengthInDocumentLibrary = isUnlimited;
        }
        public void addSingleLineField(string staticName, string displayName, bool hidden, bool required)
        {
            CSOMField fld = addField(staticName, displayName, hidden, required);
            fld.Type = FieldType.Text.ToString();
        }

        /// <summary>
        /// Throws if start has not been called. When generate returns false, _creator is kept and
        /// nothing is posted, so a later create retries the same definition. When it succeeds,
        /// _creator is cleared before posting, so after a failed post start must be called again.
        /// </summary>
        public void create()
        {
            if (_creator == null)
                throw new SharePointException("Did not start creating content type");

            string csomPayload = string.Empty;
            if (_creator.generate())
            {
                //serialize request
                csomPayload = CSOMSerializer.ToXml<CSOMRequest>(_creator.Request);
                _creator = null;
            }


            // An empty payload means generate returned false; no request is sent.
            if (!string.IsNullOrEmpty(csomPayload))
            {
                try
                {
                    object[] ret = postCSOMRequest(csomPayload);
                    checkPostError("Failed creating content type", ret);
                }
                catch (System.InvalidCastException ex)
                {
                    //mono posting which produce invalid cast
                    //object will be null so no point to check the error code
                }
            }
        }

        #endregion
    }
}
