using System;
using java.util;
using ObvaroBridge = com.daltedor.obvaro.bridge;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;



namespace com.daltedor.contentlibrary.sharepoint.Search {
    /// <summary>
    /// this inteface wraps the sharepoint search service for creating a content query
    /// </summary>
    /// <remarks></remarks>
    internal interface ISearchServiceWrapper {

        /// <summary>
        /// the method executes a that provides a data reader
        /// </summary>
        /// <param name="queryXml">the query to run</param>
        /// <returns>a sharepoint search data reader for reading the result of the query</returns>
        /// <remarks></remarks>
        SharePointSearchDataReader ExecuteReader(String queryXml);

        /// <summary>
        /// the method checks if the sharepoint is online and connected
        /// </summary>
        /// <remarks></remarks>
        Boolean IsOnline { get; }
    }
}
