using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using java.io;
using java.util;

namespace com.daltedor.sharepoint.sidebar.operations
{
	/// <summary>
	/// Uploads local folder trees: the folders are created under the target (existing ones are
	/// reused) and the files of the upload are uploaded, those of a dropped folder into its new
	/// folder (CreateFoldersChain); a folder given alone has its files listed here.
	/// </summary>
	public class FolderUploadOperation : ExtendedFilesUploadOperation
	{
		private readonly List _folders;

		/// <param name="folders">absolute paths of the folders, each tree's root before its subfolders</param>
		public FolderUploadOperation(SideBarViewPart sidebar, ViewItem target, List files, List folders, bool suppressNavigationOnUpload)
			: base(sidebar, target, new ArrayList(files), false, true, false, suppressNavigationOnUpload, 0L, null)
		{
			_folders = folders;
		}

		/// <summary>
		/// Uploads one local folder with its whole tree. The secondary drop action's item (if any) is
		/// selected again once the upload is done.
		/// </summary>
		public FolderUploadOperation(SideBarViewPart sidebar, ViewItem target, string folder, bool suppressNavigationOnUpload, long outlookContext, ISecondaryDragDropAction secondaryAction)
			: base(sidebar, target, new ArrayList(), false, true, false, suppressNavigationOnUpload, outlookContext, secondaryAction == null ? null : secondaryAction.getItem())
		{
			_folders = new ArrayList();
			addTree(new File(folder), _folders);
		}

		/// <summary>Adds the folder's path and then, depth first, those of all its subfolders.</summary>
		private static void addTree(File folder, List paths)
		{
			paths.add(folder.getAbsolutePath());
			File[] children = folder.listFiles();
			if (children != null)
			{
				foreach (File child in children)
				{
					if (child.isDirectory())
					{
						addTree(child, paths);
					}
				}
			}
		}

		protected internal override void run()
		{
			RecursiveFoldersCreator creator = new RecursiveFoldersCreator((Folder)getTargetLocation().getContentNode());
			bool listFiles = _filesToUpload.isEmpty();
			for (Iterator it = _folders.iterator(); it.hasNext(); )
			{
				string path = (string)it.next();
				Folder folder = creator.create(path);
				ArrayList filePaths = new ArrayList();
				File[] children = new File(path).listFiles();
				if (children != null)
				{
					foreach (File child in children)
					{
						if (child.isFile())
						{
							filePaths.add(child.getAbsolutePath());
						}
					}
				}
				if (listFiles && filePaths.size() > 0)
				{
					ViewItem location = getTargetLocation().createViewItem(folder);
					_filesToUpload.addAll(UploadFileData.createUploadFileData((string[])filePaths.toArray(new string[0]), location, Obvaro.SDK.UploadMethod.DragDropFolder));
				}
			}
			base.run();
		}

		/// <summary>
		/// Creates the SharePoint folders for local folder paths given parents first: a path whose
		/// parent was not given becomes a folder directly under the target.
		/// </summary>
		public class RecursiveFoldersCreator : java.lang.Object
		{
			private readonly Folder _target;

			private readonly Map _created = new HashMap();

			public RecursiveFoldersCreator(Folder target)
			{
				_target = target;
			}

			public virtual Folder create(string path)
			{
				File file = new File(path);
				Folder parent = (Folder)_created.get(file.getParent());
				if (parent == null)
				{
					parent = _target;
				}
				string name = JTextUtil.trim(parent.getLibrary().createLegalFolderName(file.getName()), " ");
				Folder folder = parent.getLibrary().getFolder(parent.getPath() + "/" + name);
				if (folder == null)
				{
					folder = parent.createFolder(name, null, null);
				}
				_created.put(path, folder);
				return folder;
			}

			/// <summary>
			/// Whether folders created by an upload may be shared with external users.
			/// </summary>
			[System.Serializable]
			public sealed class AllowShareExternalStatus : java.lang.Enum
			{
				public static readonly AllowShareExternalStatus NotSupported = new AllowShareExternalStatus("NotSupported", 0);

				private AllowShareExternalStatus(string name, int ordinal)
					: base(name, ordinal)
				{
				}
			}

			/// <summary>
			/// What a resource provider answers before new folders are created.
			/// </summary>
			public class RecursiveFoldersUploadData : java.lang.Object
			{
				private readonly AllowShareExternalStatus _allowShareExternal;

				private readonly bool _shareExternal;

				public RecursiveFoldersUploadData(AllowShareExternalStatus allowShareExternal, bool shareExternal)
				{
					_allowShareExternal = allowShareExternal;
					_shareExternal = shareExternal;
				}
			}
		}
	}
}
