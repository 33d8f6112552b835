namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// Whether the user shows an activity type; the values of the map given to
    /// IActivitiesProvider.isActivityTypeInFilter.
    /// </summary>
    public interface IActivityFilterState
    {
        bool getState();
    }
}
