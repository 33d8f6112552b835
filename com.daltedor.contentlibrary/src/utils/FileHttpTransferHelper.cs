/*
 * Uploads or replaces document content through a FileHttpTransferOperations callback, wrapping the
 * ContentInputStream in a read-only System.IO.Stream. uploadDocument can first pick a free
 * numbered name in the folder and then builds the server URL from the folder path and that name.
 * Both methods dispose the adapter once the callback finishes, which closes the caller's stream.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Web;

using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.utils
{
    public class FileHttpTransferHelper
    {
        /// <summary>Adapter for ContentInputStream to System.IO.Stream</summary>
        public class StreamAdapter : System.IO.Stream
        {
            private ContentInputStream _s;

            private bool _disposed = false;

            public StreamAdapter(ContentInputStream s)
            {
                _s = s;
            }

            /// <summary>
            /// Closes the wrapped stream at most once; later Dispose calls only reach the base
            /// class.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    if (_s != null)
                    {
                        _s.close();
                    }
                }
                _disposed = true;
                base.Dispose(disposing);
            }
   
            public override bool CanSeek
            {
                get { return _s.hasPosition(); }
            }

            public override bool CanRead
            {
                get { return true; }
            }

            public override bool CanWrite
            {
                get { return false; }
            }

            public override long Length
            {
                get { return _s.getSize(); }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int r = _s.read(buffer, offset, count);
                // A negative read result is reported as 0, the value Stream uses for end of data.
                return r <= 0 ? 0 : r;
            }

            public override long Position
            {
                get { return _s.getPosition(); }
                set { _s.setPosition(value); }
            }


            public override void Flush()
            {
                throw new System.NotSupportedException("Stream does not support writing.");
            }

            public override long Seek(long offset, System.IO.SeekOrigin origin)
            {
                // Seeking goes through the Position property instead.
                throw new System.NotImplementedException("The method or operation is not implemented.");
            }

            public override void SetLength(long value)
            {
                throw new System.NotSupportedException("Stream does not support writing.");
            }
            public override void Write(byte[] buffer, int offset, int count)
            {
                throw new System.NotSupportedException("Stream does not support writing.");
            }
        }

        /// <summary>Uploads a ContentInputStream as a new document under the specified Folder.</summary>
        public static Document uploadDocument(Folder folder, string docName, ContentInputStream fileBits, bool createNewName, FileHttpTransferOperations opCallback)
        {
            // Example: if Report.docx exists, it tries Report (2) plus the extension, then (3) and
            // so on. When createLegalName alters a candidate, one character is cut from the base
            // name and the same number is tried again, and the shortened base is kept for later
            // numbers.
            if (createNewName)
            {
                var name = docName;
                var ext = com.daltedor.utils.Utils.GetExtension(name);
                var test = System.IO.Path.GetFileNameWithoutExtension(name);
                int count = 1;
                while (folder.getContentNode(name) != null)
                {
                    count++;
                    while (true)
                    {
                        name = test + " (" + count + ")" + ext;
                        // An empty base name stops the trimming even if the candidate is still not
                        // legal.
                        if (folder.createLegalName(name) == name || test.Length == 0)
                        {
                            break;
                        }
                        test = test.Substring(0, test.Length - 1);
                    }
                }
                docName = name;
            }
            // Build full server file url
            string url = folder.getPath() + "/" + docName;
            Logger.Debug("Start uploadFile( {0})", new object[] { url });

            // fileBits is closed when the callback returns or throws.
            using(var adapter = new StreamAdapter(fileBits))
                return opCallback.UploadDocument(url, adapter);
        }

        /// <summary>Updates the file contents of a document with those from the ContentInputStream.</summary>
        public static Document updateDocument(Document doc, ContentInputStream fileBits, string changeComment, FileHttpTransferOperations opCallback)
        {
            Logger.Debug("Start updateDocument( {0})", new object[] { doc.getUrl() });
            
            // As in uploadDocument, fileBits is closed once the callback finishes.
            using(var adapter = new StreamAdapter(fileBits))
                return opCallback.UpdateDocument(doc, adapter, changeComment);
        }
    }
}
