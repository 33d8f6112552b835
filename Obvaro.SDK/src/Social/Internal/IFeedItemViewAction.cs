namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// An action offered on a feed item (the items of IFeedItemView.getActions).
    /// </summary>
    public interface IFeedItemViewAction
    {
    }
}
