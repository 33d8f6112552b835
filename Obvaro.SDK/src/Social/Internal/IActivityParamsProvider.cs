namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// A line of its own in an activity card: a template with its parameters, shown at the
    /// ActivityParamsProviderTarget its target names.
    /// </summary>
    public interface IActivityParamsProvider
    {
        string getTemplateText();

        IActivityParam[] getParams();

        string getTarget();
    }
}
