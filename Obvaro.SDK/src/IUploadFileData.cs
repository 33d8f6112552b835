namespace Obvaro.SDK
{
    /// <summary>
    /// An upload item read from a local file.
    /// </summary>
    public interface IUploadFileData : IUploadItemData
    {
        string LocalPath { get; }
    }
}
