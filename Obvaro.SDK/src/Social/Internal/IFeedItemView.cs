using com.daltedor.utils;

namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// An item of an activity feed as the social views show it: a template whose placeholders
    /// (ActivityConsts.OPEN_PH n ActivityConsts.CLOSE_PH) take the parameters' text, an icon,
    /// its place in a thread and its actions.
    /// </summary>
    public interface IFeedItemView : IProperties
    {
        string getActivityType();

        string getTemplateText();

        IActivityParam[] getActivityParams();

        string getIconName();

        string getParentId();

        string[] getChildrenIds();

        IWrappedList getActions(IFullScreenScroller fsScroller, IActionsControl actionsControl, FeedItemViewActionType actionType,
            object uiParent, object uiTopParent, object containerCallbackInterface);

        IFullScreenScroller getFullScreenScroller();

        IActionsInfo getActionsInfo();
    }
}
