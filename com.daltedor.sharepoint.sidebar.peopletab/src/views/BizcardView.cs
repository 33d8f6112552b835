using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.bizcard;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.peopletab.comparators;
using com.daltedor.sharepoint.sidebar.peopletab.controls.repeater;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using java.util.logging;
using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
	/// <summary>
	/// A people view that lists business cards built by profile queries. A query takes the
	/// operators of getQueries, runs them in a job into a fresh repeater model (each profile found
	/// becomes an item of the view's profile type) and hands the model to onQueryResult on the UI
	/// thread, unless a later query started meanwhile. An operator of the view may hand the model
	/// over earlier itself. Card events reach handleBizcardEvent with the card's item.
	/// </summary>
	public abstract class BizcardView : __WorkaroundBaseClass__.com.daltedor.sharepoint.sidebar.peopletab.views.BizcardView
	{
		private static readonly Logger Log = Logger.getLogger(typeof(BizcardView).FullName);

		/// <summary>The actions of a view that shows none.</summary>
		protected internal static readonly IContributionItem[] NoActions = new IContributionItem[0];

		protected internal UserProfileRepeater _repeater;

		/// <summary>The mail provider the views' mail queries come from (null without mail).</summary>
		protected internal MailProvider _queryProvider;

		private int _lastQueryId;

		private bool _refreshOnActivate;

		private bool _userRefreshOnActivate;

		private UserProfileRepeaterItem _historySelection;

		protected BizcardView(PeopleToolBar toolBar, Composite parent)
			: base(toolBar, parent)
		{
			_queryProvider = (MailProvider)IServiceRegistry.instance.getGlobalService(ikvm.@internal.ClassLiteral<MailProvider>.Value);
		}

		/// <summary>The people tab's toolbar the view is on.</summary>
		protected internal virtual PeopleToolBar __n98d3e6e3c4b0b8c2d516e488
		{
			get { return (PeopleToolBar)_toolBar; }
		}

		/// <summary>The mail provider (same as _queryProvider).</summary>
		protected internal virtual MailProvider mailProvider
		{
			get { return _queryProvider; }
		}

		#region results control

		protected internal override void createResultsControl()
		{
			createStatusControl(_resultsContainer);
			_repeater = createUserProfileRepeater(_resultsContainer);
		}

		protected internal virtual UserProfileRepeater createUserProfileRepeater(Composite parent)
		{
			UserProfileRepeater repeater = new CardsRepeater(this, parent, controlType);
			repeater.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			repeater.setBackground(JUIUtil.getAppBackground());
			repeater.setComparator(getComparator());
			return repeater;
		}

		protected internal virtual java.util.Comparator getComparator()
		{
			return new DisplayNameComparer();
		}

		/// <summary>Sorts the cards again by the view's current comparator.</summary>
		protected internal virtual void resetComparator()
		{
			_repeater.setComparator(getComparator());
			_repeater.refresh();
		}

		protected internal virtual void beforeRepeaterItemCreated(UserProfileRepeaterItem item)
		{
		}

		protected internal virtual void afterRepeaterItemCreated(Control ctrl, UserProfileRepeaterItem item)
		{
		}

		protected internal virtual void setRepeaterModel(DefaultRepeaterModel model)
		{
			_repeater.setModel(model);
		}

		protected internal override void setRepeaterRedraw(bool b)
		{
			_repeater.setRedraw(b);
		}

		protected internal virtual UserProfileRepeaterItem getSelectedItem()
		{
			return (UserProfileRepeaterItem)_repeater.getSelectedItem();
		}

		/// <summary>Selects the item of the shown model that stands for the same person, if any.</summary>
		protected internal virtual void setSelection(UserProfileRepeaterItem item)
		{
			RepeaterModel model = _repeater.getModel();
			if (item == null || model == null)
			{
				return;
			}
			int index = model.getItems().indexOf(item);
			if (index >= 0)
			{
				_repeater.setSelectedItem((RepeaterItem)model.getItems().get(index));
			}
		}

		/// <summary>The item that was selected when the last history item was restored.</summary>
		protected internal virtual UserProfileRepeaterItem getHistorySelection()
		{
			return _historySelection;
		}

		#endregion

		#region cards

		/// <summary>
		/// A card asking to show its person opens the full profile; a card asking for a refresh
		/// refreshes the view.
		/// </summary>
		protected internal virtual void handleBizcardEvent(BizcardEvent be, UserProfileRepeaterItem item, UserProfileRepeater repeater)
		{
			object type = be.getType();
			if (type == BizcardEventType.DisplayBizcard)
			{
				onFullProfileSelected(item);
			}
			else if (type == BizcardEventType.Refresh)
			{
				refresh(false);
			}
		}

		/// <summary>Selects the card and asks the tab to show the person's business card.</summary>
		protected internal virtual void onFullProfileSelected(UserProfileRepeaterItem item)
		{
			_repeater.setSelectedItem(item);
			fireEvent(new ViewEvent(ViewEventType.DisplayBizcard, new UserSelectionInfo(item.getProfile2())));
		}

		#endregion

		#region queries

		protected internal abstract QueryOperator[] getQueries(int queryID, DefaultRepeaterModel model, bool userRefresh);

		/// <summary>The type of the items made from the profiles of the given query.</summary>
		protected internal abstract UserProfileType getUserProfileType(int queryNum);

		/// <summary>Whether the presence status of the people is resolved too.</summary>
		protected internal virtual bool showStatus()
		{
			return false;
		}

		protected internal virtual bool keepSelectionBetweenQueries()
		{
			return true;
		}

		protected internal virtual void onBeforeStartQuery(int queryNum)
		{
		}

		/// <summary>A query is dropped once a later one started.</summary>
		protected internal virtual bool isQueryCanceled(int queryID)
		{
			lock (this)
			{
				return queryID != _lastQueryId;
			}
		}

		/// <summary>The model the next query fills.</summary>
		protected internal virtual DefaultRepeaterModel getRepeaterModerForQuery()
		{
			return new DefaultRepeaterModel();
		}

		/// <summary>Adds the mail details of the people found (nothing without a mail provider).</summary>
		protected internal virtual QueryOperator getMailSearchQuery()
		{
			return new OrQueryOperator(_queryProvider == null ? null : _queryProvider.createSearchMailQuery());
		}

		/// <summary>The next query is a user refresh.</summary>
		protected internal virtual void setUserRefreshOnActivate()
		{
			_userRefreshOnActivate = true;
		}

		/// <summary>Cancels the running query: its results will be dropped.</summary>
		protected internal virtual void cancelQuery()
		{
			lock (this)
			{
				_lastQueryId++;
			}
			_isBusy = false;
		}

		public override void refresh(bool userRefresh)
		{
			if (userRefresh)
			{
				_userRefreshOnActivate = true;
			}
			if (isActive())
			{
				startQuery();
			}
			else
			{
				_refreshOnActivate = true;
			}
		}

		protected internal virtual void startQuery()
		{
			bool userRefresh = _userRefreshOnActivate;
			_userRefreshOnActivate = false;
			_refreshOnActivate = false;
			int queryID;
			lock (this)
			{
				queryID = ++_lastQueryId;
			}
			onBeforeStartQuery(queryID);
			DefaultRepeaterModel model = getRepeaterModerForQuery();
			_isBusy = true;
			setStatusMessageVisible(false);
			fireEvent(new ViewEvent(ViewEventType.QueryStarted, this));
			new QueryJob(this, queryID, model, userRefresh).schedule();
		}

		/// <summary>
		/// Shows the model of a query: the empty message when it has no cards, else the cards,
		/// with the person selected before selected again.
		/// </summary>
		protected internal virtual void onQueryResult(DefaultRepeaterModel model, int queryID)
		{
			UserProfileRepeaterItem selected = keepSelectionBetweenQueries() ? getSelectedItem() : null;
			setRepeaterModel(model);
			if (model == null || model.isEmpty())
			{
				showEmptyMessage();
			}
			else
			{
				setStatusMessageVisible(false);
				setSelection(selected);
			}
			if (supportPaging())
			{
				updatePagerIfNeed(model == null ? 0 : model.size());
			}
			if (isActive())
			{
				updateActions();
			}
		}

		/// <summary>Runs on the UI thread when the query's job is done.</summary>
		private void onQueryEnded(int queryID, DefaultRepeaterModel model, System.Exception error)
		{
			if (isQueryCanceled(queryID) || isDisposed())
			{
				if (isDisposed() || _repeater.getModel() != model)
				{
					model.dispose();
				}
				return;
			}
			_isBusy = false;
			if (error != null)
			{
				if (_repeater.getModel() != model)
				{
					model.dispose();
				}
				showErrorMessage(null, error);
			}
			else if (_repeater.getModel() != model)
			{
				onQueryResult(model, queryID);
			}
			else if (model.isEmpty())
			{
				showEmptyMessage();
			}
			fireEvent(new ViewEvent(ViewEventType.QueryEnded, this));
		}

		public override bool isBusy()
		{
			return _isBusy;
		}

		#endregion

		#region view

		/// <summary>A refresh asked for while the view was hidden, or the first connection, runs now.</summary>
		public override void onActivate()
		{
			base.onActivate();
			if (_connectOnActivate || _refreshOnActivate)
			{
				startQuery();
			}
		}

		protected internal override void restoreHistoryItem(IViewHistoryItem historyItem)
		{
			if (historyItem is PeopleHistoryItem)
			{
				restoreHistoryItem((PeopleHistoryItem)historyItem);
			}
			else
			{
				base.restoreHistoryItem(historyItem);
			}
		}

		protected internal virtual void restoreHistoryItem(PeopleHistoryItem historyItem)
		{
			_historySelection = getSelectedItem();
			base.restoreHistoryItem((IViewHistoryItem)historyItem);
		}

		protected internal override void disposeInternal()
		{
			cancelQuery();
			JUIUtil.safeDispose(_repeater);
			base.disposeInternal();
		}

		#endregion

		/// <summary>The repeater of the cards: it tells the view around each card's creation and hands it the card's events.</summary>
		internal class CardsRepeater : UserProfileRepeater
		{
			private readonly BizcardView _view;

			internal CardsRepeater(BizcardView view, Composite parent, RepeaterControlType controlType)
				: base(parent, controlType)
			{
				_view = view;
			}

			protected internal override Composite createControlFromTemplate(TightContainer container, RepeaterItem item)
			{
				_view.beforeRepeaterItemCreated((UserProfileRepeaterItem)item);
				Composite control = base.createControlFromTemplate(container, item);
				_view.afterRepeaterItemCreated(control, (UserProfileRepeaterItem)item);
				return control;
			}

			protected internal override void onControlCreated(Control control, RepeaterItem item)
			{
				base.onControlCreated(control, item);
				if (control is BaseProfileCard)
				{
					((BaseProfileCard)control).addBizcardListener(new CardListener(_view, (UserProfileRepeaterItem)item, this));
				}
			}
		}

		internal class CardListener : java.lang.Object, IBizcardListener
		{
			private readonly BizcardView _view;

			private readonly UserProfileRepeaterItem _item;

			private readonly UserProfileRepeater _repeater;

			internal CardListener(BizcardView view, UserProfileRepeaterItem item, UserProfileRepeater repeater)
			{
				_view = view;
				_item = item;
				_repeater = repeater;
			}

			public virtual void handleEvent(BizcardEvent e)
			{
				_view.handleBizcardEvent(e, _item, _repeater);
			}

			public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
			{
				handleEvent((BizcardEvent)e);
			}
		}

		/// <summary>Keeps the model's items in step with the profiles the query finds.</summary>
		internal class ModelUpdater : EventsAdapter
		{
			private readonly DefaultRepeaterModel _model;

			private readonly UserProfileType _type;

			internal System.Exception _error;

			internal ModelUpdater(DefaultRepeaterModel model, UserProfileType type)
			{
				_model = model;
				_type = type;
			}

			private UserProfileRepeaterItem find(UserProfile2 profile)
			{
				object[] items = _model.getItems().toArray();
				foreach (object item in items)
				{
					if (((UserProfileRepeaterItem)item).getProfile2() == profile)
					{
						return (UserProfileRepeaterItem)item;
					}
				}
				return null;
			}

			public override void onAdd(UserProfile2 profile)
			{
				_model.addItem(new UserProfileRepeaterItem(profile, _type));
			}

			public override void onModify(UserProfile2 prev, UserProfile2 curr)
			{
				UserProfileRepeaterItem item = find(prev);
				int index = item == null ? -1 : _model.getItems().indexOf(item);
				UserProfileRepeaterItem current = new UserProfileRepeaterItem(curr, _type);
				if (index > -1)
				{
					_model.setItem(index, current);
				}
				else
				{
					_model.addItem(current);
				}
			}

			public override void onRemove(UserProfile2 profile)
			{
				UserProfileRepeaterItem item = find(profile);
				if (item != null)
				{
					_model.removeItem(item);
				}
			}

			public override void onError(QueryOperator query, System.Exception cause)
			{
				if (_error == null)
				{
					_error = cause;
				}
			}
		}

		/// <summary>Runs the operators of one query off the UI thread.</summary>
		internal class QueryJob : SecondJob
		{
			private readonly BizcardView _view;

			private readonly int _queryID;

			private readonly DefaultRepeaterModel _model;

			private readonly bool _userRefresh;

			internal QueryJob(BizcardView view, int queryID, DefaultRepeaterModel model, bool userRefresh)
				: base("People query", true)
			{
				_view = view;
				_queryID = queryID;
				_model = model;
				_userRefresh = userRefresh;
			}

			protected internal override void run()
			{
				System.Exception error = null;
				UserProfileSet set = new UserProfileSet();
				_model.setProfileSet(set);
				ModelUpdater updater = new ModelUpdater(_model, _view.getUserProfileType(_queryID));
				set.addListener(updater);
				try
				{
					if (_view._connectOnActivate)
					{
						_view.connectToSocialServer(_userRefresh);
					}
					foreach (QueryOperator op in _view.getQueries(_queryID, _model, _userRefresh))
					{
						set.addOperator(op);
					}
					if (_view.showStatus())
					{
						set.addQuery(SocialSiteUserQueryProvider.getInstance().createProfileResolver(UserProfilesCache.ProfileResolveLevel.Status, false));
					}
					if (!_view.isQueryCanceled(_queryID))
					{
						set.runQuery();
					}
					error = updater._error;
				}
				catch (System.Exception e)
				{
					Log.log(Level.WARNING, "People query failed", e);
					error = e;
				}
				JUIUtil.syncExec(new QueryEndedRunnable(_view, _queryID, _model, error));
			}
		}

		internal class QueryEndedRunnable : java.lang.Object, java.lang.Runnable
		{
			private readonly BizcardView _view;

			private readonly int _queryID;

			private readonly DefaultRepeaterModel _model;

			private readonly System.Exception _error;

			internal QueryEndedRunnable(BizcardView view, int queryID, DefaultRepeaterModel model, System.Exception error)
			{
				_view = view;
				_queryID = queryID;
				_model = model;
				_error = error;
			}

			public virtual void run()
			{
				_view.onQueryEnded(_queryID, _model, _error);
			}
		}
	}
}
