using System;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;


namespace com.daltedor.contentlibrary.sharepoint.providers
{
    /// <summary>
    /// Implmentation of library functions for SharePoint Online.
    /// </summary>
    internal interface LibrarySchema
    {

        /// <summary>
        /// View definitions of the library as read from the server.
        /// </summary>
        SharepointViewDescription[] getViewsScheme();

        /// <summary>
        /// byId chooses whether the dictionary is keyed by content type id or by name.
        /// </summary>
        StringClosedDictionary<ContentType> initContentTypes(Boolean byId, ContentTaskProgress monitor);

        /// <summary>
        /// An empty token requests the full initial state.
        /// </summary>
        ContentChanges getInitialChanges(IRequestBuilder reqBuilder, String token);

        /**
     * Get items for a given parent node - has all fields.
     * @param parent
     * @return
     */
        ContentNode[] getListItems(IRequestBuilder reqBuilder);

        /// <summary>
        /// force clears the cached schema unconditionally.
        /// </summary>
        void clear(Boolean force);
    }
}
