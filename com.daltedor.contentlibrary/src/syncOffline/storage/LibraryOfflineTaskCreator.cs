using com.daltedor.utils;
using System.Collections.Generic;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.syncOffline.storage
{
	internal class LibraryOfflineTaskCreator
	{
		private readonly OfflineListItemStorage _storage;
		private readonly IOfflineSyncManager _syncManager;

		public LibraryOfflineTaskCreator(OfflineListItemStorage storage, IOfflineSyncManager syncManager)
		{
			_storage = storage;
			_syncManager = syncManager;
		}

		/// <summary>
		/// Initiates the process of creating, downloading and updating an offline library.
		/// </summary>
		/// <param name="lib">The library to be updated.</param>
		/// <param name="syncMode">Sync mode that sets list items changes handling.</param>
		/// <param name="forceImmediate">Whether to immediately sync dependency libraries. Ignored if syncMode is not DependencyOfflineSync</param> 
		public void updateList(VFContentLibrary lib, OfflineSyncModes syncMode, bool forceImmediate)
		{
			string token = _storage.getListToken(lib);

			if (string.IsNullOrEmpty(token) && syncMode == OfflineSyncModes.UpdateOnlyOfflineSync) return; // we are not exporing a library that was never offline

			ContentChanges changes = null;
			//if the site is marked as an offline site but the library isn't offline yet -- download the whole library for the first time since this function is the first step of cerating an offline library.
			if (syncMode != OfflineSyncModes.DependencyOfflineSync || CultureUtils.NotEmpty(token))
			{
				changes = lib.getViewFactory().getView("com.daltedor.contentlibrary.sharepoint.RecursiveAllItems")
					.getChanges(lib, token, null, ChangeRefreshType.None, null);

				//get users infos
				lib.resolveUsersInfos(changes.getUpdatedNodes(), null);
			}
			Logger.Debug("Offline sync of '{0}'. After getting changes.", lib.getUrl());
			OfflineFieldsSchema fieldsSchema = new OfflineFieldsSchema(lib, lib.getFieldsDefinition(false), lib.getLibrarySchema());

			//it is crucial to schedule offline dependencies first, because taxonomy drop down fill cannot be performed
			//on a log table, because the structure of log table and the library are different.
			//thus if this function would have been called after list info and schema has been updated we would be left with an incomplete drop down collection.
			if (syncMode != OfflineSyncModes.DependencyOfflineSync) scheduleDependencies(lib, forceImmediate);

			_storage.updateList(lib, fieldsSchema, token, changes, syncMode);
		}


		private void scheduleDependencies(VFContentLibrary library, bool immediateSync)
		{
			System.Collections.Generic.Dictionary<ContentLibrary, bool> libs = new Dictionary<ContentLibrary, bool>();
			libs[library] = true;
			foreach (FieldDefinition field in library.getFieldsDefinition(false))
			{
				if (field is LookupFieldDefinition && !field.isHidden())
				{
					VFContentLibrary lib = (field as LookupFieldDefinition).getLibraryForLookup() as VFContentLibrary;
					if (lib != null && !libs.ContainsKey(lib))
					{
						libs[lib] = true;
						_syncManager.syncLibrary(lib, OfflineSyncModes.DependencyOfflineSync, immediateSync);
					}
				}
			}
		}
	}
}
