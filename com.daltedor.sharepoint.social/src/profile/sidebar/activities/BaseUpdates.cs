/*
 * Adds update tracking and document/social filtering to an activity feed view. When a query
 * finishes, finalizeRendering picks out new activities from other users that pass the active
 * filters and stores them, wrapped, in _diffItems. If the view is inactive, it also raises a
 * stored has-updates flag, and HasUpdatesChangedNotifier reports the change. Painting highlights
 * items still held in _diffItems, while refresh, deactivation and repeater refreshes clear or
 * prune that list. createFilterActions builds toolbar toggles and drop menus whose checked states,
 * together with per-favorite filters, are saved through saveData and consulted by
 * activityFilterSelect, and a query error hides the has-updates state until a later query
 * succeeds.
 */
using System;

using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;

using Obvaro.SDK.Social.Internal;

using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    public abstract partial class BaseUpdates : GenericView
    {
        /// <summary>
        /// Prefix for per-favorite filter keys; the favorite's name is appended, so a favorite
        /// named X is stored under "favfilter" followed by "X".
        /// </summary>
        private const String FAV_FILTER = "favfilter";
        private const String DOCUMENTS_CHECKED = "documents_checked";
        private const String SOCIAL_CHECKED = "sharepoint_checked";
        /// <summary>
        /// Key for the has-updates flag, stored as the text of a boolean and read back in
        /// afterRegisterAdapterFactories.
        /// </summary>
        private const String HAS_UPDATES = "has_updates";
        private ProvisionedFavoriteList _favorites;
        /// <summary>
        /// Starts empty so findFavoriteAction and the documents drop menu work before
        /// createFavoritesActions first runs; it is always replaced as a whole array, never changed
        /// in place.
        /// </summary>
        private FavoriteAction[] _favoriteActions = new FavoriteAction[0];
        /// <summary>
        /// Holds ActivityWrapper objects, so contains and remove compare activities through the
        /// wrapper's equals; it is a synchronized list, and synchDiffItems iterates a copy rather
        /// than the list itself.
        /// </summary>
        private java.util.List _diffItems = java.util.Collections.synchronizedList((java.util.List)new java.util.ArrayList());
        private Boolean _hasUpdates = false;
        /// <summary>
        /// Set by errorOnEndQuery and cleared by noErrorOnEndQuery; while it is set, hasUpdates
        /// returns false even when _hasUpdates is true.
        /// </summary>
        private Boolean _error = false;
        /// <summary>
        /// Ids of the activity types in the "Documents" filter group; it stays null until
        /// createFilterActions has run.
        /// </summary>
        private java.util.List _documentUpdateFilters;
        /// <summary>
        /// Stays null when social actions are off, and activityFilterSelect treats a missing toggle
        /// as enabled.
        /// </summary>
        private ActionContributionItem _documentsFilterEnableAction;
        private ActionContributionItem _documentsFilterAction;
        private ActionContributionItem _socialFilterEnableAction;
        private ActionContributionItem _socialFilterAction;

        /// <summary>
        /// Subclasses decide whether the document filter group exists; the answer gates filter
        /// creation, the toolbar items, favorite rebuilding and the document branch of
        /// activityFilterSelect.
        /// </summary>
        protected internal abstract Boolean needsDocumentActions();

        public override Boolean hasUpdates()
        {
            if (_hasUpdates && ( !_error ))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void fireHasUpdatesChangedEvent()
        {
            JUIUtil.syncExec(new HasUpdatesChangedNotifier(this));
        }

        /// <summary>
        /// A document-type activity passes only if the documents toggle is on or absent,
        /// getStateForType allows its type, and isFavoriteChecked agrees. Any other activity is
        /// rejected when social actions are off or the social toggle is unchecked; otherwise the
        /// base filter decides.
        /// </summary>
        protected internal override Boolean activityFilterSelect(com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem item)
        {
            String activityType = item.getActivity().getActivityType();

            if ((needsDocumentActions() && ( _documentUpdateFilters != null)) && _documentUpdateFilters.contains(activityType))
            {
                // A null enable action counts as enabled, so when no separate documents toggle
                // exists, only the type and favorite filters govern document activities.
                int enabledFlag;
                if ((( _documentsFilterEnableAction != null)) && ( !_documentsFilterEnableAction.getAction().isChecked()))
                    enabledFlag = 0;
                else
                    enabledFlag = 1;
                bool enabled = enabledFlag != 0;
                if (enabled && getStateForType(activityType))
                {
                    return isFavoriteChecked(item.getActivity());
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (( !needsSocialActions() ) || (( _socialFilterEnableAction != null) && ( !_socialFilterEnableAction.getAction().isChecked())))
                {
                    return false;
                }
                return base.activityFilterSelect(item);
            }
        }

        /// <summary>
        /// Returns early when the effective value already matches or when not in explorer mode;
        /// otherwise it sets the field, saves it under HAS_UPDATES and notifies listeners. Because
        /// it compares against hasUpdates(), a call with true while _error is set still saves and
        /// notifies even when the field is already true.
        /// </summary>
        private void setHasUpdates(Boolean value)
        {
            int newValue = value ? 1 : 0;
            if ((hasUpdates() ? 1 : 0) == newValue || !isExplorer())
            {
                return;
            }
            _hasUpdates = newValue != 0 ? true : false;
            saveData(HAS_UPDATES, java.lang.String.valueOf(newValue != 0 ? true : false));
            fireHasUpdatesChangedEvent();
        }

        /// <summary>
        /// Keeps activities newer than the query's start timestamps that the signed-in user did not
        /// post and that pass both the text and activity filters. The last test keeps only the
        /// exact instance that _activityHolder returns for the activity, compared by reference.
        /// </summary>
        private java.util.List getUnfilteredNewActivitiesNotCurrentUser(java.util.List newActivities, SourcesTimeStamps startQueryTimestamps)
        {
            java.util.Iterator i = newActivities.iterator();
            var result = new java.util.ArrayList();
            while (i.hasNext())
            {
                IUserActivity activity = (IUserActivity)i.next();
                if (isMoreRecent(activity, startQueryTimestamps))
                {
                    var item = new com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem(activity);
                    // Resolved for each activity; when the social site or its current user is
                    // null, no activity counts as the user's own.
                    UserProfile currentUser = ( UserProfileHelper.getSocialSite() == null ? null : UserProfileHelper.getSocialSite().getUserProfileManager().getCurrentUser() );
                    // An activity counts as the user's own only when it has user info on the
                    // social server and a null-tolerant name comparison matches the current
                    // account name.
                    int isCurrentUser = ( ( currentUser != null && ( activity.getUserInfo() != null ) && ( activity.getUserInfo().isOnSocialServer() ) && ( JTextUtil.nullEquals(currentUser.getAccountName(), activity.getUserInfo().getUserName()) ) ) ? 1 : 0 );
                    if ((isCurrentUser == 0 && textFilterSelect(item) && activityFilterSelect(item)) && ( _activityHolder.get(activity) == activity))
                    {
                        ((java.util.List)result).add(activity);
                    }
                }
            }
            var list = ((java.util.List)result);
            return list;
        }

        /// <summary>
        /// Builds a new list with each activity wrapped, so that _diffItems equality goes through
        /// ActivityWrapper.
        /// </summary>
        private java.util.List wrap(java.util.List list)
        {
            java.util.Iterator i = list.iterator();
            var wrapped = new java.util.ArrayList();
            while (i.hasNext())
            {
                IUserActivity activity = (IUserActivity)i.next();
                ((java.util.List)wrapped).add(new ActivityWrapper(activity));
            }
            var result = ((java.util.List)wrapped);
            return result;
        }

        /// <summary>
        /// Drops highlighted items that no longer pass activityFilterSelect, for example after a
        /// filter toggle. It loops over a snapshot so that removing from _diffItems mid-loop is
        /// allowed, and once the list is empty it clears the has-updates flag.
        /// </summary>
        private void synchDiffItems()
        {
            if (_diffItems != null)
            {
                var snapshot = new java.util.ArrayList((java.util.Collection)_diffItems);
                java.util.Iterator it = snapshot.iterator();
                while (it.hasNext())
                {
                    ActivityWrapper wrapper = (ActivityWrapper)it.next();
                    var item = new com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem(wrapper._activity);
                    if (( !activityFilterSelect(item) ))
                    {
                        _diffItems.remove(wrapper);
                    }
                }
                if (_diffItems.size() == 0)
                {
                    setHasUpdates(false);
                }
            }
        }

        private String getEnableSocialTooltip(Boolean isChecked)
        {
            // The tooltip offers the opposite of the current state: when unchecked it shows the
            // enable text, and when checked the disable text.
            return !isChecked ? ActivitiesMessages.SocialEnableFilter : ActivitiesMessages.SocialDisableFilter;
        }

        /// <summary>
        /// Activities that are not favorite activities always pass, and a favorite activity with a
        /// null favorite is rejected. A favorite with no matching action, such as one that is not
        /// followed, passes; otherwise the action's checked state decides.
        /// </summary>
        private Boolean isFavoriteChecked(IUserActivity act)
        {
            if (( !(act is IFavoriteActivity) ))
            {
                return true;
            }
            IFavoriteActivity fact = (IFavoriteActivity)act;
            if (( fact.getFavorite() == null ))
            {
                return false;
            }
            FavoriteAction fa = findFavoriteAction(fact.getFavorite());
            if (( fa != null) && ( !fa.isChecked() ))
                return false;
            return true;
        }

        protected internal virtual Boolean needsSocialActions()
        {
            // Social actions follow a global provider flag rather than any per-view setting.
            return SocialProvider.SOCIAL_ACTIONS.isTrue();
        }

        private String getEnableDocumentTooltip(Boolean isChecked)
        {
            return !isChecked ? ActivitiesMessages.DocumentEnableFilter : ActivitiesMessages.DocumentDisableFilter;
        }

        private ActionContributionItem createDocumentsFilterEnableAction()
        {
            // Style 2 is JFace's check-box style, so the toggle keeps its own checked state.
            var action = new DocumentsFilterEnableAction(this, ActivitiesMessages.DocumentsFilter, 2);
            action.setImageDescriptor(FabricImages.ENABLE_DISABLE_DOCUMENTS_FILTER.getDescriptor());
            action.setDisabledImageDescriptor(FabricImages.ENABLE_DISABLE_DOCUMENTS_FILTER.getDisabledDescriptor());
            // The saved state defaults to true when nothing was stored, so documents are shown by
            // default.
            action.setChecked(java.lang.Boolean.parseBoolean(getData(DOCUMENTS_CHECKED, java.lang.String.valueOf(true))));
            action.setToolTipText(getEnableDocumentTooltip(action.isChecked()));
            return new ActionContributionItem(action);
        }

        /// <summary>
        /// Records the document type ids, rebuilds the favorite actions and returns a drop menu.
        /// When asPushButton is true (a separate toggle exists), style 1 with a down arrow is used;
        /// otherwise style 4 (drop-down) with the documents icon.
        /// </summary>
        private ActionContributionItem createDocumentsFilter(Boolean asPushButton)
        {
            _documentUpdateFilters = new java.util.ArrayList(5);
            java.util.List filterTypes = getFilterActivityTypes("Documents");
            java.util.Iterator it = filterTypes.iterator();
            while (it.hasNext())
            {
                IAction filter = (IAction)it.next();
                _documentUpdateFilters.add(filter.getId());
            }

            // Passing true skips copying checked states from earlier actions and skips resetting
            // stored keys of unfollowed favorites.
            createFavoritesActions(true);
            int style = !asPushButton ? 4 : 1;
            var dropAction = new DropMenuSingleButtonAction(style, new DocumentsFilterActionsProvider(this, filterTypes));
            dropAction.setId(ActivitiesMessages.DocumentsFilter);
            dropAction.setToolTipText(ActivitiesMessages.DocumentsFilter);
            dropAction.setImageDescriptor(!asPushButton ? FabricImages.ENABLE_DISABLE_DOCUMENTS_FILTER.getDescriptor() : FabricImages.DOWN_ARROW.getDescriptor());
            dropAction.setDisabledImageDescriptor(!asPushButton ? FabricImages.ENABLE_DISABLE_DOCUMENTS_FILTER.getDisabledDescriptor() : FabricImages.DOWN_ARROW.getDisabledDescriptor());
            return dropAction.createContributionItem();
        }

        /// <summary>
        /// Fills _documentUpdateFilters the same way createDocumentsFilter does, but builds no menu
        /// and no favorite actions.
        /// </summary>
        private void initDocumentUpdateFilters()
        {
            _documentUpdateFilters = new java.util.ArrayList(5);
            java.util.List filterTypes = getFilterActivityTypes("Documents");
            java.util.Iterator it = filterTypes.iterator();
            while (it.hasNext())
            {
                IAction filter = (IAction)it.next();
                _documentUpdateFilters.add(filter.getId());
            }
        }

        private ActionContributionItem createSocialFilterEnableAction()
        {
            var action = new SocialFilterEnableAction(this, ActivitiesMessages.SocialFilter, 2);
            action.setImageDescriptor(FabricImages.ENABLE_DISABLE_SHAREPOINT_FILTER.getDescriptor());
            action.setDisabledImageDescriptor(FabricImages.ENABLE_DISABLE_SHAREPOINT_FILTER.getDisabledDescriptor());
            // As with the documents toggle, an unset stored value defaults to checked.
            action.setChecked(java.lang.Boolean.parseBoolean(getData(SOCIAL_CHECKED, java.lang.String.valueOf(true))));
            action.setToolTipText(getEnableSocialTooltip(action.isChecked()));
            return new ActionContributionItem(action);
        }

        /// <summary>
        /// When dropDownOnly is true, which createFilterActions passes whenever document actions
        /// exist, the button is style 1 with a down arrow; otherwise it is style 4 with the social
        /// icon.
        /// </summary>
        private ActionContributionItem createSocialFilter(Boolean dropDownOnly)
        {
            int style = !dropDownOnly ? 4 : 1;
            // The empty array passed here is not what the menu shows; SocialFilterActionsProvider
            // looks up the filter types on each provideActions call.
            var dropAction = new DropMenuSingleButtonAction(style, new SocialFilterActionsProvider(this, new IAction[0]));
            dropAction.setId(ActivitiesMessages.SocialFilter);
            dropAction.setToolTipText(ActivitiesMessages.SocialFilter);
            dropAction.setImageDescriptor(!dropDownOnly ? FabricImages.ENABLE_DISABLE_SHAREPOINT_FILTER.getDescriptor() : FabricImages.DOWN_ARROW.getDescriptor());
            dropAction.setDisabledImageDescriptor(!dropDownOnly ? FabricImages.ENABLE_DISABLE_SHAREPOINT_FILTER.getDisabledDescriptor() : FabricImages.DOWN_ARROW.getDisabledDescriptor());
            return dropAction.createContributionItem();
        }

        /// <summary>
        /// Rebuilds _favoriteActions with one action per followed favorite. On rebuilds
        /// (readPersistentData false), each new action takes the checked state of the old action
        /// with the same name, and in explorer mode the stored filter key of each unfollowed
        /// favorite is reset to an empty string.
        /// </summary>
        private void createFavoritesActions(Boolean readPersistentData)
        {
            java.util.List fa = new java.util.ArrayList();

            java.util.Iterator favit = _favorites.getFavorites().iterator();
            while (favit.hasNext())
            {
                IFavorite iff = (IFavorite)favit.next();
                // The cast requires every entry in the favorite list to be a ProvisionedFavorite.
                ProvisionedFavorite fav = (ProvisionedFavorite)iff;

                if (( !iff.isFollow() ))
                {
                    if (!readPersistentData && isExplorer())
                    {
                        saveData(new java.lang.StringBuilder(FAV_FILTER).append(fav.getFavName()).toString(), "");
                    }
                }
                else
                {
                    var fai = new FavoriteAction(this, fav);
                    if (!readPersistentData)
                    {
                        FavoriteAction existfai = findFavoriteAction(fav);
                        if (existfai != null)
                        {
                            fai.setChecked(existfai.isChecked());
                        }
                    }
                    fa.add(fai);
                }
            }

            // The field is assigned only after the new array is complete, so findFavoriteAction
            // above still reads the previous actions during the loop.
            _favoriteActions = (FavoriteAction[])((java.util.List)fa).toArray(new FavoriteAction[0]);
        }

        /// <summary>
        /// Scans linearly and matches by favorite name, not by reference, so actions rebuilt for
        /// the same favorite are still found; it returns null when nothing matches.
        /// </summary>
        private FavoriteAction findFavoriteAction(ProvisionedFavorite fav)
        {
            FavoriteAction[] actions = _favoriteActions;
            for (int i = 0; i < actions.Length; i++)
            {
                FavoriteAction action = actions[i];
                if (java.lang.String.instancehelper_equals(action.getFavorite().getFavName(), fav.getFavName()))
                {
                    return action;
                }
            }
            return null;
        }

        public BaseUpdates(ImageManager imageManager, BaseToolBar toolbar, ActivityManager activityManager, Composite parent, com.daltedor.sharepoint.sidebar.controls.repeater.Repeater.RepeaterControlType controlType)
            : base(imageManager, toolbar, activityManager, parent, controlType)
        {
        }

        /// <summary>
        /// With no items, the flag is cleared. Otherwise the qualifying new activities are added to
        /// _diffItems for highlighting, and the flag is raised only while the view is inactive.
        /// </summary>
        protected internal override void finalizeRendering(Boolean allItemsEmpty, java.util.List newActivities, SourcesTimeStamps startQueryTimestamps)
        {
            if (allItemsEmpty)
            {
                setHasUpdates(false);
            }
            else
            {
                java.util.List newItems = getUnfilteredNewActivitiesNotCurrentUser(newActivities, startQueryTimestamps);
                if (( !isActive() && ( newItems.size() > 0 ) ))
                {
                    setHasUpdates(true);
                }
                _diffItems.addAll((java.util.Collection)wrap(newItems));
            }
        }

        /// <summary>
        /// The replacement is added only when the previous activity was tracked, so an edited item
        /// keeps its highlight and untracked items gain none.
        /// </summary>
        protected internal override void modifyActivity(IUserActivity prevActivity, IUserActivity newActivity)
        {
            if (_diffItems.remove(new ActivityWrapper(prevActivity)))
                _diffItems.add(new ActivityWrapper(newActivity));
        }

        protected internal override void errorOnEndQuery()
        {
            _error = true;
            // Listeners are notified so they re-read hasUpdates, which now returns false.
            fireHasUpdatesChangedEvent();
        }

        protected internal override void noErrorOnEndQuery()
        {
            // No event fires here, so listeners see the restored value only on the next
            // notification.
            _error = false;
        }

        protected internal override void onRepeaterRefresh()
        {
            synchDiffItems();
        }

        protected internal override void afterOnRepeaterItemPaint(com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem item, Composite control)
        {
            base.afterOnRepeaterItemPaint(item, control);
            // New items are highlighted only when the branding flag is false; the background
            // colour is applied recursively to the item's control.
            if ((BrandingProvider.BRANDING.isFalse()) && (_diffItems.contains(new ActivityWrapper(item.getActivity()))))
            {
                JUIUtil.setBackroundRecurse(control, FabricColors.SCROLL_HADER.getColor());
            }
        }

        public override void refresh(FeedGetParams getPrms)
        {
            // An active view drops its highlights and flag before refreshing; an inactive view
            // keeps them.
            if (isActive())
            {
                _diffItems.clear();
                setHasUpdates(false);
            }
            base.refresh(getPrms);
        }

        protected internal override void afterRegisterAdapterFactories()
        {
            // Only the exact text of true counts as stored; a missing value falls back to false.
            int storedValue = java.lang.String.instancehelper_equals(getData(HAS_UPDATES, java.lang.String.valueOf(false)), java.lang.String.valueOf(true)) ? 1 : 0;
            // Routed through setHasUpdates, so the value is restored and listeners are notified
            // only in explorer mode and only when it differs.
            setHasUpdates(storedValue != 0 ? true : false);
        }

        public override void onActivate()
        {
            base.onActivate();
            // Only the stored value is cleared here; the in-memory flag is left to setHasUpdates
            // callers.
            saveData(HAS_UPDATES, java.lang.String.valueOf(false));
        }

        public override void onDeactivate(Boolean fromTab)
        {
            // The flag and the highlights are both cleared before base deactivation runs.
            setHasUpdates(false);
            _diffItems.clear();
            base.onDeactivate(fromTab ? true : false);
        }

        /// <summary>
        /// With document actions, it loads the favorites list once, adds a documents toggle only
        /// when social actions are on, and builds the documents menu and the social toggle. Without
        /// them, it only collects the document type ids. The social menu is created in both cases.
        /// </summary>
        protected internal override void createFilterActions()
        {
            int documentActions = needsDocumentActions() ? 1 : 0;
            if (documentActions != 0)
            {
                if (( _favorites == null ))
                {
                    _favorites = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
                    // The listener is registered for disposal together with the view and calls
                    // updateActions while the view is active.
                    forDisposal(_favorites.addListener(ListenerInvoker.UISyncInvoke, new FavoritesChangeListener(this)));
                }
                _documentsFilterEnableAction = needsSocialActions() ? createDocumentsFilterEnableAction():null;
                _documentsFilterAction = createDocumentsFilter(needsSocialActions());
            }
            else
            {
                initDocumentUpdateFilters();
            }
            if (documentActions != 0)
            {
                _socialFilterEnableAction = createSocialFilterEnableAction();
            }
            _socialFilterAction = createSocialFilter(documentActions != 0);
        }

        /// <summary>
        /// After the base update, the favorite actions are rebuilt and keep the checked states of
        /// their earlier actions.
        /// </summary>
        protected internal override void updateActions()
        {
            base.updateActions();
            if (needsDocumentActions())
            {
                createFavoritesActions(false);
            }
        }

        /// <summary>
        /// Items are ordered as documents toggle, documents menu, separator, social toggle, social
        /// menu, then the base items. With both groups on, that is five items ahead of the base
        /// ones; with neither on, the base array is returned unchanged.
        /// </summary>
        protected internal override IContributionItem[] getActions()
        {
            IContributionItem[] baseActions = base.getActions();
            int documentActions = needsDocumentActions() ? 1 : 0;
            int socialActions = needsSocialActions() ? 1 : 0;

            if (documentActions != 0 || socialActions != 0)
            {
                var items = new java.util.ArrayList();
                if (documentActions != 0)
                {
                    if (( _documentsFilterEnableAction != null ))
                    {
                        ((java.util.List)items).add(_documentsFilterEnableAction);
                    }
                    ((java.util.List)items).add(_documentsFilterAction);
                }
                if (socialActions != 0)
                {
                    if (documentActions != 0)
                    {
                        ((java.util.List)items).add(new Separator());
                    }
                    if (( _socialFilterEnableAction != null ))
                    {
                        ((java.util.List)items).add(_socialFilterEnableAction);
                    }
                    ((java.util.List)items).add(_socialFilterAction);
                }
                for (int i = 0; i < baseActions.Length; i++)
                {
                    ((java.util.List)items).add(baseActions[i]);
                }
                return (IContributionItem[])((java.util.List)items).toArray(new IContributionItem[0]);
            }
            else
            {
                return baseActions;
            }
        }

        protected internal override void restoreHistoryItem(IViewHistoryItem historyItem)
        {
            base.restoreHistoryItem(historyItem);
            // The repeater is refreshed so the restored state is redrawn.
            _repeater.refresh();
        }

        /// <summary>
        /// This view offers no feed choices, so null is returned here and from createHistoryItem.
        /// </summary>
        protected internal override FeedChoice[] getFeedChoices()
        {
            return null;
        }

        protected internal override IViewHistoryItem createHistoryItem(FeedChoice choice)
        {
            return null;
        }

        /// <summary>
        /// A Runnable that fires HasUpdatesChanged with the owning view as its source.
        /// </summary>
        internal class HasUpdatesChangedNotifier : java.lang.Object, java.lang.Runnable
        {
            internal BaseUpdates _owner;

            internal HasUpdatesChangedNotifier(BaseUpdates bu)
            {
                _owner = bu;
            }

            public virtual void run()
            {
                _owner.fireEvent(new ViewEvent(ViewEventType.HasUpdatesChanged, _owner));
            }
        }

        /// <summary>
        /// The social toggle hides the status message, flips its tooltip, saves its state in
        /// explorer mode and refreshes the repeater so activityFilterSelect runs again; focus
        /// returns to the repeater when checkRepeaterState is true.
        /// </summary>
        internal class SocialFilterEnableAction : org.eclipse.jface.action.Action
        {
            internal BaseUpdates _owner;

            internal SocialFilterEnableAction(BaseUpdates bu, String a, int b)
                : base(a, b)
            {
                this._owner = bu;
            }

            public override void run()
            {
                _owner.setStatusMessageVisible(false);
                setToolTipText(_owner.getEnableSocialTooltip(isChecked()));
                if (_owner.isExplorer())
                {
                    _owner.saveData(BaseUpdates.SOCIAL_CHECKED, java.lang.String.valueOf(isChecked()));
                }
                _owner._repeater.refresh();
                if (_owner.checkRepeaterState())
                {
                    _owner._repeater.getControl().forceFocus();
                }
            }
        }

        /// <summary>
        /// Does the same as SocialFilterEnableAction, but saves its state under DOCUMENTS_CHECKED
        /// and uses the document tooltips.
        /// </summary>
        internal class DocumentsFilterEnableAction : org.eclipse.jface.action.Action
        {
            internal BaseUpdates _owner;

            internal DocumentsFilterEnableAction(BaseUpdates bu, String a, int b)
                : base(a, b)
            {
                this._owner = bu;
            }

            public override void run()
            {
                _owner.setStatusMessageVisible(false);
                setToolTipText(_owner.getEnableDocumentTooltip(isChecked()));
                if (_owner.isExplorer())
                {
                    _owner.saveData(BaseUpdates.DOCUMENTS_CHECKED, java.lang.String.valueOf(isChecked()));
                }
                _owner._repeater.refresh();
                if (_owner.checkRepeaterState())
                {
                    _owner._repeater.getControl().forceFocus();
                }
            }
        }

        /// <summary>
        /// Rebuilds the favorite actions on any favorites change, but only while the owning view is
        /// active.
        /// </summary>
        internal class FavoritesChangeListener : java.lang.Object, IFavoritesEventListener.AnyChange
        {
            internal BaseUpdates _owner;

            internal FavoritesChangeListener(BaseUpdates bu)
            {
                this._owner = bu;
            }

            public virtual void onChange(IFavorite fav)
            {
                if (_owner.isActive())
                    _owner.updateActions();
            }
        }

        internal class SocialFilterActionsProvider : DropMenuSingleButtonActionBase.ActionsProviderAdapter
        {
            internal BaseUpdates _owner;

            internal SocialFilterActionsProvider(BaseUpdates bu, params IAction[] a)
                : base(a)
            {
                this._owner = bu;
            }

            /// <summary>
            /// The social filter types are looked up again on every call instead of being cached.
            /// </summary>
            public override IAction[] provideActions()
            {
                java.util.List filterTypes = _owner.getFilterActivityTypes("SharePoint");
                return (IAction[])((java.util.List)filterTypes).toArray(new IAction[0]);
            }
        }

        /// <summary>
        /// Supplies the documents drop menu: the document type actions come first, followed by one
        /// action per followed favorite.
        /// </summary>
        internal class DocumentsFilterActionsProvider : java.lang.Object, DropMenuSingleButtonActionBase.IActionsProvider
        {
            internal BaseUpdates _owner;
            private java.util.List _filterTypes;

            internal DocumentsFilterActionsProvider(BaseUpdates bu, java.util.List l)
            {
                this._owner = bu;
                this._filterTypes = l;
            }

            private int getOrgFav()
            {
                return 1;
            }

            public virtual IAction[] provideActions()
            {
                // Sized as the number of types plus getOrgFav() plus the number of favorites; for
                // example, 3 types and 2 favorites give 6 slots.
                IAction[] actions = new IAction[_filterTypes.size() + getOrgFav() + _owner._favoriteActions.Length];
                for (int i = 0; i < _filterTypes.size(); i++)
                {
                    actions[i] = (IAction)_filterTypes.get(i);
                }

                // This overwrites the same slots the loop above filled; the favorite actions are
                // then placed directly after the types.
                java.lang.System.arraycopy(_filterTypes.toArray(), 0, actions, 0, _filterTypes.size());
                java.lang.System.arraycopy(_owner._favoriteActions, 0, actions, _filterTypes.size(), _owner._favoriteActions.Length);
                return actions;
            }

            /// <summary>
            /// For example, 3 types and 2 favorite actions give indexes 2 (3 - 1) and 3 (2 +
            /// getOrgFav()).
            /// </summary>
            public virtual java.lang.Integer[] getSeparatorIndexes()
            {
                var indexes = new java.util.ArrayList(2);
                if (_filterTypes.size() > 0)
                {
                    ((java.util.List)indexes).add(java.lang.Integer.valueOf(_filterTypes.size() - 1));
                }
                if (_owner._favoriteActions.Length > 0)
                {
                    ((java.util.List)indexes).add(java.lang.Integer.valueOf(_owner._favoriteActions.Length + getOrgFav()));
                }
                return (java.lang.Integer[])((java.util.List)indexes).toArray(new java.lang.Integer[0]);
            }
        }

        /// <summary>
        /// Equality and hash code delegate to the wrapped activity, so a freshly built wrapper
        /// finds an existing entry in _diffItems.
        /// </summary>
        internal class ActivityWrapper : java.lang.Object
        {
            public IUserActivity _activity;

            public ActivityWrapper(IUserActivity act)
            {
                this._activity = act;
            }

            public override String toString()
            {
                return this._activity.ToString();
            }

            public override int hashCode()
            {
                return this._activity.GetHashCode();
            }

            public override Boolean equals(object other)
            {
                if (other is ActivityWrapper && _activity.Equals(((ActivityWrapper)other)._activity))
                {
                    return true;
                }
                return false;
            }
        }

        internal partial class FavoriteAction : org.eclipse.jface.action.Action
        {
            private ProvisionedFavorite _fav;
            private ImageDescriptor _imageDescriptor;
            internal BaseUpdates _owner;

            /// <summary>
            /// A checked favorite shows its stored image, and an unchecked one shows no image.
            /// </summary>
            public override void setChecked(Boolean @checked)
            {
                int checkedFlag = @checked ? 1 : 0;
                setImageDescriptor(checkedFlag == 0 ? null : _imageDescriptor);
                base.setChecked(checkedFlag != 0 ? true : false);
            }

            public virtual ProvisionedFavorite getFavorite()
            {
                return _fav;
            }

            public override void run()
            {
                // The filter update is deferred through JUIUtil.asyncExec to
                // FavoriteFilterRefresher.
                JUIUtil.asyncExec(new FavoriteFilterRefresher(this));
            }

            internal class FavoriteFilterRefresher : java.lang.Object, java.lang.Runnable
            {
                internal FavoriteAction _action;

                internal FavoriteFilterRefresher(FavoriteAction bufa)
                {
                    this._action = bufa;
                }

                public virtual void run()
                {
                    _action._owner.setStatusMessageVisible(false);
                    if (_action._owner.isExplorer())
                    {
                        // Saves the checked state under FAV_FILTER plus the favorite's name, and
                        // only in explorer mode.
                        _action._owner.saveData(new java.lang.StringBuilder(BaseUpdates.FAV_FILTER).append(_action._fav.getFavName()).toString(), java.lang.String.valueOf(_action.isChecked()));
                    }
                    // Refreshing the repeater runs activityFilterSelect again, which reads this
                    // action's new state through isFavoriteChecked.
                    _action._owner._repeater.refresh();
                    _action._owner.checkRepeaterState();
                }
            }
        }
    }
}
