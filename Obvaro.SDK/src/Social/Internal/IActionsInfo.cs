namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// What a feed item tells about its actions.
    /// </summary>
    public interface IActionsInfo
    {
        Boolean3 hasMenuActions();
    }
}
