namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// The control an activity action is run from (see IActionAcivityParam.run).
    /// </summary>
    public interface IActionsControl
    {
    }
}
