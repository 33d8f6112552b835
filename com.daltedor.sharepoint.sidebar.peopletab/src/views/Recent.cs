/*
 * Shows a list of people taken from recent mail and keeps it current as mail events arrive, with a
 * toggle that narrows the list to profiles marked as social. When the view refreshes, getQueries
 * supplies the recent-mail query, a social profile resolver and a final operator that passes the
 * result to onQueryResult on the UI thread. Mail events carrying contacts are turned into
 * RecentSynchronizerTask jobs and run one at a time on a single-thread executor. Each job resolves
 * profiles in the background, merges them into the shared repeater model and hands UI-bound steps
 * to JUIUtil.syncExec. Disposing the parent composite detaches the mail listener and stops the
 * executor.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.peopletab.comparators;
using com.daltedor.sharepoint.sidebar.peopletab.controls.repeater;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.logging;
using org.eclipse.jface.action;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;
using Runnable = java.lang.Runnable;

namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
	public class Recent : BizcardView
	{
		/// <summary>
		/// Background job for one batch of mail contacts. It builds profiles for the batch,
		/// resolves them, merges them into the repeater model and then restores the user's
		/// selection.
		/// </summary>
		internal class RecentSynchronizerTask : LocalizedRunnable
		{
			public RecentSynchronizerTask(Recent recent, IContact[] contacts)
			{
				this.recent = recent;
				this._contacts = contacts;
				// The social configuration is read once, when the task is created; doRun uses its
				// first launch date to drop old contacts.
				this._socialConfiguration = ExtensionsHelper.getConfigurationProvider().getSocialConfiguration();
				// The per-activity logging below runs only when FINE logging is enabled, so normal
				// construction skips the nested loops.
				if (!Recent.Log.isLoggable(Level.FINE))
				{
					return;
				}
				int contactCount = contacts.Length;
				for (int i = 0; i < contactCount; i++)
				{
					IContact iContact = contacts[i];
					IActivity[] activities = iContact.getActivities();
					int activityCount = activities.Length;
					for (int j = 0; j < activityCount; j++)
					{
						IActivity iActivity = activities[j];
						Recent.Log.fine(JTextUtil.format("Last activity date for contact: {0} in java: {1}", new object[] { iContact, iActivity }));
					}
				}
			}

			/// <summary>
			/// Returns the latest activity date, or null when the contact has no activities. Dates
			/// are compared with after, so when two dates are equal the first one seen is kept.
			/// </summary>
			private Calendar getLastActivityDate(IContact contact)
			{
				Calendar calendar = null;
				IActivity[] activities = contact.getActivities();
				int count = activities.Length;
				for (int i = 0; i < count; i++)
				{
					IActivity iActivity = activities[i];
					object date = iActivity.getDate();
					Calendar calendar2 = DateTimeConverter.convertToCalendar(date, false);
					if ((calendar == null) || calendar2.after(calendar))
					{
						calendar = calendar2;
					}
				}
				return calendar;
			}

			/// <summary>
			/// Adds every resolved profile to the model's existing profile set. If the model has no
			/// profile set yet, nothing is merged and the action refresh is skipped too.
			/// </summary>
			private void syncContacts(UserProfileSet newSet, DefaultRepeaterModel model)
			{
				UserProfileSet profileSet = model.getProfileSet();
				if (profileSet == null)
				{
					return;
				}
				UserProfile2[] userProfiles = newSet.getUserProfiles();
				int count = userProfiles.Length;
				for (int i = 0; i < count; i++)
				{
					UserProfile2 userProfile = userProfiles[i];
					profileSet.add(userProfile);
				}
				// Action states are refreshed synchronously on the UI thread once the merge is
				// done.
				JUIUtil.syncExec(new UpdateActionsRunnable(this));
			}

			/// <summary>
			/// The profile set is local to this run and is disposed in the outer finally, whether
			/// the run succeeds, throws or returns early.
			/// </summary>
			protected internal override void doRun()
			{
				UserProfileSet userProfileSet = new UserProfileSet();
				try
				{
					// A model is created on first use, so the cast to DefaultRepeaterModel below
					// has something to work on.
					if (this.recent._repeater.getModel() == null)
					{
						this.recent._repeater.setModel(new DefaultRepeaterModel());
					}
					IContact[] contacts = this.recent.mailProvider.getContacts(this._contacts);
					DefaultRepeaterModel defaultRepeaterModel = (DefaultRepeaterModel)this.recent._repeater.getModel();
					int count = contacts.Length;
					for (int i = 0; i < count; i++)
					{
						IContact iContact = contacts[i];
						Calendar lastActivityDate = this.getLastActivityDate(iContact);
						Calendar firstLaunchDate = this._socialConfiguration.getFirstLaunchDate();
						// Contacts active before the first launch are skipped. For example, with a
						// first launch on 1 March, a contact last active on 20 February is dropped
						// and one active on 5 March is kept. Contacts with no activity date are
						// always kept.
						if ((lastActivityDate != null) && lastActivityDate.before(firstLaunchDate))
						{
							Recent.Log.finer(JTextUtil.format("Skipping over contact {0}, last activity was before first launch date - {1} < {2}", new object[] { iContact, lastActivityDate.getTime(), firstLaunchDate.getTime() }));
						}
						else
						{
							MailUserProperties mailUserProperties = new MailUserProperties(iContact);
							UserProfile2 userProfile = new UserProfile2(mailUserProperties);
							userProfileSet.add(userProfile);
						}
					}
					// The resolver is added as an OR operator so that runQuery can fill in social
					// details for the mail-derived profiles.
					userProfileSet.addOperator(new OrQueryOperator(this.recent._socialProvider.createProfileResolver(UserProfilesCache.ProfileResolveLevel.__nab8de1fbf4ac7e4ae1054484, false)));
					userProfileSet.runQuery();
					// Thread.interrupted clears the flag as it checks it. A task stopped during
					// the query leaves the model untouched.
					if (Thread.interrupted())
					{
						return;
					}
					// Redraw is turned off while the model changes, and the inner finally always
					// turns it back on.
					this.recent.setRepeaterRedraw(false);
					try
					{
						UserProfileRepeaterItem selectedItem = this.recent.getSelectedItem();
						this.syncContacts(userProfileSet, defaultRepeaterModel);
						if (!defaultRepeaterModel.isEmpty())
						{
							this.recent.setStatusMessageVisible(false);
						}
						// The old selected item may have been replaced during the merge, so a
						// match is searched for by e-mail, ignoring case. If none matches, the old
						// item object is passed back to setSelectedItem as it is.
						if (selectedItem != null)
						{
							Iterator iterator = this.recent._repeater.getModel().getItems().iterator();
							while (iterator.hasNext())
							{
								UserProfileRepeaterItem userProfileRepeaterItem = (UserProfileRepeaterItem)iterator.next();
								string email = userProfileRepeaterItem.getProfile2().getEMail();
								string email2 = selectedItem.getProfile2().getEMail();
								if (JTextUtil.notEmptyEqualsIgnoreCase(email, email2))
								{
									selectedItem = userProfileRepeaterItem;
									break;
								}
							}
							this.recent._repeater.setSelectedItem(selectedItem);
							// Scrolls the restored selection into view on the UI thread.
							JUIUtil.syncExec(new ShowSelectionRunnable(this));
						}
					}
					finally
					{
						this.recent.setRepeaterRedraw(true);
					}
				}
				catch (System.Exception ex)
				{
					Recent.Log.log(Level.SEVERE, "", ex);
				}
				finally
				{
					userProfileSet.dispose();
				}
			}

			/// <summary>
			/// Finds the first item whose profile e-mail equals the given address, ignoring case,
			/// or returns null if none does.
			/// </summary>
			private UserProfileRepeaterItem getContact(string email, java.util.List items)
			{
				Iterator iterator = items.iterator();
				while (iterator.hasNext())
				{
					UserProfileRepeaterItem userProfileRepeaterItem = (UserProfileRepeaterItem)iterator.next();
					UserProfile2 profile = userProfileRepeaterItem.getProfile2();
					string eMail = profile.getEMail();
					if (java.lang.String.instancehelper_equalsIgnoreCase(eMail, email))
					{
						return userProfileRepeaterItem;
					}
				}
				return null;
			}

			private Recent recent;

			private IContact[] _contacts;

			private SocialConfiguration _socialConfiguration;

			/// <summary>
			/// Runs on the UI thread. It assumes the repeater's control is an SWT Table and scrolls
			/// it to the current selection.
			/// </summary>
			internal class ShowSelectionRunnable : object, Runnable
			{
				internal ShowSelectionRunnable(RecentSynchronizerTask recentSynchronizerTask)
				{
					this.recentSynchronizerTask = recentSynchronizerTask;
				}

				public virtual void run()
				{
					((Table)this.recentSynchronizerTask.recent._repeater.getControl()).showSelection();
				}

				internal RecentSynchronizerTask recentSynchronizerTask;
			}

			/// <summary>
			/// Refreshes the view's actions, but only while the view is active.
			/// </summary>
			internal class UpdateActionsRunnable : object, Runnable
			{
				internal UpdateActionsRunnable(RecentSynchronizerTask recentSynchronizerTask)
				{
					this.recentSynchronizerTask = recentSynchronizerTask;
				}

				public virtual void run()
				{
					if (recentSynchronizerTask.recent.isActive())
					{
						recentSynchronizerTask.recent.updateActions();
					}
				}

				internal RecentSynchronizerTask recentSynchronizerTask;
			}
		}

		/// <summary>
		/// Bridges mail notifications into the view. It reacts only to events whose data is an
		/// IContact array and queues one synchronizer task for each such event.
		/// </summary>
		internal class MailMessageListener : object, IMessageListener, IEventListener
		{
			public virtual void handleEvent(MessageEvent e)
			{
				if (e.getData() is IContact[])
				{
					this.recentSynchronizerTask._syncronizer.submit((Runnable)new RecentSynchronizerTask(this.recentSynchronizerTask, (IContact[])e.getData()));
				}
			}

			internal MailMessageListener(Recent r)
			{
				recentSynchronizerTask = r;
			}

			/// <summary>
			/// The generic event overload casts its argument to MessageEvent and delegates to the
			/// typed overload.
			/// </summary>
			public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
			{
				handleEvent((MessageEvent)(object)e);
			}

			internal Recent recentSynchronizerTask;
		}

		/// <summary>
		/// Unhooks the message listener, when a mail listener was found, and shuts down the
		/// executor. Tasks already queued may still run, but no new ones are accepted.
		/// </summary>
		internal class ParentDisposeListener : object, DisposeListener
		{
			internal ParentDisposeListener(Recent r)
			{
				recentSynchronizerTask = r;
			}

			public virtual void widgetDisposed(DisposeEvent arg0)
			{
				if (recentSynchronizerTask._mailListener != null)
				{
					recentSynchronizerTask._mailListener.removeListener(recentSynchronizerTask._messgeListener);
				}
				recentSynchronizerTask._syncronizer.shutdown();
			}

			internal Recent recentSynchronizerTask;
		}

		/// <summary>
		/// Lets an item through when any of its profile's property sources has a true IsSocial meta
		/// property. A profile with no sources is filtered out.
		/// </summary>
		internal class SocialUserFilter : RepeaterFilterAdapter
		{
			internal SocialUserFilter(Recent r)
			{
				recentSynchronizerTask = r;
			}

			public virtual bool select(UserProfileRepeaterItem item)
			{
				UserProperties[] propertySources = item.getProfile2().getPropertySources();
				int count = propertySources.Length;
				for (int i = 0; i < count; i++)
				{
					UserProperties userProperties = propertySources[i];
					if (JTextUtil.isTrue(userProperties.getMetaProperty("IsSocial")))
					{
						return true;
					}
				}
				return false;
			}

			public override bool select(RepeaterItem ri)
			{
				return select((UserProfileRepeaterItem)ri);
			}

			internal Recent recentSynchronizerTask;
		}

		/// <summary>
		/// Toggle that adds or removes the social filter on the repeater. The checked state is
		/// saved under the localized label text only when isExplorer is true.
		/// </summary>
		internal class SocialFilterAction : Action
		{
			internal SocialFilterAction(Recent r, string b, int c)
				: base(b, c)
			{
				recentSynchronizerTask = r;
			}

			public override void run()
			{
				if (isChecked())
				{
					recentSynchronizerTask._repeater.addFilter(recentSynchronizerTask._sharePointFilter);
				}
				else
				{
					recentSynchronizerTask._repeater.removeFilter(recentSynchronizerTask._sharePointFilter);
				}
				if (recentSynchronizerTask.isExplorer())
				{
					recentSynchronizerTask.saveData(recentSynchronizerTask.getSocialServerPeopleFilterText(), java.lang.String.valueOf(isChecked()));
				}
			}

			internal Recent recentSynchronizerTask;
		}

		/// <summary>
		/// Last operator in the query chain. It ignores the set it receives and, synchronously on
		/// the UI thread, reports the model and query ID to onQueryResult.
		/// </summary>
		internal class QueryResultOperator : EventQueryOperator
		{
			internal QueryResultOperator(Recent r, DefaultRepeaterModel drm, int i)
			{
				recentSynchronizerTask = r;
				this.drm = drm;
				this.i = i;
			}

			public override void runOperator(UserProfileSet set)
			{
				JUIUtil.syncExec(new QueryResultRunnable(this, drm, i));
			}

			internal Recent recentSynchronizerTask;

			private DefaultRepeaterModel drm;

			private int i;

			internal class QueryResultRunnable : object, Runnable
			{
				internal QueryResultRunnable(QueryResultOperator outer, DefaultRepeaterModel drm, int i)
				{
					this.outer = outer;
					this.drm = drm;
					this.i = i;
				}

				public virtual void run()
				{
					this.outer.recentSynchronizerTask.onQueryResult(this.drm, this.i);
				}

				internal QueryResultOperator outer;

				internal DefaultRepeaterModel drm;

				internal int i;
			}
		}

		static Recent()
		{
			// The logger is named after the class's full Java name.
			Log = Logger.getLogger(ikvm.@internal.ClassLiteral<Recent>.Value.getName());
		}

		public Recent(PeopleToolBar toolbar, Composite parent)
			: base(toolbar, parent)
		{
			// A single-thread executor runs synchronizer tasks one at a time, in the order they
			// are submitted, so merges into the model never overlap.
			this._syncronizer = Executors.newSingleThreadExecutor();
			// The global mail listener service may be missing. In that case no mail events are
			// received, and only queries update the list.
			this._mailListener = (MailListener)IServiceRegistry.instance.getGlobalService(ikvm.@internal.ClassLiteral<IMailListener>.Value);
			this._messgeListener = new MailMessageListener(this);
			if (this._mailListener != null)
			{
				this._mailListener.addListener(this._messgeListener);
			}
			parent.addDisposeListener(new ParentDisposeListener(this));
			this._sharePointFilter = new SocialUserFilter(this);
			this._socialProvider = SocialSiteUserQueryProvider.getInstance();
			// Style 2 is the JFace check-box style, which the isChecked and setChecked calls rely
			// on.
			SocialFilterAction filterAction = new SocialFilterAction(this, this.getSocialServerPeopleFilterText(), 2);
			this._sharePointFilterAction = new ActionContributionItem(filterAction);
			// The saved toggle state is read back under the same label text it was saved with; a
			// missing value parses as false.
			filterAction.setChecked(java.lang.Boolean.parseBoolean(this.getData(this.getSocialServerPeopleFilterText(), null)));
			filterAction.setImageDescriptor(FabricImages.__n224c9bbb7802196526abebbe.getDescriptor());
			filterAction.setDisabledImageDescriptor(FabricImages.__n224c9bbb7802196526abebbe.getDisabledDescriptor());
			// When the toggle is off, the constructor stops here: no filter is added, and the
			// action's enabled state is left for getActions to set.
			if (!filterAction.isChecked())
			{
				return;
			}
			this._repeater.addFilter(this._sharePointFilter);
			filterAction.setEnabled((this._repeater.getModel() != null) && (this._repeater.getModel().getItems().size() > 0));
		}

		/// <summary>
		/// Builds the label by inserting the social server type's display name into the localized
		/// message. The label also serves as the key for the saved toggle state.
		/// </summary>
		private string getSocialServerPeopleFilterText()
		{
			return JTextUtil.format(PeopleTabMessages.SocialServerPeopleFilter, new object[] { UserProfileHelper.getSocialServerTypeDisplayName() });
		}

		public override string getName()
		{
			return PeopleTabMessages.Recent;
		}

		protected internal override Comparator getComparator()
		{
			return DateComparator.getInstance();
		}

		public override IViewHistoryItem createHistoryItem(bool forCrumb)
		{
			return new PeopleHistoryItem(this, this.getName());
		}

		/// <summary>
		/// Returns no queries when there is no mail provider. Otherwise it returns three operators
		/// in order: recent mail, social profile search, and the result operator carrying queryID.
		/// </summary>
		protected internal override QueryOperator[] getQueries(int queryID, DefaultRepeaterModel model, bool userRefresh)
		{
			if (this.mailProvider == null)
			{
				Recent.Log.warning("No mail provider in Recent view");
				return new QueryOperator[0];
			}
			UserProfileQuery q = this.mailProvider.createRecentMailQuery();
			UserProfileQuery q2 = this._socialProvider.createProfileSearchResolver();
			OrQueryOperator qo = new OrQueryOperator(q);
			OrQueryOperator qo2 = new OrQueryOperator(q2);
			QueryResultOperator op = new QueryResultOperator(this, model, queryID);
			return new QueryOperator[] { qo, qo2, op };
		}

		protected internal override UserProfileType getUserProfileType(int queryNum)
		{
			return UserProfileType.__nc95d9e615a971dfc20f3f201;
		}

		public override string getImageText()
		{
			return PeopleTabMessages.Recent_ImageText;
		}

		/// <summary>
		/// The social server's display name can change once it is resolved, so the action label is
		/// rebuilt here.
		/// </summary>
		public override void onSocialServerResolved(bool changed)
		{
			base.onSocialServerResolved(changed);
			this._sharePointFilterAction.getAction().setText(this.getSocialServerPeopleFilterText());
		}

		public override string getId()
		{
			return Id;
		}

		/// <summary>
		/// Puts the filter toggle first, then a separator only when the base class has actions of
		/// its own. With three base actions, offset is 2 and the result holds five items: toggle,
		/// separator and the three base items. With none, it holds only the toggle.
		/// </summary>
		protected internal override IContributionItem[] getActions()
		{
			IContributionItem[] actions = base.getActions();
			int baseCount = actions.Length;
			int offset = (baseCount != 0) ? 2 : 1;
			IContributionItem[] result = new IContributionItem[baseCount + offset];
			result[0] = this._sharePointFilterAction;
			if (offset > 1)
			{
				result[1] = new Separator();
			}
			((Action)this._sharePointFilterAction.getAction()).setEnabled((this._repeater.getModel() != null) && (this._repeater.getModel().getItems().size() > 0));
			for (int i = 0; i < baseCount; i++)
			{
				result[i + offset] = actions[i];
			}
			return result;
		}

		private static Logger Log;

		protected internal const string Id = "Recent";

		/// <summary>
		/// Kept so that the dispose listener can remove the same message listener it added.
		/// </summary>
		private MailListener _mailListener;

		private IMessageListener _messgeListener;

		private RepeaterFilter _sharePointFilter;

		private SocialSiteUserQueryProvider _socialProvider;

		private ActionContributionItem _sharePointFilterAction;

		private ExecutorService _syncronizer;
	}
}
