namespace Obvaro.SDK
{
    /// <summary>
    /// An upload hook. The uploader calls init once per upload, then onBeforeUpload for the batch and
    /// for each item, and onAfterUpload for each item and for the batch.
    /// </summary>
    public interface IUploadOperationHandler
    {
        void init(ISidebar sidebar, bool isMulti);

        /// <summary>False stops the whole batch.</summary>
        bool onBeforeUpload(IWrappedList items);

        UploadAction onBeforeUpload(IUploadItemData single);

        void onAfterUpload(IWrappedList items, bool uploadCancelled);

        void onAfterUpload(IUploadItemData single, UploadAction res);
    }
}
