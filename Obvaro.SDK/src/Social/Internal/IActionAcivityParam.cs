namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// An activity parameter that runs an action when clicked.
    /// </summary>
    public interface IActionAcivityParam : IActivityParam
    {
        void run(IActionsControl actionsControl);
    }
}
