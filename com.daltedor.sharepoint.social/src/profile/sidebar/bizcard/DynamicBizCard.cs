/*
 * Shows a person's business card whose bottom panel holds a container of profile actions. The card
 * rebuilds those actions whenever colleague events touch the card's user. When people views are
 * enabled and the social server cache exists, the constructor registers a colleague listener, and
 * onDispose removes it. createActions runs CreateActionsRunnable on the UI thread and waits for
 * it. The runnable disposes the previous action set, recomputes isColleague through
 * SetIsColleagueJob, and builds a new ActionsControl. The operation callbacks then write
 * attempted, succeeded or failed status text into that control.
 */
using System;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	
	public partial class DynamicBizCard : BaseBizCard
	{
		/// <summary>
		/// Registered with the colleagues manager; decides whether a colleague event concerns this
		/// card's user and, if so, rebuilds the actions.
		/// </summary>
		private class CollgeaueListener : java.lang.Object, com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.IColleagueListener
		{
			private DynamicBizCard dbc;
			
			internal CollgeaueListener(DynamicBizCard dbc):base()
			{
				this.dbc = dbc;
			}
			
			public virtual void  handleEvent(com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEvent ce)
			{
				com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEventType type = (com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEventType) ce.getType();
				if (type == com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEventType.ColleagueRemoved || type == com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEventType.ColleagueAdded)
				{
					com.daltedor.contentlibrary.UserProperties props = (com.daltedor.contentlibrary.UserProperties) ce.getData();
					string accountName = com.daltedor.contentlibrary.PredefinedUserProperties.getAccountName(props);
					if (global::System.String.Equals(accountName, dbc.getUserInfo().getUserName(), global::System.StringComparison.OrdinalIgnoreCase))
					{
						dbc.createActions();
					}
				}
				else if (type == com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEventType.ColleaguesRefreshed)
				{
					// A refresh names no single user, so the card's stored isColleague is compared
					// with the manager's current answer, and the actions are rebuilt only when the
					// two differ.
					com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache cache = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerCache();
					if (cache == null)
					{
						return ;
					}
					 
					com.daltedor.sharepoint.sidebar.social.cache.ColleaguesManager cm = cache.getColleaguesManager();
					string cardUserAccountName = this.dbc.getUserInfo().getUserName();
					if (cardUserAccountName != null && dbc.isColleague != cm.isColleague(cardUserAccountName))
					{
						dbc.createActions();
					}
				}
				return ;
			}
			
			public virtual void  handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
			{
				// Generic entry point; it casts to ColleagueEvent, so any other event type raises
				// an invalid cast exception here.
				this.handleEvent((com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEvent) e);
			}
		}
		
		/// <summary>
		/// Rebuilds the action area on the UI thread; createActions runs it through syncExec.
		/// </summary>
		internal class CreateActionsRunnable : java.lang.Object, java.lang.Runnable
		{
			private DynamicBizCard dbc;
			
			internal CreateActionsRunnable(DynamicBizCard dbc)
			{
				this.dbc = dbc;
			}
			
			public virtual void  run()
			{
				// Once the card is disposed its widgets must not be touched, so nothing is
				// rebuilt.
				if (!this.dbc.isDisposed())
				{
					global::org.eclipse.swt.widgets.Control[] children = this.dbc.actionsContainer.getChildren();
					// Each run adds exactly one TightContainer to actionsContainer, so disposing
					// the first child removes the previous action set before the new one is added.
					if (children.Length > 0)
						children[0].dispose();
					 
					if (((com.daltedor.configurations.BaseConfigurationElement) com.daltedor.configurations.SocialConfiguration.EnablePeopleViews).isTrue())
					{
						// setIsColleague runs the job inline when the social server is cached and
						// otherwise schedules it as a job.
						this.dbc.setIsColleague();
					}
					
					com.daltedor.common.controls.TightContainer container = new com.daltedor.common.controls.TightContainer(this.dbc.actionsContainer, global::org.eclipse.swt.SWT.NONE);
					container.setLayoutData(new org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.FILL, true, true));
					// A new manager is built on every rebuild, so providers added in earlier runs
					// are not carried over.
					ProfileActionsManager existingActions = new ProfileActionsManager(this.dbc.getUserInfo());
					existingActions.addProvider((com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider.IProfileActions) this.dbc._awareness);
					this.dbc.actionsControl = new com.daltedor.sharepoint.sidebar.controls.ActionsControl(container, this.dbc, this.dbc.getUserInfo(), existingActions, false);
					// Applied after ActionsControl is created so that every child it added
					// inherits the container's background.
					global::com.daltedor.common.JUIUtil.setBackroundRecurse(container, this.dbc.actionsContainer.getBackground());
					org.eclipse.swt.layout.GridData gd = new org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.TOP, true, true);
					this.dbc.actionsControl.setLayoutData(gd);
					// Lays out changed controls and all descendants so the newly created controls
					// get their sizes.
					this.dbc.actionsContainer.layout(true, true);
				}
				 
				return ;
			}
		}
		
		internal partial class SetIsColleagueJob : com.daltedor.common.SecondJob
		{
			internal DynamicBizCard dbc;

			internal SetIsColleagueJob(DynamicBizCard dbc, bool noThrow) : base(noThrow)
			{
				this.dbc = dbc;
			}
			
			/// <summary>
			/// isColleague stays false when there is no cache, when the card shows the current user
			/// (compared case-insensitively), or when the user is not on the social server;
			/// otherwise the colleagues manager decides.
			/// </summary>
			protected internal override void  run()
			{
				bool isColleagueValue = false;
				com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache cache = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerCache();
				if (cache != null)
				{
					com.daltedor.sharepoint.sidebar.social.cache.ColleaguesManager cm = cache.getColleaguesManager();
					
					string userAccountName = cm.getCurrentUserAccountName();
					string cardUserAccountName = this.dbc.getUserInfo().getUserName();
					bool isCurrentUser = global::System.String.Equals(userAccountName, cardUserAccountName, global::System.StringComparison.OrdinalIgnoreCase);
					
					if (isCurrentUser == false && this.dbc.getUserInfo().isOnSocialServer())
					{
						isColleagueValue = cm.isColleague(cardUserAccountName);
					}
				}
				// Written even when the cache is missing, which resets the flag to false.
				this.dbc.isColleague = isColleagueValue;
				return ;
			}
		}
		
		private CollgeaueListener _collgeaueListener;
		
		private static readonly java.util.logging.Logger Log;
		private com.daltedor.common.controls.TightContainer actionsContainer;
		private com.daltedor.sharepoint.sidebar.controls.ActionsControl actionsControl;
		
		private bool menuCreated = false;
		/// <summary>
		/// Last computed colleague state; the listener compares it with the manager on a refresh to
		/// detect a change.
		/// </summary>
		private bool isColleague = false;
		private ProfileActionsManager actionsProvider;

		static DynamicBizCard()
		{
			Log = java.util.logging.Logger.getLogger(typeof(DynamicBizCard).FullName);
		}
		
		/**
		* Create a Person Actions BizCard
		* 
		* @param userInfo - the user information 
		*/
		public DynamicBizCard(com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo userInfo, org.eclipse.swt.events.SelectionListener nameSelectionListener, org.eclipse.swt.widgets.Composite parent):base(userInfo, nameSelectionListener, parent)
		{
			// Without the cache, neither the listener nor actionsProvider is set; onDispose
			// handles the null listener.
			com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache cache = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerCache();
			if (cache == null)
			{
				//Can not proceed...
				return ;
			}
			//start listening to colleagues
			if (((com.daltedor.configurations.BaseConfigurationElement) com.daltedor.configurations.SocialConfiguration.EnablePeopleViews).isTrue())
			{
				this._collgeaueListener = new CollgeaueListener(this);
				com.daltedor.sharepoint.sidebar.social.cache.ColleaguesManager cm = cache.getColleaguesManager();
				cm.addListener(this._collgeaueListener);
			}
			this.actionsProvider = new ProfileActionsManager(userInfo);
		}
		
		/**
		* Add the actions div to the bizcard
		*/
		protected internal override void  populateBottomPanel()
		{
			base.populateBottomPanel();
			
			this.actionsContainer = new com.daltedor.common.controls.TightContainer(this._bottomPanel, global::org.eclipse.swt.SWT.NONE);
			actionsContainer.setLayoutData(new org.eclipse.swt.layout.GridData(global::org.eclipse.swt.SWT.FILL, global::org.eclipse.swt.SWT.CENTER, true, false));
			// actionsContainer must exist before this call, because the runnable reads and
			// replaces its children.
			this.createActions();
		}
		
		private void  createActions()
		{
			// syncExec blocks until the rebuild has finished on the UI thread.
			com.daltedor.common.JUIUtil.syncExec(new CreateActionsRunnable(this));
		}
		
		public override void  operationAttempted(com.daltedor.sharepoint.sidebar.operations.CardOperation op)
		{
			// The op must be a SocialOperation. The attempted message is shown in the list
			// foreground colour with true as the last argument, while the success and failure
			// calls pass false.
			this.writeOperationStatus(((com.daltedor.sharepoint.sidebar.operations.SocialOperation) op).getAttemptedMessage());
		}
		
		private void  writeOperationStatus(string text)
		{
			actionsControl.writeOperationStatus(text, com.daltedor.common.JUIUtil.getSystemColor(org.eclipse.swt.SWT.COLOR_LIST_FOREGROUND), true);
		}
		
		public override void  operationSucceeded(com.daltedor.sharepoint.sidebar.operations.CardOperation op)
		{
			this.writeTimedDoneOperationStatus(((com.daltedor.sharepoint.sidebar.operations.SocialOperation) op).getSucceededMessage());
		}
		
		private void  writeTimedDoneOperationStatus(string text)
		{
			// The success message is shown in dark green, and the status bar is hidden after 3000
			// ms.
			actionsControl.writeOperationStatus(text, com.daltedor.common.JUIUtil.getSystemColor(org.eclipse.swt.SWT.COLOR_DARK_GREEN), false);
			actionsControl.hideStatusBarWithTimeout(3000L);
		}
		
		public override void  operationFailed(com.daltedor.sharepoint.sidebar.operations.CardOperation op)
		{
			// Only ColleagueOperation failures show the failed text in red; for any failure, the
			// status bar is hidden after 3 seconds.
			if (op is com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations.ColleagueOperation)
			{
				actionsControl.writeOperationStatus(com.daltedor.sharepoint.social.profile.Messages.Failed, com.daltedor.common.JUIUtil.getSystemColor(org.eclipse.swt.SWT.COLOR_RED), false);
			}
			actionsControl.hideStatusBarWithTimeout(3000L);
		}

		protected internal override void  onDispose()
		{
			// The listener is set only if the cache existed and people views were enabled at
			// construction.
			if (this._collgeaueListener != null)
			{
				com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache cache = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerCache();
				if (cache != null)
				{
					cache.getColleaguesManager().removeListener(this._collgeaueListener);
				}
			}
			base.onDispose();
		}
		
		internal virtual void  setIsColleague()
		{
			// The true argument is passed to SecondJob's noThrow parameter.
			SetIsColleagueJob setLikeBizCard = new SetIsColleagueJob(this, true);
			// When the social server is already cached, the job runs synchronously with a
			// NullProgressMonitor; otherwise it is scheduled and completes later.
			if (com.daltedor.sharepoint.sidebar.social.UserProfileHelper.isSocialServerCached())
			{
				setLikeBizCard.run(new org.eclipse.core.runtime.NullProgressMonitor());
			}
			else
			{
				setLikeBizCard.schedule();
			}
		}
	}
}
