/*
 * Adapts a feed item view to the profile card's action-provider contract. provideActions finds the
 * sidebar that hosts the card and maps the requested action kind onto the feed item view's own
 * action kind. It then appends whatever actions the view returns to the caller's list.
 * hasMenuActions reports the view's menu-action flag, and getSequence returns one fixed value for
 * every action kind.
 */
using System.Collections.Generic;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social.actions;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;
using org.eclipse.swt.widgets;
using ikvm.@internal;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    public class FeedItemViewActionsProvider :
        IProfileActionsProvider.IProfileActions
    {
        /// <summary>
        /// Set once by the constructor and read by provideActions and hasMenuActions.
        /// </summary>
        private IFeedItemView feedItemView;

        public FeedItemViewActionsProvider(IFeedItemView feedItemView)
        {
            this.feedItemView = feedItemView;
        }

        public virtual void provideActions(IActionsControl actionsControl,
                                           java.util.List actions,
                                           IProfileActionsProvider.ActionType actionType,
                                           UserSelectionInfo userInfo,
                                           Shell shell,
                                           BaseProfileCard profileCard)
        {
            // The sidebar is looked up from the card's own shell, not from the shell parameter,
            // which is only forwarded to getActions.
            SideBarViewPart iSidebarHost =
                SideBarViewPart.getSidebarForShell(profileCard.getShell());

            // The cast assumes the sidebar implementation is a full-screen scroller; any other
            // implementation throws InvalidCastException here, before any action is fetched.
            IFullScreenScroller scroller =
                (IFullScreenScroller) iSidebarHost.getISidebarImpl();

            // Stays null for an action kind that none of the three branches below matches, and
            // then nothing is added to actions.
            IWrappedList resultList = null;
            if (actionType == IProfileActionsProvider.ActionType.Menu)
            {
                resultList = feedItemView.getActions(scroller,
                                                     actionsControl,
                                                     FeedItemViewActionType.Menu,
                                                     shell,
                                                     profileCard,
                                                     profileCard.getBizcardDispatcher());
            }
            else if (actionType == IProfileActionsProvider.ActionType.Toolbar)
            {
                resultList = feedItemView.getActions(scroller,
                                                     actionsControl,
                                                     FeedItemViewActionType.Toolbar,
                                                     shell,
                                                     profileCard,
                                                     profileCard.getBizcardDispatcher());
            }
            else if (actionType == IProfileActionsProvider.ActionType.DrillDown)
            {
                resultList = feedItemView.getActions(scroller,
                                                     actionsControl,
                                                     FeedItemViewActionType.DrillDown,
                                                     shell,
                                                     profileCard,
                                                     profileCard.getBizcardDispatcher());
            }

            // Also covers getActions itself returning null; the wrapped list is unwrapped to its
            // Java list before being appended.
            if (resultList != null)
            {
                actions.addAll(resultList.GetJavaWrappedList());
            }
        }

        public virtual bool hasMenuActions()
        {
            // Only an explicit Boolean3.True counts; a missing actions info or any other Boolean3
            // value yields false.
            if (feedItemView.getActionsInfo() != null &&
                feedItemView.getActionsInfo().hasMenuActions() == Boolean3.True)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same value for each action kind, so actionType is never consulted.
        /// </summary>
        public virtual int getSequence(IProfileActionsProvider.ActionType actionType)
        {
            return 20;
        }
    }
}
