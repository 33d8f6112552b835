/*
 * Handles uploads that came from a cut (move) drag-and-drop: it asks before each such upload and
 * deletes the source file after it goes ahead. A dialog runnable on the UI thread sets the shared
 * _yesToAll flag, so after "yes to all" later cut items pass without a prompt. The runnable
 * reports a No through a one-element array.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;

using Obvaro.SDK;

using java.lang;
using org.eclipse.jface.dialogs;

namespace com.daltedor.sharepoint.sidebar.services
{
	public class MoveWithoutMetadata : UploadFilesAdapter.AlwaysEnabled
	{
		private bool _yesToAll;

		public MoveWithoutMetadata()
		{
		}

		private static InternalDnDData getProviderInternalData(IUploadItemData data)
		{
			return ((UploadFileData)(object)data).getProviderInternalData();
		}

		public override UploadAction onBeforeUpload(IUploadItemData file)
		{
			UploadAction result;
			// Items without provider data, and items from a copy rather than a cut, go ahead
			// without asking.
			if (_yesToAll || getProviderInternalData(file) == null || !getProviderInternalData(file).isCutOperation())
			{
				result = UploadAction.Continue;
			}
			else
			{
				// syncExec blocks until run() returns, so the slot is filled before it is read on
				// the next line.
				bool[] array = new bool[1];
				JUIUtil.syncExec(new MoveWithoutMetadata.ConfirmMoveRunnable(this, file, array));
				result = ((!array[0]) ? UploadAction.Continue : UploadAction.Cancel);
			}
			return result;
		}

		public override void onAfterUpload(IUploadItemData file, UploadAction res)
		{
			// The source is removed only after an upload that continued, so a cancelled move
			// leaves it in place.
			if (!object.ReferenceEquals(res, UploadAction.Continue))
			{
				return;
			}
			InternalDnDData providerInternalData = getProviderInternalData(file);
			if (providerInternalData != null && providerInternalData.isCutOperation())
			{
				ViewItem folder = SiteHelper.getFolder(providerInternalData.getSiteUrl(), providerInternalData.getLibraryId(), "", com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.iuh);
				if (folder != null)
				{
					// The removed path joins folder and item name, e.g. "Docs/Sub" and "a.txt"
					// give "Docs/Sub/a.txt".
					folder.getLibrary().removeFiles(new string[]
					{
						new StringBuilder(String.valueOf(providerInternalData.getFolderPath())).append('/').append(providerInternalData.getItemName()).toString()
					});
				}
			}
		}

		public override int getPriority()
		{
			return UploadFilesAdapter.MoveWithoutMetadataPriority;
		}

		internal class ConfirmMoveRunnable : Object, Runnable
		{
			internal MoveWithoutMetadata _owner;

			private IUploadItemData _file;

			private bool[] _cancelled;

			internal ConfirmMoveRunnable(MoveWithoutMetadata owner, IUploadItemData file, bool[] cancelled)
			{
				this._owner = owner;
				this._file = file;
				this._cancelled = cancelled;
			}

			public virtual void run()
			{
				ImprovedMessageDialog msgDialog = JUIUtil.getMsgDialog(SideBarMessages.MoveDocument, JTextUtil.format(SideBarMessages.MoveWithoutMetadata, new object[]
				{
					this._file.DestinationName
				}), this._owner.IsMultiUpload ? JUIUtil.YesAllYesNoStrings : JUIUtil.YesNoStrings, 1, this._owner.getUICtx().getShell(), this._owner.IsMultiUpload ? 2 : 1);
				int answer = ((MessageDialog)msgDialog).open();
				// The single-upload dialog has no "yes to all" button, so the shift maps its Yes
				// (0) and No (1) onto 1 and 2, the indices the multi-upload buttons use.
				if (!this._owner.IsMultiUpload)
				{
					answer++;
				}
				if (answer == 0)
				{
					this._owner._yesToAll = true;
				}
				// Only answer 2 cancels; 0 and 1 both continue.
				this._cancelled[0] = (answer == 2);
			}
		}
	}
}
