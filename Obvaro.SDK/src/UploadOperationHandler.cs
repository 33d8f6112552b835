/*
 * Provides a base upload handler whose hooks do nothing except let the upload go ahead. The batch
 * onBeforeUpload returns true, and the per-item overload returns UploadAction.Continue.
 */
using com.daltedor.utils;

namespace Obvaro.SDK
{
    public class UploadOperationHandler : IUploadOperationHandler
    {
        public ISidebar Sidebar { get; private set; }
        public bool IsMultiUpload { get; private set; }

        #region IOperationHandler Members

        /// <summary>
        /// Stores the sidebar and multi-upload flag for subclasses to read. An override that skips
        /// the base call leaves both unset.
        /// </summary>
        public virtual void init(ISidebar sidebar, bool isMulti)
        {
            Sidebar = sidebar;
            IsMultiUpload = isMulti;
        }

        public virtual bool onBeforeUpload(IWrappedList items)
        {
            return true;
        }

        public virtual UploadAction onBeforeUpload(IUploadItemData single)
        {
            return UploadAction.Continue;
        }

        public virtual void onAfterUpload(IWrappedList items, bool uploadCancelled)
        {
        }

        public virtual void onAfterUpload(IUploadItemData single, UploadAction res)
        {
        }

        #endregion
    }
}
