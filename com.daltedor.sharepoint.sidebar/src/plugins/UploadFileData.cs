/*
 * Wraps a file source from a file provider as an upload item: the display name is cleaned into a
 * destination name, and properties are reached through the base class's indexer. The static
 * factories first offer each provider to the registered extension upload-data providers and fall
 * back to a single plain item when none of them answers. The array overload also picks the
 * overwrite action for each file by comparing its source location with the target. The instance
 * owns its file provider and releases it on the first dispose call.
 */
using System;
using IKVM.Attributes;
using ikvm.runtime;
using java.lang;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.plugins
{
	public class UploadFileData : Obvaro.SDK.UploadItemData, Obvaro.SDK.IUploadFileData, com.daltedor.utils.IPropertiesBase, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable
	{
		
		/// <summary>
		/// Named after the Java class name of this type in the static constructor; used to report
		/// failures from extension providers.
		/// </summary>
		private static Logger Log;

		/// <summary>
		/// Source of the file content. The constructor sets it, set_LocalPath replaces it, and
		/// disposal releases it.
		/// </summary>
		protected internal com.daltedor.common.DnDFileProvider _fileProvider;

		protected internal string _originalName;

		private bool _afterUpload;

		/// <summary>
		/// Java view of the base Fields map, captured once in the constructor.
		/// </summary>
		protected internal Map _fields;

		private long _outlookContext;

		private bool _isDisposed;

		/// <summary>
		/// Each explicit SDK member here only forwards to the base class member of the same name.
		/// </summary>
		Obvaro.SDK.IUploadItemContentLibraryData Obvaro.SDK.IUploadItemData.ContentLibraryData => base.ContentLibraryData;

        Obvaro.SDK.IWrappedMap Obvaro.SDK.IUploadItemData.Fields => base.Fields;

        bool Obvaro.SDK.IUploadItemData.IsUploaded { get => base.IsUploaded; set => base.IsUploaded = value; }

		Obvaro.SDK.OverwriteAction Obvaro.SDK.IUploadItemData.OverwriteAction { get => base.OverwriteAction; set => base.OverwriteAction = value; }
		string Obvaro.SDK.IUploadItemData.DestinationName { get => base.DestinationName; set => base.DestinationName = value; }
        bool Obvaro.SDK.IUploadItemData.ChooseContentType { get => base.ChooseContentType; set => base.ChooseContentType = value; }

		com.daltedor.utils.IProperties Obvaro.SDK.IUploadItemData.Properties => base.Properties;

		Obvaro.SDK.UploadMethod Obvaro.SDK.IUploadItemData.UploadMethod { get => base.UploadMethod; set => base.UploadMethod = value; }

		string Obvaro.SDK.IUploadItemData.this[string a] { get => base[a]; set => base[a] = value; }

		private static string getFileName(string fullUrl)
		{
			if (fullUrl == null)
			{
				return fullUrl;
			}
			string fileName = fullUrl.Substring(fullUrl.LastIndexOf('\\') + 1);
			// LastIndexOf returns -1 when there is no backslash, so Substring(0) keeps the whole
			// string and the unchanged length sends it to the slash check.
			if (fileName.Length == fullUrl.Length)
			{
				fileName = fullUrl.Substring(fullUrl.LastIndexOf('/') + 1);
			}
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < fileName.Length; i++)
			{
				if (fileName[i] < ' ')
				{
					stringBuilder.append(' ');
				}
				else
				{
					stringBuilder.append(fileName[i]);
				}
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// The raw provider name is kept in _originalName for the Outlook lookup, while
		/// DestinationName gets the cleaned short name.
		/// </summary>
		public UploadFileData(com.daltedor.common.DnDFileProvider provider, Obvaro.SDK.OverwriteAction overwriteAction, Obvaro.SDK.UploadMethod uploadeMethod)
		{
			base.ChooseContentType = true;
			OverwriteAction = overwriteAction;
			ContentLibraryData = new UploadItemContentLibraryData(this);
			_fields = ((Obvaro.SDK.IWrappedMap)Fields).GetJavaWrappedMap();
			_fileProvider = provider;
			_originalName = provider.fileName;
			DestinationName = getFileName(provider.fileName);
			UploadMethod = uploadeMethod;
		}

		/// <summary>
		/// Uploads a file on disk under the given name; with removeSource the file is deleted when the data is disposed.
		/// </summary>
		public UploadFileData(java.io.File file, string name, bool removeSource, Obvaro.SDK.OverwriteAction overwriteAction, Obvaro.SDK.UploadMethod uploadMethod)
			: this(com.daltedor.common.DnDFileProvider.createFromFile(file, name, "", removeSource), overwriteAction, uploadMethod)
		{
		}

		static UploadFileData()
		{
			string name = Util.getClassFromTypeHandle(typeof(UploadFileData).TypeHandle).getName();
            Log = Logger.getLogger(name);
		}

		/// <summary>
		/// Override point for subclasses. dispose calls it at most once.
		/// </summary>
		protected internal virtual void disposeInternal()
		{
			com.daltedor.common.JUIUtil.safeDispose(_fileProvider);
		}

		/// <summary>
		/// Returns null for a null provider. Otherwise this always returns a list, either from an
		/// extension or as a fallback of one plain item.
		/// </summary>
		public static List createUploadFileData(com.daltedor.common.DnDFileProvider dndProvider, Obvaro.SDK.OverwriteAction overwriteAction, com.daltedor.sharepoint.view.ViewItem target, Obvaro.SDK.UploadMethod uploadMethod)
		{
			if (dndProvider == null)
			{
				return null;
			}
			com.daltedor.sharepoint.sidebar.extensions.IFileUploadDataProvider[] uploadDataProviders = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getUploadDataProviders();
			if (uploadDataProviders != null)
			{
				com.daltedor.sharepoint.sidebar.extensions.IFileUploadDataProvider[] array = uploadDataProviders;
				int count = array.Length;
				for (int i = 0; i < count; i++)
				{
					com.daltedor.sharepoint.sidebar.extensions.IFileUploadDataProvider iFileUploadDataProvider = array[i];
					try
					{
						// The first provider that returns a non-null list wins, even if that list
						// is empty. Later providers are not asked.
						List list = iFileUploadDataProvider.createFilesUploadData(dndProvider, target, uploadMethod);
						if (list != null)
						{
							if (list.size() > 0)
							{
								Iterator iterator = list.iterator();
								while (iterator.hasNext())
								{
									Obvaro.SDK.IUploadItemData iUploadItemData = (Obvaro.SDK.IUploadItemData)iterator.next();
									// Items made by an extension get the caller's overwrite action
									// and upload method, replacing whatever the extension set.
									iUploadItemData.OverwriteAction = overwriteAction;
									iUploadItemData.UploadMethod = uploadMethod;
								}
							}
							List result = list;
							return result;
						}
					}
					catch (System.Exception e)
					{
						// A failing provider is logged at SEVERE and the loop moves on to the next
						// one, so one broken extension does not block the upload.
						Log.log(Level.SEVERE, com.daltedor.common.JTextUtil.format("Failed to create upload data with provider {0}", new object[]
						{
							Util.getClassFromObject(iFileUploadDataProvider).getName()
						}), e);
					}
				}
			}
			List list2 = new ArrayList(1);
			list2.add(new UploadFileData(dndProvider, overwriteAction, uploadMethod));
			return list2;
		}

		/// <summary>
		/// Results for all providers are joined in input order. A null array returns null.
		/// </summary>
		public static List createUploadFileData(com.daltedor.common.DnDFileProvider[] dndProviders, com.daltedor.sharepoint.view.ViewItem target, Obvaro.SDK.UploadMethod uploadMethod)
		{
			if (dndProviders == null)
			{
				return null;
			}
			ArrayList arrayList = new ArrayList();
			com.daltedor.common.DnDFileProvider[] array = dndProviders;
			int count = array.Length;
			for (int i = 0; i < count; i++)
			{
				com.daltedor.common.DnDFileProvider dndProvider = array[i];
				Obvaro.SDK.OverwriteAction overwriteAction = Obvaro.SDK.OverwriteAction.Choose;
				// A source whose internal data reports the same location as the target's content
				// node gets CreateNew instead of Choose.
				if (dndProvider.internalData != null && dndProvider.internalData.isSameLocation(target.getContentNode()))
				{
					overwriteAction = Obvaro.SDK.OverwriteAction.CreateNew;
				}
				arrayList.addAll(createUploadFileData(dndProvider, overwriteAction, target, uploadMethod));
			}
			return arrayList;
		}

		public virtual void setString(string key, string value)
		{
			this[key] = value;
		}

		public virtual bool markItemAsSavedWithObvaro(bool attachmentsOnly)
		{
			// The conditions short-circuit, so the Outlook query is sent only when a connector
			// exists and MarkParentOfAttachment is enabled. The reply must pass JTextUtil.isTrue.
			if (com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector() != null && com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getEmailConfiguration().MarkParentOfAttachment && com.daltedor.common.JTextUtil.isTrue(com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().sendToOutlook("ActiveOutlookWindowHasAttachment", new object[]
			{
				_originalName
			})))
			{
				return true;
			}
			return false;
		}

		public virtual bool deleteItemAfterDnD()
		{
			return false;
		}

		public virtual string getString(string key)
		{
			return this[key];
		}

		public static List createUploadFileData(string[] filePaths, com.daltedor.sharepoint.view.ViewItem target, Obvaro.SDK.UploadMethod uploadMethod)
		{
			return createUploadFileData(com.daltedor.common.DnDFileProvider.fileListToDnDFileList(filePaths), target, uploadMethod);
		}

		public virtual Obvaro.SDK.IUploadOperationHandler[] getAdditionalHandlers()
		{
			return new Obvaro.SDK.IUploadOperationHandler[0];
		}

		[Throws(new[]
		{
			"com.daltedor.sharepoint.sidebar.plugins.FileProviderFailedException"
		})]
		public virtual com.daltedor.common.DnDFileProvider getFileProvider(com.daltedor.contentlibrary.ContentLibrary lib)
		{
			return _fileProvider;
		}

		/// <summary>
		/// Reads the property through the indexer and interprets the text with JTextUtil.isTrue.
		/// </summary>
		public virtual bool isTrue(string prop)
		{
			return com.daltedor.common.JTextUtil.isTrue(getString(prop));
		}

		public virtual com.daltedor.common.InternalDnDData getProviderInternalData()
		{
			return _fileProvider.internalData;
		}

		public virtual bool hasSpecialContentType()
		{
			return false;
		}

		public virtual bool needContentTemplateForUpload()
		{
			return false;
		}

		// The SDK interface takes the path as a property.
		string Obvaro.SDK.IUploadFileData.LocalPath => get_LocalPath();

		public virtual string get_LocalPath()
		{
			// With no provider there is no path, so callers must handle null.
			if (_fileProvider == null)
			{
				return null;
			}
			return _fileProvider.getFullPath();
		}

		public virtual void set_LocalPath(string localPath)
		{
			// Replaces the provider. The old one is disposed once the new one exists.
			com.daltedor.common.DnDFileProvider oldProvider = _fileProvider;
			// Only the content source changes. _originalName and DestinationName keep the values
			// set at construction.
			_fileProvider = com.daltedor.common.DnDFileProvider.createFromFile(localPath, "", "");
			com.daltedor.common.JUIUtil.safeDispose(oldProvider);
		}

		public virtual void dispose()
		{
			// Setting the flag under the lock makes only the first caller pass on to
			// disposeInternal, which runs outside the lock. Later calls return at once.
			lock (this)
			{
				if (!_isDisposed)
				{
					_isDisposed = true;
				}
				else
				{
					return;
				}
			}
			disposeInternal();
		}

		public virtual bool isDisposed()
		{
			// Read without the lock, so it may lag behind a dispose running on another thread.
			return _isDisposed;
		}
		/// <summary>
		/// Nested contract with an upload method declared to throw any Throwable and a check that
		/// takes an upload item. This class does not implement it.
		/// </summary>
		public interface FileUploaderOverride
		{
			[Throws(new[]
			{
				"java.lang.Throwable"
			})]
			com.daltedor.contentlibrary.Document uploadFile(UploadFileData ufd, org.eclipse.core.runtime.IProgressMonitor ipm);

			bool canUpload(Obvaro.SDK.IUploadItemData iuid);
		}

		/// <summary>
		/// Nested contract that exposes an integer priority. This class does not implement it.
		/// </summary>
		public interface UploadFilesHandlerPriority
		{
			int getPriority();
		}

		/// <summary>
		/// Nested contract for receiving an Eclipse progress monitor. This class does not implement
		/// it.
		/// </summary>
		public interface UploadFilesHnadlerProgressMonitor
		{
			void setProgressMonitor(org.eclipse.core.runtime.IProgressMonitor ipm);
		}
	}
}
