using System.Collections.Generic;

using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.providers
{
    /// <summary>
    /// Something that can serve generic REST requests. The inputs and outputs are just Dictionaries and Lists of primitive (or nested) datatypes .
    /// The requests executands are url + endpoint +headers and some body (in Json).
    /// </summary>
    /// <remarks></remarks>
    internal interface RESTRequestProvider : IPropertiesBase
    {

        /// <summary>
        /// Body and response are nested dictionaries and lists of JSON-compatible values.
        /// </summary>
        IDictionary<string, object> sendJsonPost(UriQueryBuilder endpoint, IDictionary<string, string> headers, IDictionary<string, object> body);

        /// <summary>
        /// GET needs only the endpoint; no headers or body are given.
        /// </summary>
        IDictionary<string, object> sendJsonGet(UriQueryBuilder endpoint);
    }
}
