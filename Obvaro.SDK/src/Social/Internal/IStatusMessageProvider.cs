namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// An activities provider that can turn status-message items into plain text
    /// (ActivityConsts.STATUS_MESSAGE).
    /// </summary>
    public interface IStatusMessageProvider
    {
        void addStatusMessagesAsText(IWrappedList feedItems);
    }
}
