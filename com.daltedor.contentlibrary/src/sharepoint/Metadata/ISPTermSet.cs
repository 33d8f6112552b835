using com.daltedor.utils;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.metadata;
using ObvaroData = com.daltedor.obvaro.data;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
    /// <summary>
    /// the itermset interface defines the sharepoint term set and all its relevant methods
    /// </summary>
    /// <remarks></remarks>
    internal interface ISPTermSet : ITermSet {
        /// <summary>
        /// Raw term set data, with GetTerms wrapping raw term data as ITerm objects.
        /// </summary>
        ObvaroData.ITermSetData GetTermSetData();
        ITerm[] GetTerms(ObvaroData.ITermData[] termsData);
    }
}
