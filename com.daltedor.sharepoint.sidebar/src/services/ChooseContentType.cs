/*
 * Decides which SharePoint content type each uploaded item receives, acting as an upload adapter
 * that is active only while the enhanced content-type dialog setting is off. onBeforeUpload skips
 * libraries that cannot edit metadata or have no content types; otherwise it calls
 * resolveContentType and either stores the result on the item or cancels the upload with an error
 * box. resolveContentType tries several sources in turn: the existing document's type when
 * overwriting (else the item's own type), a special type looked up for the library, the type
 * remembered from earlier items, and finally a user choice made on the UI thread or the library
 * default. _contentType and the special-type cache live on the instance, so a result found for one
 * item is reused for later items handled by the same adapter.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util.logging;
using ikvm.@internal;
using Obvaro.SDK;
using org.eclipse.jface.window;

namespace com.daltedor.sharepoint.sidebar.services
{
	public class ChooseContentType : UploadFilesAdapter
	{
		/// <summary>
		/// Backing field of the _uploadConfig property, filled once by the constructor.
		/// </summary>
		internal com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration _uploadConfigValue;

		private static Logger Log;

		/// <summary>
		/// Type chosen in the dialog or found by findDefault; once set, resolveContentType returns
		/// it for later items instead of asking again.
		/// </summary>
		protected internal ContentType _contentType;

		/// <summary>
		/// Cached result of getSpecialContentType for the library in _specialTypeLibUrl; the cached
		/// value may be null.
		/// </summary>
		protected internal ContentType _specialContentType;

		protected internal string _specialTypeLibUrl;

		/// <summary>
		/// Returns the special content type for the item's destination library, recomputed only
		/// when the library URL differs from the cached one. It first reads the text of the library
		/// document "mail.contenttype" and matches it as a type name. If that fails, it tries each
		/// name from DefaultContentTypeEmail in order, and the first match wins. For example, with
		/// the setting "Email|Message" and no such document, it tries "Email" and then "Message".
		/// </summary>
		[LineNumberTable(new byte[] { 159, 113, 98, 109, 116, 136, 109, 99, 99, 182, 159,
	4, 99, 183, 103, 105, 138, 111, 105, 159, 19, 99, 153, 99, 215, 111
	, 102, 50, 149 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual ContentType getSpecialContentType(IUploadItemData file)
		{
			ContentLibrary contentLibrary = 
				UploadFilesAdapter.getDestinationFolder(file).getLibrary();
			if (java.lang.String.instancehelper_equals(((ContentNode)contentLibrary).getUrl(), 
				   _specialTypeLibUrl))
			{
				return _specialContentType;
			}
			// The URL is recorded before the lookup, so a failed lookup is cached as null too, and
			// later items in the same library do not download the document again.
			_specialTypeLibUrl = ((ContentNode)contentLibrary).getUrl();
			Document document = null;
			string content = null;
			// split takes a regular expression, so the pipe is escaped to split on a literal '|'.
			string[] array = java.lang.String.instancehelper_split(
				((BaseConfigurationElement)com.daltedor.configurations.UploadConfiguration.DefaultContentTypeEmail).getValue()
				, "\\|");
			try
			{
				// A failure here is logged and not rethrown; document stays null and only the
				// configured names are tried.
				document = ((Folder)contentLibrary).getDocument("mail.contenttype");
			}
			catch (System.Exception t)
			{
				System.Exception ex = ByteCodeHelper.MapException<System.Exception>(t,
					(ByteCodeHelper.MapFlags)0);
				System.Exception ex2 = ex;
				Log.log(Level.SEVERE, "getSpecialContentType() - Unable to get document mail.contenttype"
					, ex2);
			}
			if (document != null)
			{
				string accessUrl = ((ContentNode)document).getAccessUrl();
				string tempFileName = JFileUtil.getTempFileName(accessUrl);
				try
				{
					SharepointServices.downloadFile(contentLibrary, accessUrl, tempFileName, -1L, 
						null);
					content = Utils.readFileText(tempFileName);
					new java.io.File(tempFileName).delete();
				}
				catch (IOException t2)
				{
					IOException ex3 = ByteCodeHelper.MapException<IOException>(t2,
						(ByteCodeHelper.MapFlags)1);
					IOException ex4 = ex3;
					Log.log(Level.INFO, "Unable to get default content type", (Throwable)
						ex4);
				}
				catch (ContentIOException t3)
				{
					ContentIOException ex5 = ByteCodeHelper.MapException<ContentIOException>(
						t3, (ByteCodeHelper.MapFlags)1);
					ContentIOException ex6 = ex5;
					Log.log(Level.INFO, "Unable to get default content type",
						ex6);
				}
			}
			// content is still null when the document is absent or its download failed, and
			// getContentType returns null for empty text.
			_specialContentType = getContentType(contentLibrary, content);
			for (int i = 0; _specialContentType == null && i < array.Length; i++)
			{
				_specialContentType = getContentType(contentLibrary, array[i]);
			}
			return _specialContentType;
		}

		/// <summary>
		/// Runs on the UI thread through JUIUtil.syncExec. On OK it writes the selected type into
		/// owner._contentType and returns true. On cancel it returns false and leaves _contentType
		/// unchanged.
		/// </summary>
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/RunnableWithResult<Ljava/lang/Boolean;>;")]
		[EnclosingMethod(null, "askContentType", "(Lcom.daltedor.contentlibrary.Folder;LObvaro.SDK.IUploadItemData;Z)Z")]
		internal class ContentTypeChooserTask : java.lang.Object, com.daltedor.common.RunnableWithResult
		{
			internal ChooseContentType owner;

			private Folder folder;

			[LineNumberTable(new byte[] { 159, 102, 130, 127, 3, 105, 114, 138 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual java.lang.Boolean run()
			{
				DocumentTypeChooser documentTypeChooser = new DocumentTypeChooser(owner.getUICtx()
					.getShell(), folder);
				if (documentTypeChooser.open() == Window.OK)
				{
					owner._contentType = documentTypeChooser.getSelectedType();
					return java.lang.Boolean.valueOf(true);
				}
				return java.lang.Boolean.valueOf(false);
			}

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 159 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ContentTypeChooserTask(ChooseContentType cct, Folder f)
			{
				owner = cct;
				folder = f;
			}

			[LineNumberTable(1)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			object com.daltedor.common.RunnableWithResult.run()
			{
				return run();
			}
		}

		private sealed class ClassCallerID : CallerID
		{
			internal ClassCallerID()
			{
			}
		}

		[SpecialName]
		private static CallerID callerID;

		/// <summary>
		/// The library's content-type list is requested before the dialog task is handed to
		/// syncExec, and its result is discarded. The return value reports whether the user
		/// confirmed the dialog.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 103, 130, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool askContentType(Folder folder, IUploadItemData item, bool isMulti)
		{
			folder.getLibrary().getContentTypes(null);
			return ((java.lang.Boolean)JUIUtil.syncExec(new ContentTypeChooserTask(this, folder)))
				.booleanValue();
		}

		/// <summary>
		/// Returns null only when the user cancels the dialog, which makes onBeforeUpload cancel
		/// the upload. The item must be an UploadFileData because of the cast below.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 124, 162, 104, 104, 104, 121, 109, 108, 105, 100, 136, 100, 118, 118,
	163, 125, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual ContentType resolveContentType(IUploadItemData item)
		{
			UploadFileData uploadFileData = (UploadFileData)(object)item;
			ContentType contentType = UploadFilesAdapter.getContentType(uploadFileData);
			Document document = UploadFilesAdapter.getDocument(uploadFileData);
			// Overwriting an existing document that has metadata keeps that document's type,
			// replacing whatever type the item carried.
			if (uploadFileData.OverwriteAction == OverwriteAction.OverwriteExisting && 
				document != null && ((ContentNode)document).getMetadata() != null)
			{
				contentType = ((ContentNode)document).getMetadata().getContentType();
			}
			if (contentType == null && uploadFileData.hasSpecialContentType())
			{
				contentType = getSpecialContentType(uploadFileData);
			}
			if (contentType == null)
			{
				contentType = _contentType;
			}
			if (contentType == null)
			{
				// Prompts only when both the configuration and the item allow it. Otherwise the
				// library default is stored in _contentType, so later items skip this lookup.
				if (_uploadConfig.getAskForContentType() && uploadFileData.ChooseContentType)
				{
					if (!askContentType(UploadFilesAdapter.getDestinationFolder(uploadFileData), 
						   (IUploadItemData)uploadFileData, base.IsMultiUpload))
					{
						return null;
					}
				}
				else
				{
					_contentType = findDefault(
						((ContentNode)UploadFilesAdapter.getDestinationFolder(uploadFileData))
						.getLibrary().getContentTypes(null));
				}
				// After a confirmed dialog this is the selected type; after findDefault it can
				// still be null if the library has only folder types.
				contentType = _contentType;
			}
			return contentType;
		}

		/// <summary>
		/// Ignores folder types and returns the first type marked default, else the first
		/// non-folder type, else null. Examples: [Folder, Item, Document(default)] gives Document,
		/// and [Folder, Item] gives Item.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 127, 98, 99, 111, 106, 99, 106, 100, 100, 228, 58,
	233, 72 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static ContentType findDefault(ContentType[] contentTypes)
		{
			ContentType contentType = null;
			ContentType[] array = contentTypes;
			foreach (ContentType val in array)
			{
				if (val.isFolder())
				{
					continue;
				}
				if (val.isDefault())
				{
					return val;
				}
				if (contentType == null)
				{
					contentType = val;
				}
			}
			return contentType;
		}

		/// <summary>
		/// Matches typeName against the library's type names without regard to case. An empty or
		/// null name returns null without querying the library, and an unmatched name is logged at
		/// fine level.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 99, 98, 108, 105, 111, 112, 4, 201, 159, 0 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual ContentType getContentType(ContentLibrary lib, string typeName)
		{
			if (JTextUtil.notEmpty(typeName))
			{
				ContentType[] contentTypes = lib.getContentTypes(null);
				ContentType[] array = contentTypes;
				foreach (ContentType val in array)
				{
					if (java.lang.String.instancehelper_equalsIgnoreCase(val.getName(), typeName))
					{
						return val;
					}
				}
				Log.fine(JTextUtil.format("Special content type {0} does not exist in SharePoint"
					, new object[1] { typeName }));
			}
			return null;
		}

		[LineNumberTable(new byte[] { 159, 131, 162, 26 })]
		static ChooseContentType()
		{
			Log = Logger.getLogger(ClassLiteral<ChooseContentType>.Value.getName(), 
				getCallerID());
		}

		[LineNumberTable(new byte[] { 159, 131, 98, 233, 71, 241, 57 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChooseContentType()
			: base()
		{
			_uploadConfig = ExtensionsHelper.getConfigurationProvider().getUploadConfiguration();
		}

		/// <summary>
		/// Reads the setting through the static getUploadConfiguration call rather than the
		/// _uploadConfig field.
		/// </summary>
		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isEnabled()
		{
			return !com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration.getUploadConfiguration()
				.getEnhanceContentTypeDialog();
		}

		[LineNumberTable(new byte[] { 159, 118, 162, 109, 123, 135, 105, 100, 127, 1, 167, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override UploadAction onBeforeUpload(IUploadItemData item)
		{
			ContentLibrary library = UploadFilesAdapter.getDestinationFolder(item).getLibrary();
			// Such libraries get the upload continued with no content type set on the item.
			if (JTextUtil.isFalse((IPropertiesBase)library, "library.SupportsMetadataEditing") || 
				JColl.isNullOrEmpty(library.getContentTypes()))
			{
				return UploadAction.Continue;
			}
			ContentType contentType = resolveContentType(item);
			if (contentType == null)
			{
				// A null type here means the user cancelled the chooser, so the item is cancelled
				// after the error message.
				JUIUtil.openErrorMessageBox(
					BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName()
					, SideBarMessages.FailedToUploadMessage, getViewPart().getDialogsShell());
				return UploadAction.Cancel;
			}
			UploadFilesAdapter.setContentType(item, contentType);
			return UploadAction.Continue;
		}

		[LineNumberTable(113)]
		public override int getPriority()
		{
			return 200;
		}

		/// <summary>
		/// Set only by the constructor through the private setter.
		/// </summary>
		protected internal com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration _uploadConfig
		{
			[HideFromJava]
			get
			{
				return _uploadConfigValue;
			}
			[HideFromJava]
			private set
			{
				_uploadConfigValue = value;
			}
		}

		/// <summary>
		/// Creates the single ClassCallerID on first use; the static constructor calls this to
		/// obtain the logger.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new ClassCallerID();
			}
			return callerID;
		}
	}
}
