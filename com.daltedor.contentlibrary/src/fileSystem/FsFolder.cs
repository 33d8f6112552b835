/*
 * Exposes a disk directory as a library folder, creating new FsFolder and FsDocument wrappers from
 * the current directory contents on each call instead of caching them. Lookups combine the folder
 * URL with a child name and check the disk for a file first, then a directory. Child listings and
 * modification queries recurse through getFolders when asked. Name creation replaces invalid
 * characters and shortens names to fit a 256-character path limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.utils;
using System.Linq;
using com.daltedor.contentlibrary.syncOffline.storage;
using com.daltedor.social;
using System.IO.IsolatedStorage;

namespace com.daltedor.contentlibrary.fileSystem
{
	public class FsFolder : FsPathNode, Folder
	{
		public FsFolder(string path, Folder parent, FsLibrary library) : base(path, parent, library)
		{
		}

		public Folder[] getFolders() {
			// Each subdirectory becomes a new FsFolder whose parent is this folder; unlike
			// getDocuments, no visibility filter is applied.
			var folders = Directory.GetDirectories(_path.PathWithoutSchema);
			Folder[] res = new Folder[folders.Length];
			for (int i = 0; i < folders.Length; i++)
				res[i] = new FsFolder(folders[i], this, this._library);
			return res;
		}

		public Document[] getDocuments() {
			var fileInfo = new DirectoryInfo(_path.PathWithoutSchema);
			var files= fileInfo.GetFiles();
			List<Document> res= new List<Document>();
			// Files rejected by isVisible are left out.
			foreach (var file in files)
                if (isVisible(file))
				    res.Add(new FsDocument(file.FullName, this, this._library));
			return res.ToArray();
		}

		public Document getDocument(string docName) {
			// Returns null when no file exists at the combined path, including when a directory of
			// that name exists there.
			var path = new FsPath(FsUtil.CombinePath(this.getUrl(), docName)).PathWithoutSchema;
			if (File.Exists(path))
				return new FsDocument(path, this, this._library);
			return null;
		}

		public String createLegalName(String filename)
		{
			return createLegalName(this, filename);
		}

		public String createLegalFolderName(String name)
		{
			return createLegalName(this, name);
		}

		private static String createLegalName(Folder folder, String filename)
		{
			char[] charachters= Path.GetInvalidFileNameChars();
			filename= RemoveInvalidChars(filename);
			var ext= Utils.GetExtension(filename);
			ext= ext??string.Empty;
			var fileNameNoExtension= Path.GetFileNameWithoutExtension(filename);
			// Each pass keeps the leading characters of the whole name and re-appends the
			// extension, so at least one character is removed per pass. For example, "report.txt"
			// (10 characters, ext ".txt") keeps min(6, 252) - 1 = 5 characters and becomes
			// "repor.txt". The loop stops once the combined path is at most 256 characters or keep
			// drops below zero.
			while (Path.Combine(folder.getPath(), filename).Length>256 && filename.NotEmpty()) {
				int keep= Math.Min(filename.Length-ext.Length, 256-ext.Length)-1;
				if (keep<0) break;
				filename= filename.Substring(0, keep)+ext;
			}
			filename= filename??string.Empty;
			// If trimming could not make the path fit, the name is rejected with an exception.
			if (Path.Combine(folder.getPath(), filename).Length>256) {
				throw new ContentLibraryException("The file name is too long for the current File System constraints");
			}
			return filename;
		}

		private static String RemoveInvalidChars(String filename) {
			char[] res = Path.GetInvalidFileNameChars();
			// Every invalid file-name character becomes a space, so the name keeps its length.
			foreach (char c in res)
				filename = filename.Replace(c, ' ');
			return filename;
		}

		public Folder getRefreshedFolder() {
			// Returns the same instance, since listings are read from disk on every call anyway.
			return this;
		}

		public Folder getSubFolder(String folderName) {
			var path = new FsPath(FsUtil.CombinePath(this.getUrl(), folderName)).PathWithoutSchema;
			if (Directory.Exists(path))
				return new FsFolder(path, this, this._library);
			return null;
		}

		public ContentNode getContentNode(String nodeName) {
			var folderPath = this.getUrl();
			var path = new FsPath(FsUtil.CombinePath(folderPath, nodeName)).PathWithoutSchema;
			// A file takes precedence over a directory at the same path; returns null when neither
			// exists.
			if (File.Exists(path))
				return new FsDocument(path, this, this._library);
			if (Directory.Exists(path))
				return new FsFolder(path, this, this._library);
			return null;
		}
		public ContentNode[] getContentNodes(String fileName, Boolean checkUploadConflicts) {
			// Wraps the single result of looking the name up; the upload-conflict flag is not
			// used.
			return FolderHelper.toArray(this.getContentNode(fileName));
		}

		public ContentType[] getAllowedContentTypes(ContentTaskProgress monitor) {
			return _library.getContentTypes(monitor);
		}

		public Folder createFolder(String folderName, ContentType contentType,IPropertiesBase createOptions) 
		{
            
			try {
				var path = FsUtil.CombinePath(_path.PathWithoutSchema, folderName);
                
				// An existing directory is reused rather than treated as an error, and any failure
				// is rethrown as ContentLibraryException.
				if (!Directory.Exists(path))
					Directory.CreateDirectory(path);
				return new FsFolder(path, this, this._library);
			}
			catch (Exception e) {
				throw new ContentLibraryException(e);
			}
		}

		public ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor) {
            List<ContentNode> nodes = new List<ContentNode>();

            Folder[] folders = getFolders();
            nodes.AddRange(folders);            
            nodes.AddRange(getDocuments());
            // For the two recursive views, each subfolder's children are appended after this
            // folder's own folders and documents, so direct children come first, then descendants
            // subfolder by subfolder.
            if (args!=null && (args.getViewId()==SPLibraryViewScope.Recursive.ToString() || args.getViewId()==SPLibraryViewScope.RecursiveAll.ToString())) {
                foreach (var folder in folders) 
                    nodes.AddRange(folder.getChildren(args, refresh, monitor).getUpdatedNodes());
            }
            return new AllChildren(nodes.ToArray());
        }

        public override void accept(ContentNodeVisitor visitor)
		{
			visitor.visitFolder(this);
		}

		/// <summary>
		/// Documents written within rangeInDays (no limit when zero or less), newest first, at most
		/// maxNum. Disk folders keep no change token, so each call lists from scratch.
		/// </summary>
		public ListModifications getLastModifications(int maxNum, string token, int rangeInDays, bool recursive) {
			// With rangeInDays 7, files written at or after this moment seven days ago qualify;
			// zero or less uses DateTime.MinValue, which lets every file through.
			var since = rangeInDays > 0 ? DateTime.Now.AddDays(-rangeInDays) : DateTime.MinValue;
			var changes = new List<DocumentChange>();
			collectModifications(since, recursive, changes);
			// Sorts by change date in descending order, then trims the tail so only the maxNum
			// newest entries remain.
			changes.Sort((a, b) => ((DateTime)b.getChangeDate()).CompareTo((DateTime)a.getChangeDate()));
			if (changes.Count > maxNum)
				changes.RemoveRange(maxNum, changes.Count - maxNum);
			return new ListModifications(changes.ToArray(), null, rangeInDays);
		}

		private void collectModifications(DateTime since, bool recursive, List<DocumentChange> changes) {
			foreach (var file in new DirectoryInfo(_path.PathWithoutSchema).GetFiles())
				if (isVisible(file) && file.LastWriteTime >= since)
					changes.Add(new DocumentChange(new FsDocument(file.FullName, this, _library), DocumentChangeType.Modified, file.LastWriteTime));
			if (recursive)
				foreach (FsFolder folder in getFolders())
					folder.collectModifications(since, true, changes);
		}

		/// <summary>
		/// Disk folders have no approval or document links.
		/// </summary>
		public bool approveReject(ApprovalStatus approveStatus, string comment) {
			return false;
		}

		public Document createDocumentLink(string docLinkName, string linkDescription, string linkUrl, string parentPath, ContentType contentType) {
			throw new NotSupportedException("FsFolder.createDocumentLink");
		}

	}

}
