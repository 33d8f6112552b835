/*
 * Shows a person's card in the sidebar and keeps its content area and its action row current. Both
 * parts are built into containers made by the two create overrides, then filled by Runnable tasks
 * passed to JUIUtil.syncExec. The constructor registers a colleague listener with the social
 * server cache's colleagues manager when that cache exists, and onDispose removes it. The actions
 * task records whether the shown user is a colleague in _isColleague. The listener rebuilds the
 * actions when a colleague event names this user, or when a refresh changes that status.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.bizcard.colleagues;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.actions;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using Obvaro.SDK.Social.Internal;
using java.lang;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
    public class GenericBizCard : GenericCard
    {
        private bool _isColleague;

        public GenericBizCard(Composite parent, UserSelectionInfo userInfo, IFeedItemView userActivity, CardActionsProvider actionsProvider, int minTextRowsNumber, int maxTextRowsNumber, int maxHeight)
            : base(parent, userInfo, userActivity, actionsProvider, null, minTextRowsNumber, maxTextRowsNumber, maxHeight)
        {
            UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
            if (socialServerCache == null)
            {
                // With no cache, _collgeaueListener stays null, so onDispose skips removal too.
                return;
            }
            _collgeaueListener = new CollgeaueListener(this);
            socialServerCache.getColleaguesManager()
                .addListener(_collgeaueListener);
        }

        private IEventListener profileListener;

        /// <summary>
        /// Holds the current content control; refreshContent empties it and fills it again.
        /// </summary>
        private ContentContainer contentContainer;

        /// <summary>
        /// Parent of the action controls; createActionsControl sets its GridData heightHint to show
        /// or collapse the row.
        /// </summary>
        internal TightContainer _actionsContainer;

        private GenericBizCard.CollgeaueListener _collgeaueListener;

        /// <summary>
        /// Stores the new feed item first, so the refresh task builds content from it.
        /// </summary>
        public virtual void updateContent(IFeedItemView feedItemView)
        {
            _userActivity = feedItemView;
            JUIUtil.syncExec(new RefreshContentTask(this));
        }

        protected internal virtual void refreshContent()
        {
            // Tasks can run after the card is gone, so a disposed card is left alone.
            if (isDisposed())
            {
                return;
            }
            // Old content is disposed before new content is built, so repeated refreshes never
            // stack controls.
            Control[] children = contentContainer.getChildren();
            int count = children.Length;
            for (int i = 0; i < count; i++)
            {
                Control control = children[i];
                control.dispose();
            }
            // Calls the base version directly, because this class's override would create another
            // container and call refreshContent again.
            Control control2 = base.createContentControl(contentContainer);
            control2.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
            // Re-lays out the container after its children were replaced.
            contentContainer.layout(true);
        }

        private void createActions()
        {
            JUIUtil.syncExec(new CreateActionsTask(this));
        }

        private void createActionsControl()
        {
            // The base version fills the container; its result tells whether any actions were
            // made.
            bool hasActions = base.createActions(_actionsContainer, new GridData(SWT.FILL, SWT.BOTTOM, false, false));
            GridData gridData = (GridData)_actionsContainer.getLayoutData();
            // DEFAULT lets the row take its natural height; 0 collapses it when there are no
            // actions.
            if (hasActions)
            {
                gridData.heightHint = SWT.DEFAULT;
            }
            else
            {
                gridData.heightHint = 0;
            }
            _actionsContainer.layout(true);
        }

        protected internal override void onDispose()
        {
            if (_collgeaueListener != null)
            {
                UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
                if (socialServerCache != null)
                {
                    socialServerCache.getColleaguesManager()
                        .removeListener(_collgeaueListener);
                }
            }
            base.onDispose();
        }

        /// <summary>
        /// Keeps the container in the field before refreshContent fills it through the base
        /// implementation.
        /// </summary>
        protected internal override Control createContentControl(Composite parent)
        {
            ContentContainer contentContainer = new ContentContainer(parent, SWT.NONE);
            this.contentContainer = contentContainer;
            refreshContent();
            return contentContainer;
        }

        /// <summary>
        /// Returns true even before any action exists; createActionsControl later collapses the row
        /// if the base makes none.
        /// </summary>
        protected internal override bool createActions(Composite parent, GridData data)
        {
            TightContainer tightContainer = new TightContainer(parent, SWT.NONE);
            _actionsContainer = tightContainer;
            // createActionsControl reads this GridData back and changes its heightHint.
            tightContainer.setLayoutData(data);
            createActions();
            return true;
        }

        internal class RefreshContentTask : java.lang.Object, Runnable
        {
            internal GenericBizCard card;

            internal RefreshContentTask(GenericBizCard card)
            {
                this.card = card;
            }

            public virtual void run()
            {
                card.refreshContent();
            }
        }

        internal class CreateActionsTask : java.lang.Object, Runnable
        {
            internal GenericBizCard card;

            internal CreateActionsTask(GenericBizCard card)
            {
                this.card = card;
            }

            public virtual void run()
            {
                // The card may be disposed before this task runs.
                if (card.isDisposed())
                {
                    return;
                }
                // Disposes the first existing child before new actions are built.
                Control[] children = card._actionsContainer.getChildren();
                if (children.Length > 0)
                {
                    children[0].dispose();
                }
                UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
                if (socialServerCache != null)
                {
                    ColleaguesManager colleaguesManager = socialServerCache.getColleaguesManager();
                    string currentUserAccountName = colleaguesManager.getCurrentUserAccountName();
                    string userName = card.getUserInfo().getUserName();
                    // Names are compared ignoring case, so "ABC" and "abc" count as the current
                    // user.
                    bool isCurrentUser = string.Equals(currentUserAccountName, userName, StringComparison.OrdinalIgnoreCase);
                    // Colleague status is checked only for other users on the social server;
                    // otherwise _isColleague keeps its previous value, which starts as false.
                    if (!isCurrentUser && card.getUserInfo().isOnSocialServer())
                    {
                        card._isColleague = colleaguesManager.isColleague(userName);
                    }
                }
                // Runs even without a cache, so the actions are always rebuilt.
                card.createActionsControl();
            }
        }

        internal class CollgeaueListener : java.lang.Object, IColleagueListener, IEventListener
        {
            internal GenericBizCard gbc;

            internal CollgeaueListener(GenericBizCard gbc)
            {
                this.gbc = gbc;
            }

            public virtual void handleEvent(ColleagueEvent ce)
            {
                ColleagueEventType type = (ColleagueEventType)ce.getType();
                // Added and removed events carry the affected user's properties; actions are
                // rebuilt only when that account matches this card's user, ignoring case.
                if (type == ColleagueEventType.ColleagueAdded || type == ColleagueEventType.ColleagueRemoved)
                {
                    UserProperties userProperties = (UserProperties)ce.getData();
                    string accountName = PredefinedUserProperties.getAccountName(userProperties);
                    if (accountName != null && accountName.Equals(gbc.getUserInfo()
                        .getUserName(), StringComparison.OrdinalIgnoreCase))
                    {
                        gbc.createActions();
                    }
                }
                else if (type == ColleagueEventType.ColleaguesRefreshed)
                {
                    UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
                    if (socialServerCache == null)
                    {
                        return;
                    }
                    ColleaguesManager colleaguesManager = socialServerCache.getColleaguesManager();
                    string userName = gbc.getUserInfo()
                        .getUserName();
                    // For a full refresh, the status saved by the last actions task is compared
                    // with the manager's current answer, and actions are rebuilt only when they
                    // differ.
                    if (userName != null && gbc._isColleague != colleaguesManager.isColleague(userName))
                    {
                        gbc.createActions();
                    }
                }
            }

            /// <summary>
            /// Generic entry point; any event that is not a ColleagueEvent makes the cast throw
            /// InvalidCastException.
            /// </summary>
            public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
            {
                handleEvent((ColleagueEvent)e);
            }
        }

        /// <summary>
        /// Passes highlighting to its first child when that child is Highlightable; otherwise the
        /// text is ignored.
        /// </summary>
        internal class ContentContainer : TightContainer, Highlightable
        {
            public ContentContainer(Composite parent, int style)
                : base(parent, style)
            {
            }

            public virtual void setHighlightedString(string text)
            {
                Control[] children = getChildren();
                if (children.Length > 0 && children[0] is Highlightable)
                {
                    ((Highlightable)children[0]).setHighlightedString(text);
                }
            }
        }
    }
}
