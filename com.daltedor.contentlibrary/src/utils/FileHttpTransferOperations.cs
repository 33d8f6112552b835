using System;
using System.IO;
using com.daltedor.utils;
using com.daltedor.obvaro.bridge;

namespace com.daltedor.contentlibrary.utils
{
    /// <summary>
    /// Direct HTTP access (bypassing Obvaro communications).
    /// </summary>
    public interface FileHttpTransferOperations
    {

        /// <summary>
        /// Upload a document to SharePoint. Overwrite existing one on collision.
        /// </summary>
        /// <param name="relativeFileUrl"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        Document UploadDocument(String relativeFileUrl, Stream stream);

        /// <summary>
        /// Updates an existing document by streaming a new stream to it from a current file location.
        /// </summary>
        /// <param name="doc"> file to be updated.
        /// </param>
        /// <param name="stream"> a stream with a new content - the existing one will be replaced with it.
        /// @return the updated Document object.
        /// @throws ContentLibraryException
        /// </param>
        Document UpdateDocument(Document doc, Stream stream, String changeComment);
    }

}
