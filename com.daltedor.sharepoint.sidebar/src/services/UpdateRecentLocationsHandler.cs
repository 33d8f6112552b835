/*
 * Adds the upload's target folder to the sidebar's recent locations once per handler instance,
 * after a file upload is allowed to continue. Background uploads and offline target folders are
 * skipped. If the folder's normalized URL maps to an Office 365 team channel, the favorite is
 * built with that channel. Otherwise it is built from the folder alone. The handler extends
 * AlwaysEnabled, so it runs even when enterprise content is hidden.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.social;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.eclipse.core.runtime;
using org.eclipse.ui.progress;
using org.eclipse.ui.services;
using org.eclipse.swt.widgets;
namespace com.daltedor.sharepoint.sidebar.services
{
    public class UpdateRecentLocationsHandler : UploadFilesAdapter.AlwaysEnabled
    {
        [LineNumberTable(17)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateRecentLocationsHandler()
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 162, 127, 13, 115, 109, 115,
            127, 13, 136
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void onAfterUpload(IUploadItemData file, UploadAction act)
        {
            // Once a location has been recorded, every later file passing through this instance
            // returns here, so a multi-file upload adds the folder only once.
            if (_registered)
            {
                return;
            }
            if (act != UploadAction.Continue)
            {
                return;
            }
            // The folder is recorded only when the uploader's IsBackgroundUpload flag tests false
            // through JTextUtil.isFalse.
            if (JTextUtil.isFalse(getFilesUploader(), FilesUploader.IsBackgroundUpload))
            {
                if (getFilesUploader().getTargetFolder().isOfflineItem())
                {
                    return;
                }
                ViewItem targetFolder = getFilesUploader().getTargetFolder();
                IOffice365TeamChannel office365Channel = com.daltedor.sharepoint.sidebar.social.Office365GroupsHelper.getOffice365Channel(JFileUtil.normalizeUrl(targetFolder.getFullUrl(), true));
                // A non-null channel makes the favorite carry both the channel and the folder.
                IFavorite favorite = office365Channel == null ? Favorite.create(targetFolder) : Favorite.create(office365Channel, targetFolder, false);
                RecentLocationsViewItem.addRecentLocationHistoryItem(favorite);
                // The flag is set only after the history item is added. If any earlier step
                // throws, it stays false and the next uploaded file tries again.
                _registered = true;
            }
        }

        [LineNumberTable(32)]
        public override int getPriority()
        {
            // The value 400 equals StartOfUploadAdaptarsPriotiry in UploadFilesAdapter.
            return 400;
        }

        private bool _registered;
    }
}
