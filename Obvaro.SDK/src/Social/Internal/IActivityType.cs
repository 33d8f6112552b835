namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// An activity type the user can filter the feed by.
    /// </summary>
    public interface IActivityType
    {
        string getType();

        string getDisplayName();

        string getGroup();

        string getIconName();
    }
}
