/*
 * Gives a profile sidebar feed view its teardown, its selection and history accessors, and static
 * helpers that let its nested classes reach the view's private members. ActivityListener wraps
 * each incoming activity event in an EndQueryTask and passes it to JUIUtil.syncExec, which ends in
 * the view's onEndQuery. RepeaterListener reacts to a single repeater event type by refreshing the
 * pager with the displayed parent item count. RepeaterComparator keeps each thread of activities
 * together under its root activity, puts newer roots first, and places replies after their root.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
using com.daltedor.sharepoint.social.profile.sidebar.activities.repeater;
using Obvaro.SDK.Social.Internal;
using org.eclipse.swt.graphics;
using java.util;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	
	
	public abstract partial class GenericView : __WorkaroundBaseClass__.com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView
	{
		/// <summary>
		/// Teardown runs in a fixed order: the status listener is removed, the current set is
		/// disposed and cleared, the view detaches from the activity manager, and then the repeater
		/// and synchronizer are shut down. The base class disposal runs last.
		/// </summary>
		protected internal override void disposeInternal()
		{
			removeStatusUpdateListener();
			if (_currentSet != null)
			{
				_currentSet.dispose();
				_currentSet = null;
			}
			if (_activityManager != null)
			{
				_activityManager.removeListener(_activityListener);
				// The manager is disposed only when this view owns it. Otherwise only this view's
				// listener is removed, and the manager is left running.
				if (isActivityManagerOwner())
				{
					_activityManager.dispose();
				}
			}
			JUIUtil.safeDispose(_repeater);
			_synchronizer.shutdown();
			_synchronizer = null;
			removeStatusUpdateListener();
			base.disposeInternal();
		}
		
		
		/// <summary>
		/// Base adapter factories are always registered. afterRegisterAdapterFactories runs only
		/// when isExplorer returns true.
		/// </summary>
		public override void registerAdapterFactories(object key)
		{
			base.registerAdapterFactories(key);
			if (!isExplorer()) 
				return;
			afterRegisterAdapterFactories();
		}
		
		
		/// <summary>
		/// Builds a new list of the activities behind the repeater items, in model order. When the
		/// repeater has no model, the list is empty. The cast expects every model item to be a
		/// UserActivityRepeaterItem; any other item type throws.
		/// </summary>
		public virtual List getUserActivities()
		{
			var returnValue = new ArrayList();
			if (_repeater.getModel() != null)
			{
				var iter = _repeater.getModel().getItems().iterator();
				while (iter.hasNext())
				{
					var uari = (UserActivityRepeaterItem)iter.next();
					returnValue.add(uari.getActivity());
				}
			}
			return returnValue;
		}
		
		
		public virtual int getSelectedIndex()
		{
			return _repeater.getSelectedIndex();
		}
		
		
		
		/// <summary>
		/// The index is handed to the repeater's setSelectedItem.
		/// </summary>
		public virtual void setSelectedIndex(int index)
		{
			_repeater.setSelectedItem(index);
		}
		
		
		
		public virtual int getTopIndex()
		{
			return _repeater.getTopIndex();
		}
		
		
		
		public virtual void setTopIndex(int index)
		{
			_repeater.setTopIndex(index);
		}
		
		
		
		/// <summary>
		/// The feed choice stored in the history item is applied before the base restores the rest
		/// of the history. A null choice, or shouldSelectChoice returning false, leaves the current
		/// choice selected.
		/// </summary>
		public override void gotoHistory(IViewHistoryItem historyItem)
		{
			var choice = historyItem.getFeedChoice();
			var flag = (choice != null) && shouldSelectChoice(choice);
			if (flag)
 			{
				selectChoice(choice);
			}
			base.gotoHistory(historyItem);
		}
		
		
		/// <summary>
		/// Creates one history item per feed choice, in the same order as _feedChoices. Returns
		/// null when there are no choices.
		/// </summary>
		public override IViewHistoryItem[] createSubHistoryItems()
		{
			if (JColl.hasElements(_feedChoices))
			{
				IViewHistoryItem[] items = new IViewHistoryItem[_feedChoices.Length];
				for (int i = 0; i < _feedChoices.Length; i++)
				{
					items[i] = createHistoryItem(_feedChoices[i]);
				}
				return items;
			}
			return null;
		}
		
		
		
		public virtual FeedChoice getSelectedChoice()
		{
			return _selectedChoice;
		}
		
		
		
		protected internal virtual FeedChoice createFeedChoice(string name, string key, string feedName, string emptyMessage)
		{
			return new FeedChoice(name, key, feedName, emptyMessage);
		}
		
		
		
		/// <summary>
		/// Marks every choice other than the selected one as dirty, so each is reloaded when it is
		/// next used. The selected choice is found by reference comparison, and its dirty flag is
		/// left as it is.
		/// </summary>
		protected internal virtual void setAllChoicesExceptSelectedDirty()
		{
			FeedChoice[] fecArray = _feedChoices;
			int count = fecArray.Length;
			for (int index = 0; index < count; ++index)
			{
				FeedChoice feedChoice2 = fecArray[index];
				
				if (feedChoice2 != _selectedChoice)
					feedChoice2.setDirty(true);
			}
		}
		
		
		
		/// <summary>
		/// Each static access helper below forwards to one member of the given view, so the nested
		/// listener and comparator classes can reach it. The helpers add no logic of their own.
		/// </summary>
		static internal void accessToggleFilter(GenericView gv, string str)
		{
			gv.toggleFilter(str);
		}
		
		static internal java.util.logging.Logger accessLog()
		{
			return Log;
		}
		
		
		
		static internal void accessSetStatusMessageVisible(GenericView gv, bool b)
		{
			gv.setStatusMessageVisible(b);
		}
		
		
		
		static internal string accessCurrentFilter(GenericView gv)
		{
			return gv.getCurrentFilter();
		}
		
		static internal ISearchServiceAdapter accessSearchAdapter(GenericView gv)
		{
			return gv._searchAdapter;
		}
		
		static internal Map accessMapActs(GenericView gv)
		{
			return gv._mapActs;
		}
		
		
		
		static internal void accessRepeaterItemPaint(GenericView gv, UserActivityRepeaterItem uari, org.eclipse.swt.widgets.Composite c)
		{
 			gv.onRepeaterItemPaint(uari, c);
		}
		
		
		
		static internal int accessDisplayedParentItemsCount(GenericView gv)
		{
			return gv.getDisplayedParentItemsCount();
		}
		
		
		static internal void accessUpdatePagerIfNeed(GenericView gv, int i)
		{
			gv.updatePagerIfNeed(i);
		}
		
		
		static internal void accessFireEvent(GenericView gv, Event e)
		{
			gv.fireEvent(e);
		}
		
		
		static internal void accessConnectToSocialServer(GenericView gv, bool b)
		{
			gv.connectToSocialServer(b);
		}
		
		static internal ActivityManager accessActivityManager(GenericView gv)
		{
			return gv._activityManager;
		}
		
		
		static internal void accessPageLoaded(GenericView gv)
		{
			gv.onPageLoaded();
		}
		
		
		static internal List accessNewActivities(GenericView gv, ActivityEventType aet, ActivityEventData aed, DefaultRepeaterModel drm)
		{
			return gv.getNewActivities(aet, aed, drm);
		}
		
		
		static internal List accessConvertIntoRepeaterItems(GenericView gv, List l)
		{
			return gv.convertIntoRepeaterItems(l);
		}
		
		
		static internal void accessAddStatusUpdateListener(GenericView gv)
		{
			gv.addStatusUpdateListener();
		}
		
		
		static internal void accessInitFilters(GenericView gv)
		{
			gv.initFilters();
		}
		
		
		static internal void accessFullSyncSourceActivities(GenericView gv, DefaultRepeaterModel drm, ActivityEventData aed, List l)
		{
			gv.fullSyncSourceActivities(drm, aed, l);
		}
		
		
		
		static internal void accessRemoveSourceActivities(GenericView gv, DefaultRepeaterModel drm, ActivityEventData aed)
		{
			gv.removeSourceActivities(drm, aed);
		}
		
		
		static internal List accessRemoveConflictedActivities(GenericView gv, List l)
		{
			return gv.removeConflictedActivities(l);
		}
		
		
		static internal void accessAddNewActivities(GenericView gv, List l, string str)
		{
			gv.addNewActivities(l, str);
		}
		
		
		
		static internal void accessUpdateNextPageDescriptor(GenericView gv, ActivityEventData aed)
		{
			gv.updateNextPageDescriptor(aed);
		}
		
		
		/// <summary>
		/// Stores the caller's list reference as is; the list is not copied.
		/// </summary>
		static internal void accessSetSourceKeys(GenericView gv, List l)
		{
			gv._sourceKeys = l;
		}
		
		
		static internal void accessShowErrorMessage(GenericView gv, List l, System.Exception t)
		{
			gv.showErrorMessage(l, t);
		}
		
		
		static internal StyledLabel accessStatusLabel(GenericView gv)
		{
			return gv._statusLabel;
		}
	
		
		static internal Color accessStatusDefaultColor(GenericView gv)
		{
			return gv._statusDefaultColor;
		}

		/// <summary>
		/// Wraps the displayedItems field. Only this class can replace the map.
		/// </summary>
		protected internal java.util.Map _displayedItems
		{
			get { return displayedItems; }
			private set { displayedItems = value; }
		}
		
		/// <summary>
		/// Keeps the view it was created for. The Event overload casts to ActivityEvent, so it
		/// expects only activity events.
		/// </summary>
		internal class ActivityListener : java.lang.Object, IActivityListener, IEventListener
		{
			internal GenericView view;
			
			
			internal ActivityListener(GenericView gv)
			{
				view = gv;
			}
			
			static internal GenericView getView(GenericView.ActivityListener gv)
			{
				return gv.view;
			}
			
			
			public virtual void handleEvent(ActivityEvent ae)
			{
				// The event goes through JUIUtil.syncExec inside an EndQueryTask, so onEndQuery
				// runs within that call rather than directly in the caller.
				JUIUtil.syncExec(new GenericView.ActivityListener.EndQueryTask(this, ae));
			}

			
			public virtual void handleEvent(Event e)
			{
				this.handleEvent((ActivityEvent)e);
			}
			
			internal class EndQueryTask : java.lang.Object, java.lang.Runnable
			{
				internal GenericView.ActivityListener listener;
				
				private ActivityEvent activityEvent;
				
				internal EndQueryTask(GenericView.ActivityListener gv, ActivityEvent ae)
				{
					this.listener = gv;
					this.activityEvent = ae;
				}
				
				
				public virtual void run()
				{
					// Casts the event's type and data to ActivityEventType and ActivityEventData
					// before passing both to the view.
					GenericView.ActivityListener.getView(this.listener).onEndQuery((ActivityEventType)this.activityEvent.getType(), (ActivityEventData)this.activityEvent.getData());
				}
			}
		}
		
		internal class RepeaterListener : java.lang.Object, IEventListener
		{
			internal GenericView view;
			
			private static int[] repeaterEventTypeSwitch;
			
			internal RepeaterListener(GenericView gv)
			{
				this.view = gv;
			}
			
			
			/// <summary>
			/// On first call, builds and caches a table indexed by RepeaterEventType ordinal. Only
			/// __n38780c2f037178e2563c7f52 maps to case 1, and every other type maps to 0. If that
			/// constant is missing at run time, NoSuchFieldError is caught and its entry stays 0.
			/// </summary>
			static internal int[] getRepeaterEventTypeSwitch()
			{
				int[] cached;
				
				if ((cached = repeaterEventTypeSwitch) != null)
					return cached;
				int[] numArray1 = new int[RepeaterEventType.values().Length];
				try
					{
						numArray1[RepeaterEventType.__n38780c2f037178e2563c7f52.ordinal()] = 1;
					}
				catch (java.lang.NoSuchFieldError)
					{
					}
				int[] numArray2 = numArray1;
				repeaterEventTypeSwitch = numArray2;
				return numArray2;
			}
			
			
			public virtual void handleEvent(RepeaterEvent e)
			{
				// For example, an event of type __n38780c2f037178e2563c7f52 looks up 1 and
				// refreshes the pager from the displayed parent item count. Any other type looks
				// up 0 and does nothing.
				switch (RepeaterListener.getRepeaterEventTypeSwitch()[((java.lang.Enum)e.getType()).ordinal()])
				{
				case 1:
					GenericView.accessUpdatePagerIfNeed(this.view, GenericView.accessDisplayedParentItemsCount(this.view));
					break;
				}
			}
			
			
			public virtual void handleEvent(Event e)
			{
				this.handleEvent((RepeaterEvent) e);
			}
		}
		
		internal partial class RepeaterComparator : java.lang.Object, java.util.Comparator
		{
			internal GenericView view;
			
			internal RepeaterComparator(GenericView gv)
			{
				this.view = gv;
			}
			
			/// <summary>
			/// Items in the same thread: a root (no parent id) in the first position sorts first,
			/// then a root in the second position. Otherwise replies are ordered by date, ascending
			/// when the SocialProvider flag is true and descending when it is not. Items in
			/// different threads are ordered by their roots.
			/// </summary>
			public virtual int compare(UserActivityRepeaterItem arg0, UserActivityRepeaterItem arg1)
			{
				var ownerOf1 = getAncestor(arg0.getActivity());
				var ownerOf2 = getAncestor(arg1.getActivity());
				var result = 0;
				// getAncestor returns objects taken from _mapActs, so items in the same thread
				// resolve to the same root instance.
				if (ownerOf1 == ownerOf2) // used == intentionally
				{
					if (((IFeedItemView)arg0.getActivity()).getParentId() == null)
					{
						result = -1;
					}
					else
					{
						if (((IFeedItemView)arg1.getActivity()).getParentId() == null)
						{
							result = 1;
						}
						else
						{
							if (SocialProvider.__n6ff4d4e5856501f7da05075a.isTrue())
							{
								result = arg0.getActivity().getDate().compareTo(arg1.getActivity().getDate());
							}
							else
							{
								result = arg1.getActivity().getDate().compareTo(arg0.getActivity().getDate());
							}
						}
					}
				}
				else
				{
					// Roots are ordered newest first. For example, if arg0's root is dated 10:00
					// and arg1's root 11:00, the result is positive, so arg0's thread comes after
					// arg1's. When the dates are equal, the "id" strings break the tie.
					result = ownerOf2.getDate().compareTo(ownerOf1.getDate());
					if (result == 0)
					{
						result = JTextUtil.compare(((IPropertiesBase)ownerOf1).getString("id"), ((IPropertiesBase)ownerOf2).getString("id"));
					}
				}
				return result;
			}
			
			
			
			/// <summary>
			/// Follows parent ids through _mapActs until it reaches an activity with no parent, and
			/// returns that activity. For example, C with parent B, and B with parent A, resolves C
			/// to B to A and returns A. If a parent id is not in the map, it logs the log buffer
			/// (or a hint to raise the level) and every map entry with its parent id. It then
			/// returns the last activity it resolved, so in the example, with B missing, it returns
			/// C.
			/// </summary>
			private IUserActivity getAncestor(IUserActivity act)
			{
				IUserActivity returnValue = act;
				while (((IFeedItemView)act).getParentId() != null)
				{
					act = (IUserActivity) GenericView.accessMapActs(this.view).get(((IFeedItemView)act).getParentId());
					if (act == null)
					{
						GenericView.accessLog().info(((this.view._logBuf != null) ? this.view._logBuf.toString() : "Turnup Logging level to Fine"));
						GenericView.accessLog().info("!!!!!!!!!!!!! NullPtr in getAncestor: _mapActs dump:");
						var values = GenericView.accessMapActs(this.view).values().iterator();
						while (values.hasNext())
						{
							var item = (IUserActivity)values.next();
							GenericView.accessLog().info(new java.lang.StringBuffer().append(item.getUniqueID()).append(" ").append(item).append(" ParentId=").append(((IFeedItemView)item).getParentId()).toString());
						}
						return returnValue;
					}
					else
					{
						returnValue = act;
						if (!GenericView.assertionsDisabled && (act == null))
						{
							throw new java.lang.AssertionError();
						}
					}
				}
				return act;
			}
		}
	}
}
