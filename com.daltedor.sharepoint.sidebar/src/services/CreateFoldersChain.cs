/*
 * Before each upload, recreates the dragged folder hierarchy under the item's destination folder
 * and redirects the item into its deepest folder. onBeforeUpload reads a backslash-separated
 * folder name from the item's file provider. It walks the segments one by one, resolving each
 * child of the current destination from a per-instance cache, an existing library folder or a
 * newly created folder, and moving the destination down to it. The cache outlives each call, so
 * later items from the same drag reuse folders already resolved. A folder creation that returns
 * null restores the original destination and cancels the upload; creation exceptions are logged
 * and propagated.
 */
namespace com.daltedor.sharepoint.sidebar.services
{
	using global::System;
	using global::com.daltedor.common;
	using global::com.daltedor.contentlibrary;
	using global::com.daltedor.sharepoint.sidebar.plugins;
	using global::com.daltedor.utils;
	using global::Obvaro.SDK;
	using global::IKVM.Attributes;
	using global::java.lang;
	using global::java.util;
	using global::java.util.logging;
	using global::System.Runtime.CompilerServices;
	
	public class CreateFoldersChain : global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.AlwaysEnabled
	{
		private static global::java.util.logging.Logger Log;
		/// <summary>
		/// Maps raw segment paths (current destination path, "/", segment as given) to resolved
		/// folders. It lives as long as the instance, so it is shared by every item this chain
		/// handles and is never cleared here.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/contentlibrary/Folder;>;")]
		private global::java.util.Map _folders;
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerID;
		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ClassInitialize()
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 130, 26 })]
		static CreateFoldersChain()
		{
			// The logger is created once for the type, using the caller identity from GetCallerID.
			CreateFoldersChain.Log = Logger.getLogger(typeof(global::com.daltedor.sharepoint.sidebar.services.CreateFoldersChain).FullName, CreateFoldersChain.GetCallerID());
		}


        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 66, 201, 236, 60 })]
		public CreateFoldersChain()
			: base()
		{
			this._folders = new global::java.util.HashMap();
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 66, 115, 135, 99, 131, 104, 104, 131, 131, 159, 6, 98, 159, 21, 105, 167, 179, 105, 200, 122, 127, 18, 191, 15, 116, 100, 104, 198, 110, 107, 100, 104, 112, 230, 69, 105, 100, 106, 148, 127, 1, 106, 101, 101, 106, 101, 227, 58, 237, 75, 110, 100, 104, 178, 127, 17, 104, 191, 9, 99, 127, 9, 106, 120, 54, 131, 144, 232, 3, 241, 160, 64 })]
		public override global::Obvaro.SDK.UploadAction onBeforeUpload(global::Obvaro.SDK.IUploadItemData item)
		{
			// A destination folder flagged with "folder.NoFolderCreation" skips the whole
			// hierarchy step, and the item uploads where it already points.
			if (global::com.daltedor.common.JTextUtil.isTrue(global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(item), "folder.NoFolderCreation"))
			{
				return global::Obvaro.SDK.UploadAction.Continue;
			}
			global::com.daltedor.contentlibrary.Folder folder = null;
			global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData fileData = null;
			// The cast assumes every item passed in is an UploadFileData; any other implementation
			// throws InvalidCastException here.
			fileData = (global::com.daltedor.sharepoint.sidebar.plugins.UploadFileData)item;
			// Keeps the starting destination so it can be restored if a folder cannot be created.
			folder = global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(fileData);
			global::com.daltedor.contentlibrary.Folder subFolder = null;
			string dragFolderName = null;
			try
			{
				// A provider failure leaves dragFolderName null, so the item goes to the original
				// destination unchanged.
				dragFolderName = fileData.getFileProvider(global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(fileData).getLibrary()).getDragFolderName();
			}
			catch (global::com.daltedor.sharepoint.sidebar.plugins.FileProviderFailedException)
			{
				CreateFoldersChain.Log.log(global::java.util.logging.Level.SEVERE, new global::java.lang.StringBuilder().append("Getting file provider for item '").append(item.DestinationName).append("' failed.").toString());
			}
			if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(dragFolderName))
			{
				return global::Obvaro.SDK.UploadAction.Continue;
			}
			// The second argument is a regular expression matching one literal backslash, so "A\B"
			// yields the segments "A" and "B". The destination is re-read inside the loop, so each
			// segment is resolved beneath the folder chosen for the previous one.
			string[] strArray = global::java.lang.String.instancehelper_split(global::java.lang.String.instancehelper_trim(dragFolderName), "\\\\");
			for (int i = 0; i < strArray.Length; i++)
			{
				string legalName = strArray[i];
				// The library's legal form of the segment is used to look up and create the
				// folder. rawPath keeps the segment as given and serves only as the cache key.
				legalName = global::java.lang.String.instancehelper_trim(global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(fileData).getLibrary().createLegalFolderName(legalName));
				string rawPath = global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(fileData).getPath() + "/" + strArray[i];
				string legalPath = global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(fileData).getPath() + "/" + legalName;
				// On a cache hit the destination moves to the known folder without asking the
				// library.
				subFolder = (global::com.daltedor.contentlibrary.Folder)this._folders.get(rawPath);
				if (subFolder != null)
				{
					global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.setDestinationFolder(fileData, subFolder);
					continue;
				}
				global::com.daltedor.contentlibrary.ContentLibrary library = global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(fileData).getLibrary();
				// An existing folder at the legal path is reused and cached, so the next item with
				// the same segment takes the cache path.
				subFolder = library.getFolder(legalPath);
				if (subFolder != null)
				{
					global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.setDestinationFolder(fileData, subFolder);
					this._folders.put(rawPath, subFolder);
					continue;
				}
				try
				{
					global::com.daltedor.contentlibrary.Folder parentFolder = global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.getDestinationFolder(fileData);
					global::com.daltedor.contentlibrary.ContentType contentType = null;
					// A parent with metadata passes its own content type on to the new folder;
					// otherwise the library's folder content types are scanned.
					if (parentFolder.getMetadata() != null)
					{
						contentType = parentFolder.getMetadata().getContentType();
					}
					else
					{
						global::com.daltedor.contentlibrary.ContentType[] contentTypes = parentFolder.getLibrary().getContentTypes(null);
						int count = contentTypes.Length;
						int i2;
						global::com.daltedor.contentlibrary.ContentType contentType2;
						for (i2 = 0; i2 < count; i2++)
						{
							contentType2 = contentTypes[i2];
							// The first folder type found is the fallback. A default folder type
							// replaces it and ends the scan. With no folder types, contentType
							// stays null and is passed as null.
							if (contentType2.isFolder())
							{
								if (contentType == null)
								{
									contentType = contentType2;
								}
								if (contentType2.isDefault())
								{
									contentType = contentType2;
									break;
								}
							}
						}
					}
					subFolder = parentFolder.createFolder(legalName, contentType, null);
					if (subFolder != null)
					{
						global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.setDestinationFolder(fileData, subFolder);
						this._folders.put(rawPath, subFolder);
						continue;
					}
					// Reached when createFolder returns null. The item is pointed back at its
					// original destination before the upload is cancelled, so folders created for
					// earlier segments stay cached but the item is not left inside them.
					CreateFoldersChain.Log.log(global::java.util.logging.Level.SEVERE, new global::java.lang.StringBuilder().append("Folder ").append(legalPath).append(" was not created!").toString());
					global::com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter.setDestinationFolder(fileData, folder);
					return global::Obvaro.SDK.UploadAction.Cancel;
				}
				catch (global::System.Exception exception)
				{
					CreateFoldersChain.Log.log(global::java.util.logging.Level.SEVERE, new global::java.lang.StringBuilder().append("Caught exception while creating folder ").append(legalPath).toString(), exception);
					// Application exceptions become an UploadOperationFailedException naming the
					// failing folder. It carries the exception's own message or, when that is
					// empty, the FolderUploadIncomplete text formatted with the folder name. Other
					// exceptions are handed to Utils.rethrow.
					if (global::com.daltedor.utils.ExceptionUtils.isApplicationException(exception))
					{
						string errorMessage = (!global::com.daltedor.common.JTextUtil.notEmpty(global::java.lang.Throwable.instancehelper_getMessage(exception))) ? global::com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.FolderUploadIncomplete, legalName) : global::java.lang.Throwable.instancehelper_getMessage(exception);
						throw new global::com.daltedor.sharepoint.sidebar.services.UploadOperationFailedException(errorMessage, legalName);
					}
					global::com.daltedor.utils.Utils.rethrow(exception);
				}
			}
			// All segments are resolved, so the item continues with its destination set to the
			// deepest folder.
			return global::Obvaro.SDK.UploadAction.Continue;
		}

		internal static global::ikvm.@internal.CallerID GetCallerID()
		{
			// Lazily creates a single CallerIDImpl on the first request and returns the same
			// object afterwards.
			if (CreateFoldersChain.callerID == null)
			{
				CreateFoldersChain.callerID = new CreateFoldersChain.CallerIDImpl();
			}
			return CreateFoldersChain.callerID;
		}

		private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
