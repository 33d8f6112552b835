using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
using com.daltedor.sharepoint.social.profile.sidebar.activities.repeater;
using Obvaro.SDK.Social.Internal;
using org.eclipse.swt.widgets;
using Iterator = java.util.Iterator;
using List = java.util.List;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	/// <summary>
	/// The rendering half of the view: how a query result becomes repeater items (new activities,
	/// merges, rollups, threads), the feed choices, paging and the busy cursor.
	/// </summary>
	public abstract partial class GenericView
	{
		/// <summary>True from the start of a query shown with the busy cursor until its result is rendered.</summary>
		protected internal bool isRendering;

		private CursorSuspender _cursor;

		internal static Logger getLogger()
		{
			return Log;
		}

		#region Feed choices

		/// <summary>The index of the choice selected when nothing was saved; the first one.</summary>
		protected internal virtual int getInitialSelectedChoice()
		{
			return 0;
		}

		/// <summary>The choice with the given key, or null.</summary>
		protected internal virtual FeedChoice findFeedChoice(string key)
		{
			if (key == null || !JColl.hasElements(_feedChoices))
			{
				return null;
			}
			return (FeedChoice)JColl.find(_feedChoices, new FeedChoiceKeyPredicate(this, key));
		}

		/// <summary>
		/// Makes the choice the selected one: its key is saved for the explorer view and the
		/// activity manager polls its feed from now on.
		/// </summary>
		protected internal virtual void setSelectedChoice(FeedChoice choice)
		{
			_selectedChoice = choice;
			if (choice == null)
			{
				return;
			}
			if (isExplorer())
			{
				saveData(SELECTED_CHOICE, choice.getKey());
			}
			if (_activityManager != null)
			{
				_activityManager.setFeedName(choice.getFeedName());
			}
		}

		/// <summary>Only a choice other than the selected one (by key) is selected again.</summary>
		protected internal virtual bool shouldSelectChoice(FeedChoice choice)
		{
			return _selectedChoice == null || !JTextUtil.nullEquals(_selectedChoice.getKey(), choice.getKey());
		}

		/// <summary>
		/// Switches to another feed: the list shown belongs to the old feed, so the new one is
		/// loaded in full.
		/// </summary>
		protected internal virtual void selectChoice(FeedChoice choice)
		{
			FeedChoice known = findFeedChoice(choice.getKey());
			setSelectedChoice(known != null ? known : choice);
			_selectedChoice.setDirty(false);
			refresh(new FeedGetParams(new RefreshType.Full()));
		}

		#endregion

		#region Hooks

		/// <summary>Runs after the adapter factories are registered in the explorer view.</summary>
		protected internal virtual void afterRegisterAdapterFactories()
		{
		}

		/// <summary>An item of the view now stands for another activity (its user changed).</summary>
		protected internal virtual void modifyActivity(IUserActivity prevActivity, IUserActivity newActivity)
		{
		}

		protected internal virtual string getNoMatchForFilterMessage()
		{
			return ActivitiesMessages.NoMatchForFilter;
		}

		/// <summary>The selected feed's own empty text when it has one.</summary>
		protected internal virtual string getNoContentsMessage()
		{
			if (_selectedChoice != null && JTextUtil.notEmpty(_selectedChoice.getEmptyMessage()))
			{
				return _selectedChoice.getEmptyMessage();
			}
			return ActivitiesMessages.NoUpdatesToDisplay;
		}

		#endregion

		#region Query life cycle

		/// <summary>Shows the wait cursor over the list while a query shown to the user runs.</summary>
		protected internal virtual void doToggleCursor(bool toggle)
		{
			if (!toggle)
			{
				return;
			}
			isRendering = true;
			JUIUtil.syncExec(new CursorRunnable(this, true));
		}

		/// <summary>The query is over: the cursor comes back and the pager stops running.</summary>
		protected internal virtual void onQueryFinished()
		{
			isRendering = false;
			JUIUtil.syncExec(new CursorRunnable(this, false));
			onPageLoaded();
		}

		/// <summary>
		/// Starts the log of a rendering pass. With FINE logging on, the pass records what it adds;
		/// the comparator prints that record when a thread root is missing.
		/// </summary>
		protected internal virtual void createAnActivity()
		{
			_logBuf = Log.isLoggable(Level.FINE) ? new java.lang.StringBuffer() : null;
		}

		/// <summary>The activity types on offer changed: the new ones get a filter state.</summary>
		protected internal virtual void availableActivities()
		{
			addActivityManagerFilters();
		}

		protected internal virtual void displayErrorMessage(List errors, System.Exception cause)
		{
			showErrorMessage(errors, cause);
		}

		protected internal virtual bool isMoreActivitiesAvailable()
		{
			return _nextPageDescriptors != null && hasNextPage();
		}

		/// <summary>Shows the "more" link when another page exists and the count of threads shown.</summary>
		protected internal virtual void checkPaging(bool moreAvailable)
		{
			if (_pagingControl == null)
			{
				return;
			}
			setShowMoreVisibie(moreAvailable);
			updatePagerIfNeed(getDisplayedParentItemsCount());
		}

		/// <summary>
		/// Records per source the newest activity date now shown (in UTC, as isMoreRecent compares),
		/// and saves the marks while the user looks at the view.
		/// </summary>
		protected internal virtual void updateOListeners(List sourceKeys)
		{
			_sourceKeys = sourceKeys;
			RepeaterModel model = _repeater.getModel();
			if (model == null || sourceKeys == null)
			{
				return;
			}
			Iterator it = model.getItems().iterator();
			while (it.hasNext())
			{
				IUserActivity activity = ((UserActivityRepeaterItem)it.next()).getActivity();
				string sourceKey = activity.getSourceKey();
				if (activity.getDate() == null || !sourceKeys.contains(sourceKey))
				{
					continue;
				}
				java.util.Date date = DateTimeConverter.localToUTC(activity.getDate());
				if (JTextUtil.isBigger(date, _queryTimestamps.get(sourceKey)))
				{
					_queryTimestamps.put(sourceKey, date);
				}
			}
			if (isActive())
			{
				markUpdateState();
			}
		}

		/// <summary>After a status update was posted, the posted entry is selected.</summary>
		protected internal virtual void updateSelection(ActivityEventData data)
		{
			FeedGetParams prms = data.getFeedGetParams();
			object posted = (prms == null || prms.props == null) ? null : prms.props.getProperty("POST_RESULT_ENTRY");
			if (posted is com.daltedor.social.IListEntry)
			{
				JUIUtil.syncExec(new SelectEntryRunnable(this, ((com.daltedor.social.IListEntry)posted).getId()));
			}
		}

		#endregion

		#region Result to items

		/// <summary>The activities of the result that are new to the view, each kept once.</summary>
		protected internal virtual List getItemsToRender(ActivityEventType type, ActivityEventData data, DefaultRepeaterModel model)
		{
			return removeConflictedActivities(getNewActivities(type, data, model));
		}

		/// <summary>Repeater items for the activities, each activity kept once.</summary>
		protected internal virtual List getItemsToRender(List activities)
		{
			return convertIntoRepeaterItems(removeConflictedActivities(activities));
		}

		/// <summary>
		/// Takes the result's paging state and returns its activities the view does not show yet.
		/// Activities already shown take over the state of their newer copy.
		/// </summary>
		protected internal virtual List getNewActivities(ActivityEventType type, ActivityEventData data, DefaultRepeaterModel model)
		{
			if (type == ActivityEventType.RELOAD && !isPageResult(data))
			{
				_nextPageDescriptors = null;
			}
			if (data.getNextPageDescriptors() != null)
			{
				updateNextPageDescriptor(data);
			}
			List result = new java.util.ArrayList();
			if (type == ActivityEventType.TODO_LIST || data.getActivities() == null)
			{
				return result;
			}
			java.util.Map shown = new java.util.HashMap();
			if (model != null)
			{
				Iterator items = model.getItems().iterator();
				while (items.hasNext())
				{
					IUserActivity activity = ((UserActivityRepeaterItem)items.next()).getActivity();
					shown.put(activity.getUniqueID(), activity);
				}
			}
			Iterator it = data.getActivities().iterator();
			while (it.hasNext())
			{
				IUserActivity activity = (IUserActivity)it.next();
				IUserActivity old = (IUserActivity)shown.get(activity.getUniqueID());
				if (old == null)
				{
					result.add(activity);
					if (_logBuf != null)
					{
						_logBuf.append("new ").append(activity.getUniqueID()).append(" ParentId=").append(activity.getParentId()).append('\n');
					}
				}
				else if (old != activity)
				{
					old.updateFrom(activity);
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps one activity per unique ID (several sources can report the same item): the
		/// latest one wins.
		/// </summary>
		protected internal virtual List removeConflictedActivities(List activities)
		{
			java.util.LinkedHashMap unique = new java.util.LinkedHashMap();
			Iterator it = activities.iterator();
			while (it.hasNext())
			{
				IUserActivity activity = (IUserActivity)it.next();
				IUserActivity kept = (IUserActivity)unique.get(activity.getUniqueID());
				if (kept == null || JTextUtil.isBigger(activity.getDate(), kept.getDate()))
				{
					unique.put(activity.getUniqueID(), activity);
				}
			}
			return new java.util.ArrayList(unique.values());
		}

		protected internal virtual List convertIntoRepeaterItems(List activities)
		{
			List items = new java.util.ArrayList(activities.size());
			Iterator it = activities.iterator();
			while (it.hasNext())
			{
				items.add(new UserActivityRepeaterItem((IUserActivity)it.next()));
			}
			return items;
		}

		/// <summary>
		/// New activities of a rollup (one thread summed up as one entry) replace the rollup's
		/// entries shown so far. Returns the new activities.
		/// </summary>
		protected internal virtual List removeActivitiesFromRollup(List newActivities)
		{
			DefaultRepeaterModel model = (DefaultRepeaterModel)_repeater.getModel();
			if (model == null)
			{
				return newActivities;
			}
			java.util.Set rollupIds = new java.util.HashSet();
			Iterator it = newActivities.iterator();
			while (it.hasNext())
			{
				string rollupId = ((IUserActivity)it.next()).getString("activity.rollup.id");
				if (rollupId != null)
				{
					rollupIds.add(rollupId);
				}
			}
			if (rollupIds.isEmpty())
			{
				return newActivities;
			}
			object[] shown = model.getItems().toArray();
			foreach (UserActivityRepeaterItem item in shown)
			{
				if (rollupIds.contains(item.getActivity().getString("activity.rollup.id")))
				{
					model.removeItem(item);
				}
			}
			return newActivities;
		}

		/// <summary>
		/// Notes in the rendering log the new replies whose thread root is neither shown nor among
		/// the new items: the comparator cannot place them in their thread and prints this log.
		/// </summary>
		protected internal virtual void handleChildItems(List items)
		{
			noteOrphanReplies(items, _repeater.getModel());
		}

		private void noteOrphanReplies(List items, RepeaterModel model)
		{
			if (_logBuf == null)
			{
				return;
			}
			java.util.Set ids = new java.util.HashSet();
			if (model != null)
			{
				Iterator shown = model.getItems().iterator();
				while (shown.hasNext())
				{
					ids.add(((UserActivityRepeaterItem)shown.next()).getActivity().getUniqueID());
				}
			}
			Iterator it = items.iterator();
			while (it.hasNext())
			{
				ids.add(((UserActivityRepeaterItem)it.next()).getActivity().getUniqueID());
			}
			it = items.iterator();
			while (it.hasNext())
			{
				IUserActivity activity = ((UserActivityRepeaterItem)it.next()).getActivity();
				if (activity.getParentId() != null && !ids.contains(activity.getParentId()))
				{
					_logBuf.append("reply without its thread ").append(activity.getUniqueID()).append(" ParentId=").append(activity.getParentId()).append('\n');
				}
			}
		}

		#endregion

		#region Model updates

		/// <summary>
		/// A next page is added to the list; any other result replaces what is shown.
		/// </summary>
		protected internal virtual void onUpdateOther(DefaultRepeaterModel model, ActivityEventData data, List items)
		{
			if (model != null && !model.isEmpty() && isPageResult(data))
			{
				addNewActivities(notShown(model, items), null);
				return;
			}
			List shown = new java.util.ArrayList(items);
			noteOrphanReplies(shown, null);
			DefaultRepeaterModel newModel = new DefaultRepeaterModel(shown);
			UserProfileSet profiles = new UserProfileSet();
			Iterator it = shown.iterator();
			while (it.hasNext())
			{
				UserProfile2 profile = ((UserActivityRepeaterItem)it.next()).getActivity().getUserInfo().getProfile2();
				if (profile != null)
				{
					profiles.add(profile);
				}
			}
			profiles.addListener(new UserModificationListener(this, newModel, newModel));
			newModel.setProfileSet(profiles);
			_currentSet = profiles;
			JUIUtil.syncExec(new SetModelRunnable(this, newModel));
		}

		/// <summary>
		/// A to-do list result brings the current items of its sources without marking them new.
		/// </summary>
		protected internal virtual void onUpdateTodoList(DefaultRepeaterModel model, ActivityEventData data)
		{
			fullSyncSourceActivities(model, data, getItemsToRender(data.getActivities()));
		}

		/// <summary>The items of the result's sources become exactly the given ones.</summary>
		protected internal virtual void fullSyncSourceActivities(DefaultRepeaterModel model, ActivityEventData data, List items)
		{
			removeSourceActivities(model, data);
			List added = new java.util.ArrayList(items);
			handleChildItems(added);
			model.addItems(added);
		}

		/// <summary>Takes the items of the result's sources out of the list.</summary>
		protected internal virtual void removeSourceActivities(DefaultRepeaterModel model, ActivityEventData data)
		{
			List sourceKeys = data.getSourceKeys();
			if (sourceKeys == null)
			{
				return;
			}
			foreach (UserActivityRepeaterItem item in model.getItems().toArray())
			{
				if (sourceKeys.contains(item.getActivity().getSourceKey()))
				{
					model.removeItem(item);
				}
			}
		}

		/// <summary>The number of threads (items without a parent) that pass the filters.</summary>
		protected internal virtual int getDisplayedParentItemsCount()
		{
			int count = 0;
			foreach (IUserActivity activity in _displayedItems.keySet().toArray())
			{
				if (activity.getParentId() == null)
				{
					count++;
				}
			}
			return count;
		}

		protected internal virtual void onRepeaterItemPaint(UserActivityRepeaterItem item, Composite control)
		{
			afterOnRepeaterItemPaint(item, control);
		}

		/// <summary>The items a model does not hold yet (by activity unique ID).</summary>
		private static List notShown(DefaultRepeaterModel model, List items)
		{
			java.util.Set ids = new java.util.HashSet();
			Iterator shown = model.getItems().iterator();
			while (shown.hasNext())
			{
				ids.add(((UserActivityRepeaterItem)shown.next()).getActivity().getUniqueID());
			}
			List result = new java.util.ArrayList();
			Iterator it = items.iterator();
			while (it.hasNext())
			{
				UserActivityRepeaterItem item = (UserActivityRepeaterItem)it.next();
				if (!ids.contains(item.getActivity().getUniqueID()))
				{
					result.add(item);
				}
			}
			return result;
		}

		/// <summary>A result asked for with the next-page descriptors (the "more" link).</summary>
		private static bool isPageResult(ActivityEventData data)
		{
			FeedGetParams prms = data.getFeedGetParams();
			return prms != null && prms.props != null && prms.props.getProperty("PROP_PAGE_DESCRIPTORS") != null;
		}

		/// <summary>The repeater items whose activity the profile's user did.</summary>
		protected internal virtual UserActivityRepeaterItem[] findItemsForProfile(UserProfile2 profile)
		{
			List found = new java.util.ArrayList();
			RepeaterModel model = _repeater.getModel();
			if (model != null)
			{
				Iterator it = model.getItems().iterator();
				while (it.hasNext())
				{
					UserActivityRepeaterItem item = (UserActivityRepeaterItem)it.next();
					if (UserProfileSet.matches(item.getActivity().getUserInfo().getProfile2(), profile))
					{
						found.add(item);
					}
				}
			}
			return (UserActivityRepeaterItem[])found.toArray(new UserActivityRepeaterItem[0]);
		}

		#endregion

		internal partial class ItemPaintListener
		{
			public virtual void onItemPaint(RepeaterItem item, Composite control)
			{
				view.onRepeaterItemPaint((UserActivityRepeaterItem)item, control);
			}
		}

		internal class CursorRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly GenericView _view;

			private readonly bool _wait;

			internal CursorRunnable(GenericView view, bool wait)
			{
				_view = view;
				_wait = wait;
			}

			public virtual void run()
			{
				if (_view.isDisposed() || _view._repeater.isTableDisposed())
				{
					return;
				}
				if (_view._cursor == null)
				{
					_view._cursor = new CursorSuspender(_view._repeater.getControl());
				}
				if (_wait)
				{
					_view._cursor.waitCursor();
				}
				else
				{
					_view._cursor.resumeCursor();
				}
			}
		}

		internal class SetModelRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly GenericView _view;

			private readonly DefaultRepeaterModel _model;

			internal SetModelRunnable(GenericView view, DefaultRepeaterModel model)
			{
				_view = view;
				_model = model;
			}

			public virtual void run()
			{
				if (!_view.isDisposed() && !_view._repeater.isTableDisposed())
				{
					_view._repeater.setModel(_model);
				}
			}
		}

		internal class SelectEntryRunnable : java.lang.Object, java.lang.Runnable, Predicate
		{
			private readonly GenericView _view;

			private readonly string _entryId;

			internal SelectEntryRunnable(GenericView view, string entryId)
			{
				_view = view;
				_entryId = entryId;
			}

			public virtual bool evaluate(object obj)
			{
				return _entryId != null && _entryId.Equals(((UserActivityRepeaterItem)obj).getActivity().getString("id"));
			}

			public virtual void run()
			{
				if (_view.isDisposed() || _view._repeater.isTableDisposed())
				{
					return;
				}
				RepeaterItem item = _view._repeater.getFirstItemWhere(this);
				if (item != null)
				{
					_view._repeater.setSelectedItem(item);
				}
			}
		}
	}
}
