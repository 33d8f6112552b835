/*
 * Shows a profile's recent activities in a sidebar business card. The constructor builds a "recent
 * updates" header strip. For profiles from the social site it then shows an animated loading label
 * and starts a background FetchActivitiesJob on the profile's own ActivityManager. For any other
 * profile it shows a not-located message instead. UpdatesListener takes the manager's result
 * event, detaches itself, and runs onEndQuery on the UI thread. onEndQuery replaces the loading
 * label with either a message or a repeater of top-level activities sorted newest first, then
 * notifies the IEventListeners registered through addListener.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	using global::com.daltedor.common;
	using global::com.daltedor.common.controls;
	using global::com.daltedor.contentlibrary;
	using global::com.daltedor.sharepoint.sidebar;
	using global::com.daltedor.sharepoint.sidebar.controls.repeater;
	using global::com.daltedor.sharepoint.sidebar.events;
	using global::com.daltedor.sharepoint.sidebar.social;
	using global::com.daltedor.sharepoint.sidebar.tabs;
	using global::com.daltedor.sharepoint.sidebar.toolkit;
	using global::com.daltedor.sharepoint.social.profile;
	using global::com.daltedor.sharepoint.social.profile.sidebar.activities;
	using global::com.daltedor.sharepoint.social.profile.sidebar.activities.events;
	using global::com.daltedor.utils;
	using global::ikvm.@internal;
	using global::Obvaro.SDK.Social.Internal;
	using global::java.beans;
	using global::java.lang;
	using global::java.util;
	using global::java.util.function;
	using global::java.util.logging;
	using global::org.eclipse.core.runtime.jobs;
	using global::org.eclipse.swt;
	using global::org.eclipse.swt.events;
	using global::org.eclipse.swt.graphics;
	using global::org.eclipse.swt.layout;
	using global::org.eclipse.swt.widgets;
	using Event = global::com.daltedor.sharepoint.sidebar.events.Event;
	using List = global::java.util.List;
	
	public partial class ProfileActivitiesControl	: TightContainer
	{
		public ProfileActivitiesControl(UserProfile2 profile, Composite parent, int style)
			: base(parent, style)
		{
			// Guarded by lock(this) in addListener, removeListener and getListeners, so listeners
			// can be added or removed while completed() is dispatching from a copy.
			_listeners = new ArrayList();
			string displayName = profile.getDisplayName();
			_userId = profile.getAccountName();
			// _userName is the display name or, through valOrDefault, the e-mail address; it only
			// fills the "has no activities" message in onEndQuery.
			_userName = JTextUtil.valOrDefault(displayName, profile.getEMail());
			// Each control owns its own manager; ActivityManagerDisposer disposes it when this
			// widget is disposed.
			_activityManager = new ProfileActivityManager(profile);
			addDisposeListener((DisposeListener)new ActivityManagerDisposer(this));
			// Header strip: a filled, top-aligned composite holding the title label, with
			// separators and a status background.
			_gridContainer = new Composite((Composite)this, SWT.NONE);
			((Control)_gridContainer).setLayoutData((object)new GridData(SWT.FILL, SWT.TOP, true, false));
			_gridContainer.setLayout((Layout)new GridLayout());
			((Widget)_gridContainer).setData("NO_INHERIT_BACKGROUND", (object)"NO_INHERIT_BACKGROUND");
			((Control)_gridContainer).setBackground(Constants.STATUS_BACKGROUND);
			((Control)_gridContainer).addControlListener((ControlListener)new GridContainerResizeListener(this));
			JUIUtil.setHorizontalSeparators((Control)_gridContainer, Constants.STATUS_BORDER);
			Label label = new Label(_gridContainer, SWT.NONE);
			((Control)label).setLayoutData((object)new GridData(SWT.LEFT, SWT.CENTER, true, true));
			label.setText(BizcardMessages.RecentUpdates);
			((Control)label).setForeground(BizcardColors.TITLE_TEXT);
			// Only social-site profiles trigger a fetch. Otherwise the message is shown at once
			// and completed() is never called, so registered listeners get no event.
			if (UserProfileHelper.fromSocialSite(profile))
			{
				// The loading label sits in this container below the header. Keeping it in
				// _visibleControl lets onEndQuery dispose it when the result arrives.
				LoadingLabel loadingLabel = new LoadingLabel((Composite)this, SWT.NONE, BizcardMessages.ReceivingActivities, Constants.getStream(ClassLiteral<SocialImages>.Value, "", "AjaxLoader.Animated", ".gif"), SocialImages.getImage("AjaxLoader.Animated"));
				((Control)loadingLabel).setLayoutData((object)new GridData(SWT.CENTER, SWT.TOP, false, false));
				loadingLabel.start();
				_visibleControl = loadingLabel;
				// Called after _visibleControl is set, because onEndQuery disposes whatever
				// _visibleControl holds.
				addUpdates();
			}
			else
			{
				createMessage(global::com.daltedor.sharepoint.social.profile.Messages.PersonWasNotLocated);
			}
		}
		
		public virtual void addListener(IEventListener listener)
		{
			lock (this)
			{
				_listeners.add(listener);
			}
		}
		
		public virtual void removeListener(IEventListener listener)
		{
			lock (this)
			{
				_listeners.remove((object)listener);
			}
		}
		
		private void addUpdates()
		{
			// The listener is registered before the job is scheduled; a result event fired before
			// registration would never reach this control.
			UpdatesListener updatesListener = new UpdatesListener(this);
			_activityManager.addListener((IEventListener)updatesListener);
			// true is passed to SecondJob as noThrow.
			new FetchActivitiesJob(this, true).schedule();
		}
		
		private void createMessage(string msg)
		{
			// SWT.WRAP with a filling, grabbing GridData lets long messages wrap to the card
			// width, indented 5 pixels on both axes.
			Label label = new Label((Composite)this, SWT.WRAP);
			GridData gridData = new GridData(SWT.FILL, SWT.TOP, true, true);
			gridData.verticalIndent = 5;
			gridData.horizontalIndent = 5;
			((Control)label).setLayoutData((object)gridData);
			label.setText(msg);
			_visibleControl = label;
		}
		
		private void completed()
		{
			// A single Event whose source is this control is sent to every listener.
			Event @event = new Event((object)this);
			IEventListener[] listeners = getListeners();
			int i = 0;
			while (i < listeners.Length)
			{
				IEventListener iEventListener = listeners[i];
				iEventListener.handleEvent(@event);
				i++;
			}
		}
		
		/// <summary>
		/// Returns a copy taken under the lock, so handlers run outside it and may add or remove
		/// listeners without disturbing the loop in completed().
		/// </summary>
		private IEventListener[] getListeners()
		{
			lock (this)
			{
				return (IEventListener[])_listeners.toArray((object[])new IEventListener[0]);
			}
		}
		
		/// <summary>
		/// Runs on the UI thread through EndQueryRunner. It returns early if the card was disposed
		/// while the fetch was running.
		/// </summary>
		private void onEndQuery(List activities, Date startTime, ActivityEventType type)
		{
			if (isDisposed())
			{
				return;
			}
			// Removes the loading label; on this path it is always the control held in
			// _visibleControl.
			JUIUtil.safeDispose((Widget)_visibleControl);
			// FAILED wins even when activities were returned. For example, a FAILED event carrying
			// 3 activities shows ReceivingFailed, while a successful event with null or 0
			// activities shows HasNoActivities formatted with _userName.
			if (type == ActivityEventType.FAILED || activities == null || activities.size() == 0)
			{
				string text;
				if (type == ActivityEventType.FAILED)
				{
					text = BizcardMessages.ReceivingFailed;
				}
				else
				{
					text = JTextUtil.format(BizcardMessages.HasNoActivities, new object[1] { _userName });
				}
				createMessage(text);
				// The new label is created after the last layout, so the container must be laid
				// out again to size it.
				layout(true);
				completed();
			}
			else
			{
				// The repeater is created inside this container. Redraw stays off while its model,
				// layout data, comparator and filter are set, and is switched back on at the end
				// of this method.
				ProfileActivitiesRepeater profileActivitiesRepeater = new ProfileActivitiesRepeater(this, (Composite)this, Repeater.RepeaterControlType.FILL);
				profileActivitiesRepeater.setRedraw(false);
				ArrayList arrayList = new ArrayList();
				Iterator iterator = activities.iterator();
				while (iterator.hasNext())
				{
					IUserActivity userActivity = (IUserActivity)iterator.next();
					// Every activity, replies included, goes into the model;
					// TopLevelActivityFilter hides the ones that have a parent.
					arrayList.add(new ProfileActivitiesRepeaterItem(this, userActivity));
				}
				profileActivitiesRepeater.setModel((RepeaterModel)new DefaultRepeaterModel((List)arrayList));
				profileActivitiesRepeater.setLayoutData((object)new GridData(SWT.FILL, SWT.FILL, true, true));
				profileActivitiesRepeater.setComparator((Comparator)new ActivityDateComparator(this));
				profileActivitiesRepeater.addFilter((RepeaterFilter)new TopLevelActivityFilter(this));
				// Lays out the parent and all descendants, since adding the list changes the
				// card's height.
				getParent().layout(true, true);
				// Listeners are notified here, and FirstPaintListener notifies them again once the
				// list first paints.
				completed();
				// Added before redraw is turned back on, so the first paint that follows is
				// caught.
				profileActivitiesRepeater.getControl().addPaintListener((PaintListener)new FirstPaintListener(this, profileActivitiesRepeater));
				profileActivitiesRepeater.setRedraw(true);
			}
		}
		
		internal partial class ProfileActivitiesRepeater : Repeater
		{
			private Logger Log;
			
			internal ProfileActivitiesControl _owner;

			/// <summary>The list of a profile's activities, each shown by the owner's item template.</summary>
			internal ProfileActivitiesRepeater(ProfileActivitiesControl owner, Composite parent, Repeater.RepeaterControlType controlType)
				: base(parent, new ProfileActivitiesRepeaterItemTemplate(owner), controlType)
			{
				_owner = owner;
				Log = Logger.getLogger(typeof(ProfileActivitiesRepeater).FullName);
			}
			
			protected internal virtual void onControlCreated(Control ctrl, ProfileActivitiesRepeaterItem item)
			{
			}
			
			/// <summary>
			/// Failures while building an item's control are logged at SEVERE with the exception's
			/// message.
			/// </summary>
			protected internal override void onControlCreationFailed(global::System.Exception e)
			{
				Log.log(Level.SEVERE, Throwable.instancehelper_getMessage(e), e);
			}
			
			protected internal override void onControlCreated(Control c, RepeaterItem ri)
			{
				// Bridges the repeater's untyped callback to the typed overload; the cast assumes
				// every model item is a ProfileActivitiesRepeaterItem.
				onControlCreated(c, (ProfileActivitiesRepeaterItem)(object)ri);
			}
		}
		
		internal sealed class ProfileActivitiesRepeaterItem : Object, RepeaterItem, PropertyChangeListener, EventListener
		{
			private IUserActivity _userActivity;
			
			internal ProfileActivitiesControl _owner;
			
			public ProfileActivitiesRepeaterItem(ProfileActivitiesControl pac, IUserActivity userActivity)
			{
				_owner = pac;
				_userActivity = userActivity;
			}
			
			public IUserActivity getActivity()
			{
				return _userActivity;
			}
			
			public void propertyChange(PropertyChangeEvent arg0)
			{
			}
			
			public override int hashCode()
			{
				// Hash and equality both depend only on the wrapped activity, so two wrappers of
				// the same activity compare equal; an item with no activity hashes to 0.
				return (_userActivity != null) ? Object.instancehelper_hashCode((object)_userActivity) : 0;
			}
			
			public bool isTopLevel()
			{
				// An activity with no parent id is a top-level entry rather than a reply. The cast
				// assumes the activity also implements IFeedItemView.
				return ((IFeedItemView)_userActivity).getParentId() == null;
			}
			
			public override bool equals(object that)
			{
				if (!(that is ProfileActivitiesRepeaterItem))
				{
					return false;
				}
				return JTextUtil.nullEquals((object)_userActivity, (object)((ProfileActivitiesRepeaterItem)that)._userActivity);
			}
		}
		
		internal class ProfileActivitiesRepeaterItemTemplate : Object, RepeaterItemTemplate
		{
			internal ProfileActivitiesControl _owner;
			
			public ProfileActivitiesRepeaterItemTemplate(ProfileActivitiesControl pac)
			{
				_owner = pac;
			}
			
			/// <summary>
			/// Builds one row: an outer container, an inner container of one or two columns holding
			/// the activity content and an optional detail arrow, then a status line with the date.
			/// </summary>
			public virtual Composite createControl(Composite parent, ProfileActivitiesRepeaterItem item)
			{
				TightContainer tightContainer = new TightContainer(parent, SWT.NONE, 1, 0, 2);
				string[] status = null;
				// numberOfComments is stored as a string. For example, "1" gives OneComment, "4"
				// gives ManyComments formatted with "4", and "0" or a missing value leaves status
				// null. A non-numeric value makes Integer.parseInt throw.
				string commentsCount = (string)((IProperties)item.getActivity()).getProperty("numberOfComments");
				if (commentsCount != null && Integer.parseInt(commentsCount) > 0)
				{
					if (String.instancehelper_equals("1", (object)commentsCount))
					{
						status = new string[1] { BizcardMessages.OneComment };
					}
					else
					{
						status = new string[1] { JTextUtil.format(BizcardMessages.ManyComments, new object[1] { commentsCount }) };
					}
				}
				bool supportsMoreDetails = ((IPropertiesBase)item.getActivity()).isTrue("ACTIVITY_SUPPORT_MORE_DETAILS");
				// The second column is reserved for the "show more" arrow, and only when the
				// activity supports more details.
				TightContainer activityContainer = new TightContainer((Composite)tightContainer, SWT.NONE, supportsMoreDetails ? 2 : 1, false, 0, 0);
				((Control)activityContainer).setLayoutData((object)new GridData(SWT.FILL, SWT.FILL, true, true));
				Integer minimumLines = (Integer)((IProperties)item.getActivity()).getProperty("MINIMUM_CONTENT_LINES_NUMBER");
				// Without MINIMUM_CONTENT_LINES_NUMBER the content is given a minimum of 2 lines.
				int lineMin = (minimumLines == null) ? 2 : minimumLines.intValue();
				ActivityControlFactory.createActivityControl((Composite)activityContainer, 64, item.getActivity(), lineMin);
				if (supportsMoreDetails)
				{
					// Looks up the sidebar that owns this shell. The task built from it opens all
					// comments in the full-screen scroller, tagged with the people tab's name and
					// this profile's account name.
					SideBarViewPart sidebarForShell = SideBarViewPart.getSidebarForShell(((Control)parent).getShell());
					IFullScreenScroller fullScreenScroller = (IFullScreenScroller)(object)sidebarForShell.getISidebarImpl();
					Runnable task = BizcardUtils.createAllCommentsTask(item.getActivity(), fullScreenScroller, ((ITab)sidebarForShell.getPeopleTab()).getTabName(), _owner._userId, BizcardUtils.AllCommentsOrigin.FULL_BIZCARD);
					// One of two arrow images is chosen depending on whether the UI is
					// right-to-left.
					FabricImages image = !Utils.IsRightToLeft() ? FabricImages.__nddae338fb6f70500e9f51733 : FabricImages.__nee9747adffac6d8ed7d89218;
					BizcardUtils.createShowMoreArrow(activityContainer, ActivitiesMessages.UpdateDetailsTooltip, image, new ShowMoreRunner(this, task));
				}
				// The status label goes below the activity container and shows the activity date
				// plus the comment-count text, if any.
				ActivityControlFactory.createStatusLabel(item.getActivity().getDate(), tightContainer, status);
				return tightContainer;
			}
			
			public virtual Composite createControl(Composite c, RepeaterItem ri)
			{
				return createControl(c, (ProfileActivitiesRepeaterItem)(object)ri);
			}
		}
		
		internal class ActivityManagerDisposer : Object, DisposeListener
		{
			internal ProfileActivitiesControl _owner;
			
			public virtual void widgetDisposed(DisposeEvent arg0)
			{
				((DisposableBase)_owner._activityManager).dispose();
			}
			
			internal ActivityManagerDisposer(ProfileActivitiesControl pac)
			{
				_owner = pac;
			}
		}
		
		internal class GridContainerResizeListener : ControlAdapter
		{
			internal ProfileActivitiesControl _owner;
			
			/// <summary>
			/// Skipped once the header is disposed. Otherwise the header is laid out and redrawn,
			/// then the Win32 RedrawWindow call erases, invalidates and repaints the parent's frame
			/// and all of its children.
			/// </summary>
			public override void controlResized(ControlEvent e)
			{
				if (JUIUtil.notDisposed((Widget)_owner._gridContainer))
				{
					_owner._gridContainer.layout(true);
					((Control)_owner._gridContainer).redraw();
					global::org.eclipse.swt.@internal.win32.OS.RedrawWindow(((Control)((Control)_owner._gridContainer).getParent()).handle, (global::org.eclipse.swt.@internal.win32.RECT)null, 0L, global::org.eclipse.swt.@internal.win32.OS.RDW_ERASE | global::org.eclipse.swt.@internal.win32.OS.RDW_FRAME | global::org.eclipse.swt.@internal.win32.OS.RDW_INVALIDATE | global::org.eclipse.swt.@internal.win32.OS.RDW_ALLCHILDREN);
				}
			}
			
			internal GridContainerResizeListener(ProfileActivitiesControl pac)
			{
				_owner = pac;
			}
		}
		
		internal class UpdatesListener : Object, IActivityListener, IEventListener
		{
			internal ProfileActivitiesControl _owner;

			/// <summary>
			/// Removes itself before doing anything else, so only the first result event is
			/// handled. syncExec hands the result to the UI thread, where onEndQuery runs.
			/// </summary>
			public virtual void handleEvent(ActivityEvent ae)
			{
				_owner._activityManager.removeListener((IEventListener)this);
				ActivityEventData aed = (ActivityEventData)ae.getData();
				List l = aed.getActivities();
				JUIUtil.syncExec((Runnable)new EndQueryRunner(this, l, aed, ae));
			}
			
			public virtual void handleEvent(Event e)
			{
				// Untyped entry point; it assumes the manager only sends ActivityEvents.
				handleEvent((ActivityEvent)(object)e);
			}
			
			internal UpdatesListener(ProfileActivitiesControl pac)
			{
				_owner = pac;
			}
			
			internal class EndQueryRunner : Object, Runnable
			{
				internal UpdatesListener _listener;
				
				private List _activities;
				
				private ActivityEventData _eventData;
				
				private ActivityEvent _event;
				
				public virtual void run()
				{
					// Passes the fetched list, the query's start time and the event type (such as
					// FAILED) to onEndQuery.
					_listener._owner.onEndQuery(_activities, _eventData.getStartTime(), (ActivityEventType)(object)_event.getType());
				}
				
				internal EndQueryRunner(UpdatesListener pac, List l, ActivityEventData aed, ActivityEvent ae)
				{
					_listener = pac;
					_activities = l;
					_eventData = aed;
					_event = ae;
				}
			}
		}
		
		internal partial class FetchActivitiesJob : SecondJob
		{
			internal ProfileActivitiesControl _owner;

			internal FetchActivitiesJob(ProfileActivitiesControl owner, bool noThrow) : base(noThrow)
			{
				_owner = owner;
			}
			
			/// <summary>
			/// Runs on the job's thread. It asks the manager for a full refresh flagged
			/// PROFILE_ACTIVITIES_VIEW; the result comes back as an event to UpdatesListener.
			/// </summary>
			protected internal override void run()
			{
				FeedGetParams feedGetParams = new FeedGetParams((RefreshType)new RefreshType.Full());
				feedGetParams.props.setProperty("PROFILE_ACTIVITIES_VIEW", (object)Boolean.valueOf(true));
				_owner._activityManager.fetchActivities(feedGetParams);
			}
		}
		
		internal class ActivityDateComparator : Object, Comparator
		{
			internal ProfileActivitiesControl _owner;
			
			public virtual int compare(ProfileActivitiesRepeaterItem x, ProfileActivitiesRepeaterItem y)
			{
				// Arguments are reversed to sort newest first: if x is dated day 1 and y day 5,
				// the result is positive, so y comes before x.
				return y.getActivity().getDate().compareTo(x.getActivity().getDate());
			}
			
			public virtual Comparator thenComparing(Comparator a) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, a);
			
			public virtual Comparator reversed() => Comparator.__n0fc25931f46fc65a052dbe47((Comparator)this);
			
			public virtual Comparator thenComparing(Function a, Comparator b) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, a, b);
			
			public virtual Comparator thenComparing(Function a) => Comparator.__n992a14a2cb15bee3f22bad92((Comparator)this, a);
			
			public virtual Comparator thenComparingInt(ToIntFunction a) => Comparator.__nb04b953c84fde04b7646fdaf((Comparator)this, a);
			
			public virtual Comparator thenComparingLong(ToLongFunction a) => Comparator.__na9863834c1fecd6e3862a9ac((Comparator)this, a);
			
			public virtual Comparator thenComparingDouble(ToDoubleFunction a) => Comparator.__nf585929e0bbd59de4c59f838((Comparator)this, a);
			
			bool Comparator.equals(object a) => Object.instancehelper_equals((object)this, a);
			
			public virtual int compare(object obj1, object obj2)
			{
				return compare((ProfileActivitiesRepeaterItem)obj1, (ProfileActivitiesRepeaterItem)obj2);
			}
			
			internal ActivityDateComparator(ProfileActivitiesControl pac)
			{
				_owner = pac;
			}
		}
		
		internal class TopLevelActivityFilter : RepeaterFilterAdapter
		{
			internal ProfileActivitiesControl _owner;
			
			public virtual bool select(ProfileActivitiesRepeaterItem item)
			{
				// Items whose activity is null or has a parent id (replies) are hidden from the
				// list.
				if (item.getActivity() != null && ((IFeedItemView)item.getActivity()).getParentId() == null)
				{
					return true;
				}
				return false;
			}
			
			public override bool select(RepeaterItem ri)
			{
				return select((ProfileActivitiesRepeaterItem)(object)ri);
			}
			
			internal TopLevelActivityFilter(ProfileActivitiesControl pac)
			{
				_owner = pac;
			}
		}
		
		internal class FirstPaintListener : Object, PaintListener
		{
			internal ProfileActivitiesControl _owner;
			
			private ProfileActivitiesRepeater _repeater;
			
			public virtual void paintControl(PaintEvent arg0)
			{
				// Detaches on the first paint, so this path calls completed() exactly once.
				_repeater.getControl().removePaintListener((PaintListener)this);
				_owner.completed();
			}
			
			internal FirstPaintListener(ProfileActivitiesControl pac, ProfileActivitiesRepeater pacpar)
			{
				_owner = pac;
				_repeater = pacpar;
			}
		}
		
		internal class ShowMoreRunner : Object, Runnable
		{
			internal ProfileActivitiesRepeaterItemTemplate _template;
			
			private Runnable _task;
			
			public virtual void run()
			{
				// Runs the all-comments task built in createControl when the arrow is activated.
				_task.run();
			}
			
			internal ShowMoreRunner(ProfileActivitiesRepeaterItemTemplate pacparit, Runnable r)
			{
				_template = pacparit;
				_task = r;
			}
		}
		
		private const int MAX_ACTIVITIES_NUM = 100;
		
		private ActivityManager _activityManager;
		
		private string _userId;
		
		private string _userName;
		
		private List _listeners;
		
		private Control _visibleControl;
		
		private Composite _gridContainer;
	}
}
