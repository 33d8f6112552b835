/*
 * Extension helpers that build SharePoint REST endpoints for libraries and items and post to them
 * through the owning site. Item endpoints are built by appending to the library's list endpoint.
 */
using java.lang;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    public static class LibraryRestExt
    {
        public static System.Collections.Generic.IDictionary<string, object> sendJsonPost(this SPLibrary library, UriQueryBuilder endpoint)
        {
            return ((SPSite)library.getSite()).sendJsonPost(endpoint, null, null);
        }

        public static UriQueryBuilder getAltEndpoint(this SPLibrary library)
        {
            // Addresses the list by its location through the @a1 parameter alias instead of by Id.
            return new UriQueryBuilder("/_api/Web/GetList(@a1)")
                .addQueryParam("@a1", library.GetLocation(library), true);
        }

        public static UriQueryBuilder getEndpoint(this ContentLibrary library)
        {
            return new UriQueryBuilder("/_api/Web/Lists").addPathSegment("GetById(Id='{0}')", library.getId());
        }

        public static UriQueryBuilder getItemEndpoint(this ContentNode item)
        {
            // Chains onto the library endpoint, so an item endpoint is GetById for the list
            // followed by GetItemById for the item.
            return item.getLibrary().getEndpoint().addPathSegment("GetItemById(Id='{0}')", item.getId());
        }

        public static UriQueryBuilder getItemEndpoint(string libId, string itemId)
        {
            return new UriQueryBuilder("/_api/Web/Lists").addPathSegment("GetById(Id='{0}')", libId).addPathSegment("GetItemById(Id='{0}')", itemId);
        }
    }
}
