namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// A value put into an activity template's placeholder.
    /// </summary>
    public interface IActivityParam
    {
        string getText();

        bool isDisplayable();
    }
}
