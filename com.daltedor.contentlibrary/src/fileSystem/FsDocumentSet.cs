/*
 * Treats a disk directory as a document set: it keeps all FsFolder behaviour, is dispatched to
 * visitDocumentSet, and returns its path URL whatever the flag.
 */
using System;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.fileSystem
{
	public class FsDocumentSet : FsFolder, DocumentSet
	{
		public FsDocumentSet(String path, Folder parent, FsLibrary library)
		: base(path, parent, library)
		{
		}

		public String getAccessUrl(Boolean useDcoumentId)
		{
			return _path.PathUrl;
		}

		public override void accept(ContentNodeVisitor visitor)
		{
			visitor.visitDocumentSet(this);
		}
	}
}
