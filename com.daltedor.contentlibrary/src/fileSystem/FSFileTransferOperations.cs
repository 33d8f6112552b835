/*
 * Writes uploaded or updated content to local files, replacing any existing file. Each target
 * folder URL is turned into a local path with Uri.LocalPath before the stream is copied into it.
 * Upload writes into the folder fixed at construction, update writes beside the given document
 * under its current name, and both return a new FsDocument for the written path.
 */
using System;
using System.IO;
using com.daltedor.contentlibrary.utils;

namespace com.daltedor.contentlibrary.fileSystem
{
	public class FsFileTransferOperations : FileHttpTransferOperations
	{
        readonly private Folder _targetFolder;
        readonly private String _targetDocName;

        /// <summary>
        /// UploadDocument reads the target folder, so it needs the two-argument constructor.
        /// </summary>
        public FsFileTransferOperations()
        {
        }

        public FsFileTransferOperations(Folder targetFolder, string targetDocName) : this()
        {
            _targetFolder = targetFolder;
            _targetDocName = targetDocName;
        }

		public Document UploadDocument(string relativeFileUrl, Stream stream)
		{
			String fileName = Path.GetFileName(relativeFileUrl);
			// A url that is empty or ends in a separator has no file name, so docs/ falls back to
			// the name given at construction.
			if ((fileName == null) || (fileName.Length == 0))
            {
				fileName = _targetDocName;
			}
			var simpleUrl = Path.Combine(new Uri(_targetFolder.getUrl()).LocalPath, fileName);
            try
            {
                using (var writeStream = File.Open(simpleUrl, FileMode.Create, FileAccess.Write))
                {
                    FsUtil.CopyStream(stream, writeStream);
                }
            }
            catch (Exception e)
            {
                // Any write failure is wrapped with the local path; UpdateDocument below lets its
                // exceptions pass unwrapped.
                throw new ContentLibraryException("Failed uploading file " + simpleUrl, e);
            }
            return new FsDocument(simpleUrl, _targetFolder, (FsLibrary)_targetFolder.getLibrary());
        }

		public Document UpdateDocument(Document doc, Stream stream, string changeComment)
			{
			var simpleUrl = Path.Combine(new Uri(doc.getParent().getUrl()).LocalPath, doc.getName());

			using (var writeStream = File.Open(simpleUrl, FileMode.Create, FileAccess.Write))
			{
				FsUtil.CopyStream(stream, writeStream);
            }
            Folder folder = (Folder) doc.getParent();
            return new FsDocument(simpleUrl, folder, (FsLibrary) folder.getLibrary());
        }
    }
}
