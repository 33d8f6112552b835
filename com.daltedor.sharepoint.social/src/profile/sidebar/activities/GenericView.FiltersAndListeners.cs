/*
 * Nested helper types of GenericView that connect its activity list to events, filtering and SWT
 * widgets; each holds a back-reference to the owning view and forwards into its methods.
 * ActivityUpdateListener turns a posted status update into a feed refresh. The refresh runs at
 * once when the view is active; otherwise its parameters are parked in _refreshOnActivatePrms.
 * ActivityTypeFilter and TextFilter decide which repeater items show, and the activity filter also
 * records accepted activities in displayedItems. ViewRepeater wires a profile listener and
 * highlight pattern onto each created card, rebuilds the _mapActs lookup before sorting, and
 * routes typing and Ctrl+F to the search adapter, while the small Runnable and Listener classes
 * reset the status color, refresh after a filter change and return focus to the repeater control.
 */
#pragma warning disable 109

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    public abstract partial class GenericView
    {
        internal partial class ActivityUpdateListener : global::java.lang.Object, com.daltedor.sharepoint.sidebar.events.personal.IActivityUpdateListener
        {
            /// <summary>
            /// Refreshes only for a StatusUpdatePosted event that the view judges relevant and
            /// whose view key has not already been handled.
            /// </summary>
            public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEvent e)
            {
                // The event type is compared by reference, so the check relies on getType()
                // returning that exact constant instance; the handler also exits when
                // SocialProvider.TEST reports false.
                if ((object)e.getType() != (object)global::com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventType.StatusUpdatePosted || com.daltedor.sharepoint.sidebar.extensions.SocialProvider.TEST.isFalse()) 
                {
                    return;
                }
                com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventData data = (com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventData)e.getData();
                bool relevant = view.isRelevantUpdateEvent(data);
                GenericView.accessLog().fine(com.daltedor.common.JTextUtil.format("handleEvent StatusUpdatePosted: relevantEvent={0} this={1} thisview.getUpdatedLocation()={2} event updatedLocation={3} feedName={4}", new object[]{global::java.lang.Boolean.valueOf(relevant), global::java.lang.Object.instancehelper_getClass((object)target).getSimpleName(), view.getViewUpdatedLocation(), data.updatedLocation, data.feedName}));
                if (!relevant) 
                {
                    return;
                }
                string viewKey = view.getUpdateEventViewKey(data);
                GenericView.accessLog().fine(new global::java.lang.StringBuilder().append(" UpdateEventViewKey = ").append(viewKey).toString());
                // _setAlreadyUpdatedView is static and shared by every GenericView, so once one
                // view has refreshed for a key, later events with that key are ignored by all
                // views; a null key never blocks.
                if ((object)viewKey != null && GenericView._setAlreadyUpdatedView.contains(viewKey))
                {
                    return;
                }
                GenericView.accessLog().fine(" call refresh !");
                global::Obvaro.SDK.Social.Internal.FeedGetParams getParams = new global::Obvaro.SDK.Social.Internal.FeedGetParams((global::Obvaro.SDK.Social.Internal.RefreshType)new global::Obvaro.SDK.Social.Internal.RefreshType.NewUpdates());
                // A missing feed name falls back to FEEDNAME_STATUSUPDATES, and the posted entry
                // travels in props under POST_RESULT_ENTRY.
                getParams.feedName = (object)data.feedName == null ? "FEEDNAME_STATUSUPDATES" : data.feedName;
                getParams.props.setProperty("POST_RESULT_ENTRY", (object)data.postResult);
                if (view.isActive()) 
                {
                    view.refresh(getParams);
                    // The key is recorded only after an immediate refresh; the deferred path below
                    // does not record it, so a later event with the same key can still refresh.
                    if ((object)viewKey != null)
                    {
                        GenericView._setAlreadyUpdatedView.add(viewKey);
                    }
                }
                else
                {
                    // An inactive view keeps at most one pending refresh: the first event stores
                    // its params, and later events can only adjust the stored ones.
                    global::Obvaro.SDK.Social.Internal.FeedGetParams pending = view._refreshOnActivatePrms;
                    GenericView.accessLog().fine(new global::java.lang.StringBuilder().append("UpdateSince event current _refreshOnActivatePrms=").append((object)view._refreshOnActivatePrms).toString());
                    if ((object)pending == null) 
                    {
                        view._refreshOnActivatePrms = getParams;
                        return;
                    }
                    else
                    {
                        // Merging needs the pending feed name to match the event's raw feedName,
                        // not the defaulted value set on getParams. Example: with params pending
                        // for feed A, an A event with a post result replaces POST_RESULT_ENTRY, an
                        // A event without one sets the pending feedName to null, and a B event
                        // leaves the pending params unchanged.
                        if (com.daltedor.common.JTextUtil.nullEquals((object)pending.feedName, (object)data.feedName))
                        {
                            if ((object)data.postResult != null)
                            {
                                pending.props.setProperty("POST_RESULT_ENTRY", (object)data.postResult);
                            }
                            else
                            {
                                pending.feedName = (string)null;
                            }
                        }
                    }
                }            
            }

            public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
            {
                // Generic entry point from the event interface; the cast throws if any other event
                // class is delivered.
                handleEvent((com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEvent)e);
            }
        }

        /// <summary>
        /// Restores the status label's default foreground color, and does nothing once the label is
        /// disposed, because SWT throws when a disposed widget is touched.
        /// </summary>
        internal class DefaultStatusColorRunnable : global::java.lang.Object, global::java.lang.Runnable
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal DefaultStatusColorRunnable(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv)
            {
                view = gv;
            }

            public virtual void run()
            {
                if (!((org.eclipse.swt.widgets.Widget)GenericView.accessStatusLabel(view)).isDisposed())
                {
                    ((org.eclipse.swt.custom.StyledText)GenericView.accessStatusLabel(view)).setForeground(GenericView.accessStatusDefaultColor(view));
                }
            }
        }

        /// <summary>
        /// Predicate that matches a FeedChoice whose getKey() equals, by String.equals, the key
        /// given at construction.
        /// </summary>
        internal class FeedChoiceKeyPredicate : global::java.lang.Object, com.daltedor.common.collections.Predicate
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            /// <summary>
            /// Key compared against each FeedChoice; fixed for the predicate's lifetime.
            /// </summary>
            private string key;

            internal FeedChoiceKeyPredicate(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv, string str)
            {
                view = gv;
                key = str;
            }

            public virtual bool evaluate(object obj)
            {
                // Untyped entry from the Predicate interface; an object that is not a FeedChoice
                // makes this cast throw.
                return this.evaluate((com.daltedor.sharepoint.sidebar.externaltabs.views.FeedChoice)obj);
            }

            public virtual bool evaluate(com.daltedor.sharepoint.sidebar.externaltabs.views.FeedChoice item)
            {
                return global::java.lang.String.instancehelper_equals(item.getKey(), (object)key);
            }
        }

        /// <summary>
        /// Holds the owning view so run can reach its repeater and its filters-changed flag through
        /// the GenericView accessors.
        /// </summary>
        internal class FilterRefreshRunnable : global::java.lang.Object, global::java.lang.Runnable
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal FilterRefreshRunnable(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv)
            {
                view = gv;
            }

            /// <summary>
            /// Clears the filters-changed flag before refreshing, then lets the view re-check repeater state
            /// against the refreshed content.
            /// </summary>
            public virtual void run()
            {
                GenericView.accessSetFiltersChanged(view, false);
                view._repeater.refresh();
                view.checkRepeaterState();
            }
        }

        internal class RepeaterFocusRunnable : global::java.lang.Object, global::java.lang.Runnable
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal RepeaterFocusRunnable(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv)
            {
                view = gv;
            }

            public virtual void run()
            {
                // Focus is forced onto the repeater only while the view is not disposed and
                // JUIUtil.isFocusInCurrentWindow returns true for the repeater control.
                if (!view.isDisposed() && com.daltedor.common.JUIUtil.isFocusInCurrentWindow(view._repeater.getControl()))
                {
                    view._repeater.getControl().forceFocus();
                }
            }
        }

        internal class ActivityTypeFilter : com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterFilterAdapter
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal ActivityTypeFilter(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv)
            {
                view = gv;
            }

            /// <summary>
            /// Activity-type filter. start() empties displayedItems at the beginning of each filter pass, and
            /// select() adds every item that passes. After a pass, displayedItems holds exactly the accepted
            /// activities.
            /// </summary>
            public override bool select(com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem ri)
            {
                // Base-class entry; the cast assumes every repeater item is a
                // UserActivityRepeaterItem and throws otherwise.
                return this.select((com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem)ri);
            }

            public virtual bool select(com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem item)
            {
                // The view's activityFilterSelect makes the decision; this wrapper adds logging
                // and bookkeeping.
                bool selected = view.activityFilterSelect(item);
                // Logged at finest level with the activity type, the decision and the activity;
                // the cast assumes every activity implements IFeedItemView.
                GenericView.accessLog().finest(com.daltedor.common.JTextUtil.format("activityFilterSelect activityType={0} {1} {2}", new object[]{((global::Obvaro.SDK.Social.Internal.IFeedItemView)item.getActivity()).getActivityType(), global::java.lang.Boolean.valueOf(selected), item.getActivity()}));
                if (selected) 
                {
                    // The activity is both key and value, so displayedItems works as a set of
                    // accepted activities for the current pass.
                    view.displayedItems.put(item.getActivity(), item.getActivity());
                }
                return selected;
            }

            public override void start()
            {
                view.displayedItems.clear();
            }
        }

        internal class TextFilter : com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterFilterAdapter
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal TextFilter(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv)
            {
                view = gv;
            }

            public override bool select(com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem ri)
            {
                return this.select((com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem)ri);
            }

            public virtual bool select(com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem item)
            {
                // Unlike ActivityTypeFilter, the text decision is returned without recording the
                // item anywhere.
                return view.textFilterSelect(item);
            }
        }

        internal class ViewRepeater : com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeater
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal ViewRepeater(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv, org.eclipse.swt.widgets.Composite a, com.daltedor.sharepoint.sidebar.controls.repeater.Repeater.RepeaterControlType b) : 
                    base(a, b)
            {
                view = gv;
                // Every ViewRepeater enables the base-class option to keep the current selection
                // across refreshes.
                this.maintainSelectionOnRefresh(true);
            }

            /// <summary>
            /// Static accessor through which the nested FullProfileListener reaches the owning
            /// view.
            /// </summary>
            internal static com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView getView(com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView.ViewRepeater gv)
            {
                return gv.view;
            }

            protected internal virtual void onControlCreated(org.eclipse.swt.widgets.Control ctrl, com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem item)
            {
                base.onControlCreated(ctrl, (com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem)item);
                // Each created control is treated as a GenericCard; any other control type makes
                // this cast throw.
                com.daltedor.sharepoint.social.profile.sidebar.activities.GenericCard uac = (com.daltedor.sharepoint.social.profile.sidebar.activities.GenericCard)ctrl;
                // One FullProfileListener per card binds that card's item, so a bizcard request
                // from the card reports the activity it came from.
                uac.addBizcardListener((com.daltedor.sharepoint.sidebar.events.bizcard.IBizcardListener)new com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView.ViewRepeater.FullProfileListener(this, item));
                // The card highlights the typed filter text only when the view performs text
                // filtering.
                if (!view.dontFilterText())
                {
                    uac.setHighlightPattern(GenericView.accessTypedFilter(view));
                }
            }

            protected internal override void onRefresh()
            {
                // The base refresh runs first, so the view's onRepeaterRefresh hook sees the
                // updated repeater.
                base.onRefresh();
                view.onRepeaterRefresh();
            }

            protected internal override int getControlHeight(org.eclipse.swt.widgets.Control ctrl)
            {
                com.daltedor.common.JUIUtil.getTextHeight(ctrl);
                return base.getControlHeight(ctrl);
            }

            protected internal override void onKeyPressed(org.eclipse.swt.events.KeyEvent @event)
            {
                base.onKeyPressed(@event);
                // A cleared doit means the base handler already consumed the key, so no search
                // redirect happens.
                if (!@event.doit)
                {
                    return;
                }
                // A letter or digit typed in the list moves focus to the search field and sets the
                // query to that character; for example, pressing 'a' sets the query text to "a"
                // and replaces any earlier query.
                if (global::java.lang.Character.isLetterOrDigit(@event.character))
                {
                    GenericView.accessSearchAdapter(view).focus();
                    GenericView.accessSearchAdapter(view).setQueryText(global::java.lang.String.valueOf(@event.character));
                }
            }

            protected internal override void onKeyReleased(org.eclipse.swt.events.KeyEvent @event)
            {
                base.onKeyReleased(@event);
                // stateMask must equal CTRL exactly, so Ctrl+F matches but Ctrl+Shift+F does not,
                // and keyCode is compared with lowercase 'f'.
                if (@event.stateMask == org.eclipse.swt.SWT.CTRL && @event.keyCode == 'f')
                {
                    if ((object)GenericView.accessSearchAdapter(view) != null)
                    {
                        GenericView.accessSearchAdapter(view).focus();
                    }
                }
            }

            /// <summary>
            /// Rebuilds the _mapActs map from all model items, keyed by unique ID, before each sort. A
            /// later item with a duplicate ID overwrites the earlier one.
            /// </summary>
            protected internal override void beforeSort()
            {
                GenericView.accessMapActs(view).clear();
                // Iterates the repeater model's full item list, so activities hidden by the
                // current filters are included too.
                global::java.util.Iterator it = view._repeater.getModel().getItems().iterator();
                while (it.hasNext())
                {
                    com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem item = (com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem)it.next();
                    IUserActivity activity = item.getActivity();
                    GenericView.accessMapActs(view).put(activity.getUniqueID(), activity);
                }
            }

            protected internal override void onControlCreated(org.eclipse.swt.widgets.Control c, com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem ri)
            {
                // Base-class callback; forwards to the typed overload, which throws if the item is
                // not a UserActivityRepeaterItem.
                this.onControlCreated(c, (com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem)ri);
            }

            internal class FullProfileListener : global::java.lang.Object, com.daltedor.sharepoint.sidebar.events.bizcard.IBizcardListener
            {
                internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView.ViewRepeater repeater;

                private global::com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem item;

                public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEvent be)
                {
                    // Only DisplayBizcard events are forwarded, with the UserSelectionInfo carried
                    // as event data; other bizcard event types are ignored.
                    if ((object)be.getType() == (object)com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType.DisplayBizcard)
                    {
                        com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView.ViewRepeater.getView(this.repeater).onFullProfileSelected(this.item, (com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo)be.getData());
                    }
                }

                public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
                {
                    // Generic entry from the listener interface; any non-bizcard event makes the
                    // cast throw.
                    this.handleEvent((com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEvent)e);
                }

                internal FullProfileListener(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView.ViewRepeater gv, com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem uari)
                {
                    repeater = gv;
                    item = uari;
                }
            }
        }

        internal class FocusInListener : global::java.lang.Object, org.eclipse.swt.widgets.Listener
        {
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal FocusInListener(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv)
            {
                view = gv;
            }

            public virtual void handleEvent(org.eclipse.swt.widgets.Event arg0)
            {
                // Any focus-in event on the widget this listener is attached to hands focus to the
                // repeater control, unless that control is already disposed.
                if (!((org.eclipse.swt.widgets.Widget)view._repeater.getControl()).isDisposed())
                {
                    view._repeater.getControl().forceFocus();
                }
            }
        }

        internal partial class ItemPaintListener : global::java.lang.Object, com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterPaintListener
        {
            /// <summary>
            /// Back-reference to the owning view for the paint listener's callbacks.
            /// </summary>
            internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView view;

            internal ItemPaintListener(global::com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView gv)
            {
                view = gv;
            }
        }
    }
}
