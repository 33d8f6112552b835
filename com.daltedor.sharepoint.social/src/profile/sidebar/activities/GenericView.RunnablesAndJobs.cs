using Obvaro.SDK.Social.Internal;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.personal;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
using com.daltedor.sharepoint.social.profile.sidebar.activities.repeater;
using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    public abstract partial class GenericView
    {
        internal partial class RepeaterComparator : java.lang.Object, java.util.Comparator
        {
            /// <summary>
            /// Untyped entry point required by java.util.Comparator. It casts both arguments to
            /// UserActivityRepeaterItem and hands them to the typed compare overload, so elements
            /// of any other type throw on the cast.
            /// </summary>
            public virtual int compare(object obj1, object obj2)
            {
                return this.compare((UserActivityRepeaterItem) obj1, (UserActivityRepeaterItem) obj2);
            }
            
            /// <summary>
            /// This and the following overloads forward to the interface's default-method helpers
            /// with this comparator as the base, so any derived comparator is built on this
            /// comparator's ordering.
            /// </summary>
            public virtual java.util.Comparator thenComparing(java.util.Comparator a)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, a);
            }
            
            public virtual java.util.Comparator reversed()
            {
                return java.util.Comparator.__DefaultMethods.reversed(this);
            }
            
            public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
            }
            
            public virtual java.util.Comparator thenComparing(java.util.function.Function a)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, a);
            }
            
            public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
            }
            
            public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
            }
            
            public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
            }
            
            /// <summary>
            /// Explicit Comparator.equals that routes to java.lang.Object's equals helper rather
            /// than to a comparator-specific check.
            /// </summary>
            bool java.util.Comparator.equals(object a)
            {
                return java.lang.Object.instancehelper_equals(this, a);
            }
        }
        
        internal class FullProfileSelectionRunnable : java.lang.Object, java.lang.Runnable
        {
            internal GenericView view;
            
            private UserActivityRepeaterItem item;
            
            private UserSelectionInfo selectionInfo;
            
            internal FullProfileSelectionRunnable(GenericView gv, UserActivityRepeaterItem uari, UserSelectionInfo usi)
            {
                this.view = gv;
                this.item = uari;
                this.selectionInfo = usi;
            }
            
            public virtual void run()
            {
                // The selection is set before the profile lookup, so the repeater shows the item
                // as selected even when neither lookup finds a profile.
                this.view._repeater.setSelectedItem(this.item);
                UserSelectionInfo a = this.selectionInfo;
                // Lookup happens only when the info has no profile. Email is tried first, then
                // user name, and if both return null the original info is sent unchanged.
                if (a.getProfile2() == null)
                {
                    UserProfile2 userProfile2 = UserProfileHelper.getProfileByEmail(a.getEmail());
                    if (userProfile2 == null)
                    {
                        userProfile2 = UserProfileHelper.getProfileByUserName(a.getUserName());
                    }
                    if (userProfile2 != null)
                    {
                        // A new UserSelectionInfo is built from the found profile rather than
                        // modifying the captured one.
                        a = new UserSelectionInfo(userProfile2);
                    }
                }
                this.view.fireEvent(new ViewEvent(ViewEventType.NotificationSelected, a));
            }
        }
        
        internal class SocialServerConfigRunnable : java.lang.Object, java.lang.Runnable
        {
            internal GenericView view;
            
            private bool forceEdit;
            
            internal SocialServerConfigRunnable(GenericView gv, bool b)
            {
                this.view = gv;
                this.forceEdit = b;
            }
            
            public virtual void run()
            {
                // Does nothing once the view is disposed, and also does nothing when no sidebar is
                // found for the repeater control's shell.
                if (!this.view.isDisposed())
                {
                    SideBarViewPart sideBarViewPart = SideBarViewPart.getSidebarForShell(this.view._repeater.getControl().getShell());
                    if (sideBarViewPart != null)
                    {
                        // forceEdit fills both boolean parameters, and the dialog is parented to
                        // the sidebar's dialogs shell.
                        UserProfileHelper.getSocialServerConfiguration(this.forceEdit, this.forceEdit, sideBarViewPart.getDialogsShell());
                    }
                }
            }
        }
        
        internal class StartQueryJob : SecondJob
        {
            internal GenericView view;
            
            private bool toggleCursor;
            
            private FeedGetParams feedParams;

            /// <summary>
            /// A user refresh is told to the sources through the feed parameters' properties, so
            /// the flag is not kept here.
            /// </summary>
            internal StartQueryJob(GenericView gv, bool toggleCursor, bool userRefresh, FeedGetParams feedParams)
                : base("Query " + gv.getName(), false)
            {
                this.view = gv;
                this.toggleCursor = toggleCursor;
                this.feedParams = feedParams;
            }
            
            protected internal override void run()
            {
                // The toggleCursor flag does double duty here, because it also picks the event
                // type for the fetch: true gives RELOAD and false gives UPDATE.
                this.view.doToggleCursor(this.toggleCursor);
                // Without an adapter the job ends after the cursor toggle and fetches nothing.
                if (this.view.adapter != null)
                {
                    this.view.adapter.fetchActivities(this.feedParams, !this.toggleCursor ? ActivityEventType.UPDATE : ActivityEventType.RELOAD);
                }
            }
        }
        
        internal class EndQueryRunnable : LocalizedRunnable
        {
            internal GenericView view;
            
            private ActivityEventType eventType;
            
            private ActivityEventData eventData;
            
            /// <summary>
            /// Lazily built cache mapping ActivityEventType ordinals to the case numbers used by
            /// the switch in doRun.
            /// </summary>
            private static int[] eventTypeSwitchMap;
            
            internal EndQueryRunnable(GenericView gv, ActivityEventType aet, ActivityEventData aed)
            {
                this.view = gv;
                this.eventType = aet;
                this.eventData = aed;
            }
            
            internal static int[] getEventTypeSwitchMap()
            {
                // The cached array is returned once it has been built. Concurrent first calls may
                // each build their own array, but every build holds the same values, so whichever
                // one is stored last gives the same result.
                int[] map = EndQueryRunnable.eventTypeSwitchMap;
                if (map != null)
                {
                    return map;
                }
                int[] switchMap = new int[ActivityEventType.values().Length];
                switchMap[ActivityEventType.ERROR.ordinal()] = 1;
                switchMap[ActivityEventType.RELOAD.ordinal()] = 3;
                switchMap[ActivityEventType.UPDATE.ordinal()] = 2;
                switchMap[ActivityEventType.ACTIONS_CHANGED.ordinal()] = 5;
                switchMap[ActivityEventType.TODO_LIST.ordinal()] = 4;
                EndQueryRunnable.eventTypeSwitchMap = switchMap;
                return switchMap;
            }
            
            protected internal override void doRun()
            {
                // A disposed view is left untouched, and on this early return onQueryFinished is
                // not called.
                if (this.view.isDisposed())
                {
                    return;
                }
                try
                {
                    this.view.loadUpdateState();
                    this.view.isRendering = false;
                    DefaultRepeaterModel defaultRepeaterModel = (DefaultRepeaterModel) this.view._repeater.getModel();
                    // Timestamps are captured before any rendering and handed to finalizeRendering
                    // near the end.
                    GenericView.SourcesTimeStamps sourceKeys = new GenericView.SourcesTimeStamps(this.view._queryTimestamps);
                    java.util.List newActivities = this.view.getItemsToRender(this.eventType, this.eventData, defaultRepeaterModel);
                    java.util.List allItems = (this.eventType != ActivityEventType.TODO_LIST) ? this.view.getItemsToRender(this.eventData.getActivities()) : new java.util.ArrayList();
                    this.view.createAnActivity();
                    // Events that change actions refresh the available activities, and the
                    // runnable passed to JUIUtil.syncExec only calls updateActions while the view
                    // is active.
                    if (this.eventType == ActivityEventType.ACTIONS_CHANGED || this.eventType == ActivityEventType.TODO_LIST)
                    {
                        this.view.availableActivities();
                        JUIUtil.syncExec(new UpdateActionsRunnable(this));
                    }
                    if (defaultRepeaterModel == null || defaultRepeaterModel.isEmpty())
                    {
                        this.view.onUpdateOther(defaultRepeaterModel, this.eventData, allItems);
                    }
                    else
                    {
                        switch (EndQueryRunnable.getEventTypeSwitchMap()[this.eventType.ordinal()])
                        {
                        case 1:
                        case 3:
                        case 5:
                        {
                            this.view.onUpdateOther(defaultRepeaterModel, this.eventData, allItems);
                            break;
                        }

                        case 4:
                        {
                            this.view.onUpdateTodoList(defaultRepeaterModel, this.eventData);
                            break;
                        }

                        default:
                        {
                            // The selection is read before and after rollup entries are removed.
                            // If removal changed it, including to null, the old selection's
                            // activity.rollup.id is passed to addNewActivities, and otherwise null
                            // is passed.
                            string selectionRollupId = null;
                            UserActivityRepeaterItem selectedItem = (UserActivityRepeaterItem) this.view._repeater.getSelectedItem();
                            java.util.List remaining = this.view.removeActivitiesFromRollup(newActivities);
                            UserActivityRepeaterItem selectedAfter = (UserActivityRepeaterItem) this.view._repeater.getSelectedItem();
                            if (selectedItem != null && !selectedItem.equals(selectedAfter))
                            {
                                selectionRollupId = ((IPropertiesBase) selectedItem.getActivity()).getString("activity.rollup.id");
                            }
                            this.view.addNewActivities(this.view.getItemsToRender(remaining), selectionRollupId);
                            this.view.updateSelection(this.eventData);
                            break;
                        }
                        }
                    }
                    // These closing steps run after every branch, the empty-model path included.
                    this.view.updateOListeners(this.eventData.getSourceKeys());
                    this.view.finalizeRendering(allItems.isEmpty(), newActivities, sourceKeys);
                    // ERROR shows the collected errors, and all other types run checkRepeaterState
                    // instead.
                    if (this.eventType == ActivityEventType.ERROR)
                    {
                        this.view.displayErrorMessage(this.eventData.getErrors(), null);
                    }
                    else
                    {
                        this.view.checkRepeaterState();
                    }
                    this.view.checkPaging(this.view.isMoreActivitiesAvailable());
                    // The optional callback runs last inside the try, so an exception it throws is
                    // logged like any other failure and skips nothing that comes after it.
                    if (this.eventData.getAfterProcessCallback() != null)
                    {
                        this.eventData.getAfterProcessCallback().run();
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception from the UI update is logged at SEVERE and not rethrown.
                    GenericView.getLogger().log(java.util.logging.Level.SEVERE, "Updates is probably empty - onEndQuery failed to update the UI", ex);
                }
                finally
                {
                    // The finally block makes sure onQueryFinished follows every run that passed
                    // the disposal check, whether or not the update succeeded.
                    this.view.onQueryFinished();
                }
            }
            
            internal class UpdateActionsRunnable : java.lang.Object, java.lang.Runnable
            {
                internal EndQueryRunnable owner;
                
                internal UpdateActionsRunnable(EndQueryRunnable gv)
                {
                    this.owner = gv;
                }
                
                public virtual void run()
                {
                    if (this.owner.view.isActive())
                    {
                        this.owner.view.updateActions();
                    }
                }
            }
        }
        
        internal class RepeaterRedrawRunnable : java.lang.Object, java.lang.Runnable
        {
            internal GenericView view;
            
            private bool redraw;
            
            internal RepeaterRedrawRunnable(GenericView gv, bool b)
            {
                this.view = gv;
                this.redraw = b;
            }
            
            public virtual void run()
            {
                // Applies the flag captured at construction to the repeater, so one class serves
                // both turning redraw off and turning it back on.
                this.view._repeater.setRedraw(this.redraw);
            }
        }
        
        internal class UserModificationListener : EventsAdapter
        {
            internal GenericView view;
            
            private object syncRoot;
            
            private DefaultRepeaterModel model;
            
            internal UserModificationListener(GenericView gv, object obj, DefaultRepeaterModel drm)
            {
                this.view = gv;
                this.syncRoot = obj;
                this.model = drm;
            }
            
            public override void onModify(UserProfile2 prev, UserProfile2 curr)
            {
                // The lock on syncRoot is held for the whole onModifyUser call. The exited flag
                // makes sure it is released exactly once, whether onModifyUser returns or throws.
                System.Threading.Monitor.Enter(syncRoot);
                bool exited = false;
                try
                {
                    this.view.onModifyUser(this.model, prev, curr);
                    System.Threading.Monitor.Exit(syncRoot);
                    exited = true;
                }
                finally
                {
                    if (!exited)
                    {
                        System.Threading.Monitor.Exit(syncRoot);
                    }
                }
            }
        }
        
        internal class RollupRootPredicate : java.lang.Object, Predicate
        {
            internal GenericView view;
            
            private string rollupId;
            
            internal RollupRootPredicate(GenericView gv, string str)
            {
                this.view = gv;
                this.rollupId = str;
            }
            
            public virtual bool evaluate(UserActivityRepeaterItem item)
            {
                // Matches only the root of a rollup: the activity's activity.rollup.id must equal
                // rollupId and its parent id must be null. rollupId must not be null because
                // Equals is called on it, and the activity must implement both IPropertiesBase and
                // IFeedItemView or a cast throws.
                return this.rollupId.Equals((object) ((IPropertiesBase) item.getActivity()).getString("activity.rollup.id")) && ((IFeedItemView) item.getActivity()).getParentId() == null;
            }
            
            public virtual bool evaluate(object obj)
            {
                // Untyped form required by Predicate, so arguments that are not a
                // UserActivityRepeaterItem throw on the cast.
                return this.evaluate((UserActivityRepeaterItem) obj);
            }
        }
        
        internal class EmptyMessageColorRunnable : java.lang.Object, java.lang.Runnable
        {
            internal GenericView view;
            
            internal EmptyMessageColorRunnable(GenericView gv)
            {
                this.view = gv;
            }
            
            public virtual void run()
            {
                // The colour is only applied while the status label widget is not disposed, and
                // the label is cast to StyledText to set it.
                if (JUIUtil.notDisposed((Widget) this.view._statusLabel))
                {
                    ((StyledText) this.view._statusLabel).setForeground(BizcardColors.CONTENT_TEXT);
                }
            }
        }
        
        internal partial class ActivityUpdateListener : java.lang.Object, IActivityUpdateListener, IEventListener
        {
            internal GenericView view;
            
            private GenericView target;
            
            internal ActivityUpdateListener(GenericView gv1, GenericView gv2)
            {
                this.view = gv1;
                this.target = gv2;
            }
        }
    }
}
