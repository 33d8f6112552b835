using System;

using com.daltedor.utils;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.utils;
using ObvaroBridge = com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using SPServices = com.daltedor.sharepoint.services;
using System.Web;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
    /// <summary>
    /// this interface will wrap all the external properties of a metadata item
    /// </summary>
    /// <remarks></remarks>
    public interface ValueWithFormat {
        /// <summary>
        /// the method gets the formatted value of the external property
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        String getFormattedValue();
    }
}
