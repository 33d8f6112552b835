/*
 * Builds relative REST paths for reading and creating content types and fields, either for the
 * whole site or inside one list, all rooted at /_api/web. The site-level methods start from the
 * AvailableContentTypes, fields or AvailableFields collections. The list-level methods first build
 * a base through ListContetTypesEndPoint or ListFieldsEndPoint, which insert the library's getId()
 * value. The query methods then append an OData $filter or a key segment to that base. Only the
 * Name filters pass their argument through EscapeLiteral; the other values are inserted as given.
 */
namespace com.daltedor.contentlibrary.metadata
{
    class ContentTypeEndPoints
    {
        private const string web                      = "/_api/web";
        /// <summary>
        /// The {0} receives ContentLibrary.getId(), so an id of 42 gives /lists('42').
        /// </summary>
        private const string list                     = "/lists('{0}')";
        private const string fields                   = "/fields";
        private const string createFieldAsXML         = "/createFieldAsXml";
        private const string contentTypes             = "/contentTypes";
        private const string AvailableContentTypes    = "/AvailableContentTypes";
        private const string AvailableFields          = "/AvailableFields";
        /// <summary>
        /// This is a prefix match on StringId: the value 'AB' matches every list content type whose
        /// StringId begins with AB, not only an exact id.
        /// </summary>
        private const string filterListContentType    = "?$filter=startswith(StringId, '{0}')";
        private const string filterContentType        = "('{0}')";
        private const string addAvailableContentType  = "/addAvailableContentType('{0}')";
        private const string filterContentTypeByName  = "?$filter=Name eq '{0}'";
        private const string filterFieldInternalName  = "?$filter=InternalName eq '{0}'";

        public static string SiteFieldsEndPoint()
        {
            return web + fields;
        }

        public static string SiteContentTypesEndPoint()
        {
            return web + AvailableContentTypes;
        }

        /// <summary>
        /// This returns the same string as QuerySiteContentType; it is built by concatenation
        /// instead of the filterContentType template.
        /// </summary>
        public static string ContentTypeEndPoint(string contentType)
        {
            return SiteContentTypesEndPoint() + "('" + contentType + "')";
        }

        public static string QuerySiteContentType(string contentType)
        {
            return SiteContentTypesEndPoint() + string.Format(filterContentType, contentType);
        }

        public static string QuerySiteContentTypeByName(string contentTypeName)
        {
            // Quotes are doubled so that a name such as O'Neil becomes Name eq 'O''Neil' and does
            // not end the OData literal early.
            return SiteContentTypesEndPoint() + string.Format(filterContentTypeByName, EscapeLiteral(contentTypeName));
        }

        public static string QueryListContentTypeByName(string contentTypeName, ContentLibrary library)
        {
            return ListContetTypesEndPoint(library) + string.Format(filterContentTypeByName, EscapeLiteral(contentTypeName));
        }

        public static string QueryListContentType(ContentLibrary library, string contentType)
        {
            return ListContetTypesEndPoint(library) + string.Format(filterListContentType, contentType);
        }

        public static string GetListContentType(ContentLibrary library, string contentType)
        {
            return ListContetTypesEndPoint(library) + string.Format(filterContentType, contentType);
        }

        public static string ListContetTypesEndPoint(ContentLibrary library)
        {
            // With list id 42 this gives /_api/web/lists('42')/contentTypes, the base that the
            // list content-type methods extend.
            return web + string.Format(list, library.getId()) + contentTypes;
        }

        public static string ListAddAvailableContentType(ContentLibrary library, string contentTypeId)
        {
            return ListContetTypesEndPoint(library) + string.Format(addAvailableContentType, contentTypeId);
        }

        /// <summary>
        /// This gives /_api/web/fields/createFieldAsXml.
        /// </summary>
        public static string CreateSiteField()
        {
            return SiteFieldsEndPoint() + createFieldAsXML;
        }

        public static string ListFieldsEndPoint(ContentLibrary library)
        {
            return web + string.Format(list, library.getId()) + fields;
        }

        public static string CreateListField(ContentLibrary library)
        {
            return ListFieldsEndPoint(library) + createFieldAsXML;
        }

        public static string QueryListField(ContentLibrary library, string fieldInternalName)
        {
            return ListFieldsEndPoint(library) + string.Format(filterFieldInternalName, fieldInternalName);
        }

        /// <summary>
        /// This filters the AvailableFields collection, not the fields collection that
        /// SiteFieldsEndPoint uses, e.g. /_api/web/AvailableFields?$filter=InternalName eq 'Title'.
        /// </summary>
        public static string QuerySiteField(string fieldInternalName)
        {
            return web + AvailableFields + string.Format(filterFieldInternalName, fieldInternalName);
        }

        /// <summary>
        /// A null input returns null, which string.Format then renders as empty text, so the filter
        /// becomes Name eq ''.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
