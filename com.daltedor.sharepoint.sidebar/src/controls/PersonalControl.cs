/*
 * Shows the signed-in user's first name and a status-update toolbar button in a sidebar tab, and
 * keeps that button's state in step with social activity. The constructor puts a placeholder label
 * in place and schedules ProfileJob, which loads the profile off the UI thread and then runs
 * createControl through JUIUtil.syncExec. createControl swaps the placeholder for the toolbar
 * action and the name link, and it may register an ActivityUpdateListener with the microblogger
 * manager. Operations started by the button report back through handleEvent(OperationEvent), which
 * turns the action off and on again. Activity events from other PersonalControl instances are
 * turned into StatusSyncJob runs that reload this control's status.
 */
namespace com.daltedor.sharepoint.sidebar.controls{using TightContainer = com.daltedor.common.controls.TightContainer;using JUIUtil = com.daltedor.common.JUIUtil;using OperationBase = com.daltedor.common.OperationBase;using IEventListener = com.daltedor.sharepoint.sidebar.events.IEventListener;using IOperationListener = com.daltedor.sharepoint.sidebar.social.actions.events.IOperationListener;
public partial class PersonalControl:TightContainer, IOperationListener, IEventListener
{
	private partial class ActivityUpdateListener:java.lang.Object, com.daltedor.sharepoint.sidebar.events.personal.IActivityUpdateListener, IEventListener
	{
		/// <summary>
		/// Owning control; used to tell this control's own events apart from events raised by other
		/// instances.
		/// </summary>
		internal PersonalControl _control;

		internal ActivityUpdateListener(PersonalControl pc)
		{
            _control = pc;
		}
		
		/// <summary>
		/// Events raised by another control only resync this control's status in a job. Events
		/// raised by this control refresh the tab's full-screen source only when the update
		/// location contains "BizcardFullScreenSource" and equals the location in the current
		/// microblogger info.
		/// </summary>
		public virtual void  handleEvent(com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEvent pe)
		{
			PersonalControl pc = ((com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventData) pe.getData()).personalControl;
			if (pc != _control)
			{
				((org.eclipse.core.runtime.jobs.Job)new ActivityUpdateListener.StatusSyncJob(this, true, pe)).schedule();
			}
			else
			{
				System.String updatedLocation = ((com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventData) pe.getData()).updatedLocation;
				if (isUpdateLocationFullBC(updatedLocation) && updatedLocation.Equals(_control._microBloggerInfo.getUpdatedLocation()))
				{
					// The cast assumes the tab is a ViewsTab whenever this branch is reached; any
					// other tab type throws here.
					com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource fsSource = ((com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab)(object)_control._sideBarTab).getFsSource();
					if (fsSource != null)
					{
						fsSource.refresh();
					}
				}
			}
		}

        /// <summary>
        /// Adapter for the generic listener interface; the cast throws if a different event type is
        /// delivered.
        /// </summary>
        public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e1) {
            handleEvent((com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEvent)(object)e1);
        }

        internal partial class StatusSyncJob : com.daltedor.common.SecondJob {
            internal ActivityUpdateListener _listener;
            private com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEvent _event;

            internal StatusSyncJob(ActivityUpdateListener listener, bool noThrow, com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEvent e) : base(noThrow) {
                _listener = listener;
                _event = e;
            }

            /// <summary>
            /// A StatusUpdating event disables the action while the update is in progress. Any
            /// other event type passes true, which reloads the profile and status and re-enables
            /// the action if the microblogger info allows it.
            /// </summary>
            protected internal override void run() {
                if ((com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventType)_event.getType() == com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventType.StatusUpdating) {
                    _listener._control.syncStatus(false);
                }
                else {
                    _listener._control.syncStatus(true);
                }
            }
        }
	}
		
		/// <summary>
		/// Kept so the dispose listener can remove this exact instance from the manager.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.events.personal.IActivityUpdateListener _personalListener;
		private com.daltedor.sharepoint.sidebar.tabs.ISidebarTab _sideBarTab;
		private org.eclipse.jface.action.IToolBarManager _toolBarMgr;
        private com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo _microBloggerInfo;
        private com.daltedor.contentlibrary.UserProfile2 _userProfile;
        /// <summary>
        /// Current status text, seeded from the profile and passed to UpdateStatusOperation when
        /// the action runs.
        /// </summary>
        private string _currStatus;
        private org.eclipse.jface.action.ActionContributionItem _updateStatusAction;
        /// <summary>
        /// Stands in until the profile loads; createControl disposes it and sets it to null, so a
        /// null value means the control has already been built.
        /// </summary>
        private org.eclipse.swt.widgets.Label _placeholder;
        private org.eclipse.swt.widgets.Text _nameLabel;

        private void getProfileAndCreateControl() {
            ((org.eclipse.core.runtime.jobs.Job)new PersonalControl.ProfileJob(this, true)).schedule();
        }

        /// <summary>
        /// When enabled, the tooltip comes from getActionToolTip; when disabled, it comes from
        /// getActionProgressToolTip. With no microblogger info the tooltip is cleared to null.
        /// Nothing happens until the toolbar action exists.
        /// </summary>
        public virtual void enableAction(bool enabled) {
            if ((object)_updateStatusAction != null) {
                string b = (_microBloggerInfo == null ? null : (enabled ? _microBloggerInfo.getActionToolTip() : _microBloggerInfo.getActionProgressToolTip()));
                _updateStatusAction.getAction().setToolTipText(b);
                _updateStatusAction.getAction().setEnabled(enabled);
            }
        }

        private void addPersonalListener() {
            ((OperationBase)new PersonalControl.AddPersonalListenerOperation(this, "Add personal listener")).start();
        }

        /// <summary>
        /// Built before addFirstName in createControl, so the toolbar is created as this
        /// container's first child. It ends by calling refreshMicroBloggerInfo, which now finds
        /// _updateStatusAction set and computes visibility.
        /// </summary>
        private void addAction() {
            _toolBarMgr = new org.eclipse.jface.action.ToolBarManager(org.eclipse.swt.SWT.FLAT | org.eclipse.swt.SWT.WRAP);
            ((org.eclipse.jface.action.ToolBarManager)(object)_toolBarMgr).createControl(this);
            PersonalControl.UpdateStatusAction updateStatusAction = new PersonalControl.UpdateStatusAction(this);
            updateStatusAction.setImageDescriptor(com.daltedor.common.FabricImages.__nadc71e92c425d93440791d0c.getDescriptor());
            updateStatusAction.setDisabledImageDescriptor(com.daltedor.common.FabricImages.__nadc71e92c425d93440791d0c.getDisabledDescriptor());
            _updateStatusAction = new org.eclipse.jface.action.ActionContributionItem(updateStatusAction);
            ((org.eclipse.jface.action.IContributionManager)_toolBarMgr).add(_updateStatusAction);
            refreshMicroBloggerInfo();
        }

        private void addFirstName() {
            System.String firstName = _userProfile.getFirstName();
            if (com.daltedor.common.JTextUtil.IsNullOrEmpty(firstName)) {
                firstName = _userProfile.getAccountName();
                firstName = firstName.Substring(firstName.IndexOf('\\') + 1);
                firstName = firstName.Substring(firstName.LastIndexOf('|') + 1);
            }
            firstName = com.daltedor.common.JTextUtil.escapeUI(firstName);
            System.String toolTip = com.daltedor.common.JTextUtil.format(Messages.ShowFullProfile, new object[]{firstName});
            PersonalControl.ShowProfileRunnable linkedRunnable = new PersonalControl.ShowProfileRunnable(this);
            // The name link, and so _nameLabel, is created only when this branding check passes;
            // otherwise _nameLabel stays null and refresh skips it.
            if (com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.ewl.isTrue(new object[0])) {
                _nameLabel = com.daltedor.common.JUIUtil.createLink(this, com.daltedor.common.JTextUtil.shorten(firstName, 10), toolTip, com.daltedor.sharepoint.sidebar.toolkit.Colors.TITLE_TEXT, linkedRunnable, false, false);
            }
        }

        /// <summary>
        /// Controls stay enabled when the license check passes or when running in an embedded
        /// window. Only the case where both are false disables them.
        /// </summary>
        public virtual void refresh() {
            int onOff;
            if (!com.daltedor.common.JUIUtil.verifyLicense() && !com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
                onOff = 0;
            else
                onOff = 1;
			int a = onOff;
            if ((object)_updateStatusAction != null)
            {
                _updateStatusAction.getAction().setEnabled(a != 0);
            }
            if ((object)_nameLabel != null) {
                _nameLabel.setEnabled(a != 0);
            }
        }

        public virtual void refreshMicroBloggerInfo() {
            // Returns at once if the widget is disposed or when SocialProvider.fet.isFalse()
            // holds.
            if (this.isDisposed() || com.daltedor.sharepoint.sidebar.extensions.SocialProvider.fet.isFalse()) {
                return;
            }
            if ((object)_updateStatusAction != null) {
                // SocialProvider.fea chooses a DefaultMicroBloggerInfo over the info supplied by
                // the tab.
                _microBloggerInfo = (com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo)(com.daltedor.sharepoint.sidebar.extensions.SocialProvider.fea.isTrue() ? new com.daltedor.sharepoint.sidebar.social.DefaultMicroBloggerInfo() : _sideBarTab.getMicroBloggerInfo());
                bool isCompleted = false;
                if (_microBloggerInfo != null) {
                    bool shouldDisable = _microBloggerInfo.shouldDisableAction();
                    // The action stays visible unless it should be disabled and there is also no
                    // progress tooltip. With no info at all, isCompleted stays false and the
                    // control is hidden.
                    isCompleted = shouldDisable && _microBloggerInfo.getActionProgressToolTip() == null ? false : true;
                    enableAction(!shouldDisable);
                }
                // Document tabs never show the action, whatever the info says.
                isCompleted = (isCompleted && !(_sideBarTab is com.daltedor.sharepoint.sidebar.tabs.IDocumentTab));
                _updateStatusAction.setVisible(isCompleted);
                com.daltedor.common.JUIUtil.setVisibleAndExclude(this, isCompleted);
                ((org.eclipse.jface.action.IContributionManager)_toolBarMgr).update(true);
                this.getParent().layout(true, true);
            }
            else {
                // The action does not exist yet, so the profile is loaded again. If the control
                // was already built without the action, the job only reloads _userProfile and
                // createControl returns at its _placeholder check.
                getProfileAndCreateControl();
            }
        }

        /// <summary>
        /// Only PersonalControlOperation instances are accepted; any other operation throws. Event
        /// type ivp disables the action, and every other type re-enables it.
        /// </summary>
        public virtual void handleEvent(com.daltedor.sharepoint.sidebar.social.actions.events.OperationEvent oe) {
            com.daltedor.sharepoint.sidebar.operations.SocialOperation operation = (com.daltedor.sharepoint.sidebar.operations.SocialOperation)oe.getData();
            if (!(operation is com.daltedor.sharepoint.sidebar.operations.microblogger.PersonalControlOperation)) {
                System.String throwable = "Wrong Operation!";
                throw new java.lang.RuntimeException(throwable);
            }
            if ((com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType)oe.getType() == com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.ivp) {
                enableAction(false);
            }
            else {
                enableAction(true);
            }
        }

        private static bool isUpdateLocationFullBC(System.String updatedLocation) {
            return (updatedLocation != null && updatedLocation.Contains("BizcardFullScreenSource"));
        }

        private void createControl() {
            // The null-placeholder check makes the body run at most once per control, even when
            // several profile jobs finish.
            if (this.isDisposed() || _userProfile == null || _placeholder == null) {
                return;
            }
            _placeholder.dispose();
            _placeholder = null;
            if (com.daltedor.sharepoint.sidebar.extensions.SocialProvider.fet.isTrue()) {
                addPersonalListener();
            }
            _currStatus = _userProfile.getStatus();
            com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration ssc = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration();
            // The status action is added only for an extended social server while
            // SocialProvider.fet is true.
            if (com.daltedor.sharepoint.sidebar.extensions.SocialProvider.fet.isTrue() && ssc != null && ssc.getIsExtendedSocialServer()) {
                addAction();
            }
            addFirstName();
            if (com.daltedor.sharepoint.sidebar.extensions.SocialProvider.fet.isFalse()) {
                // When fet is false, no refreshMicroBloggerInfo pass sets visibility, so the
                // control is hidden in document tabs here instead.
                com.daltedor.common.JUIUtil.setVisibleAndExclude(this, !(_sideBarTab is com.daltedor.sharepoint.sidebar.tabs.IDocumentTab));
            }
            refresh();
            // The grandparent is laid out because swapping the placeholder for the new children
            // changes this control's size.
            this.getParent().getParent().layout(true, true);
        }

        public PersonalControl(org.eclipse.swt.widgets.Composite parent, int style, com.daltedor.sharepoint.sidebar.tabs.ISidebarTab sideBarTab)
            : base(parent, style, 2, false, 0, 2) {
            this._sideBarTab = sideBarTab;
            _placeholder = new org.eclipse.swt.widgets.Label(this, org.eclipse.swt.SWT.NONE);
		    getProfileAndCreateControl();
		}

        /// <summary>
        /// Callers need the action to have been created; before that, _updateStatusAction is null.
        /// </summary>
        public virtual org.eclipse.jface.action.IAction getUpdateStatusAction() {
            return _updateStatusAction.getAction();
        }
		
        public virtual com.daltedor.contentlibrary.UserProfile2 getProfile() {
			return _userProfile;
		}

        public virtual void setStatus(System.String status) {
            _currStatus = status;
            enableAction(_microBloggerInfo != null && !_microBloggerInfo.shouldDisableAction());
        }

        public virtual System.String getStatus() {
            return _currStatus;
        }

        /// <summary>
        /// Does nothing without the toolbar action. Passing false disables the action, for example
        /// while an update is in progress. Passing true reloads the current user's profile and
        /// status, and re-enables the action only if the info does not say it should stay disabled.
        /// </summary>
        public virtual void syncStatus(bool completed) {
            if ((object)_updateStatusAction != null) {
                if (completed) {
                    // If no profile is returned, the previous _currStatus is kept but _userProfile
                    // becomes null.
                    _userProfile = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getProfileByUserName(null);
                    if (_userProfile != null) {
                        _currStatus = _userProfile.getStatus();
                    }
                }
                enableAction((completed && _microBloggerInfo != null && !_microBloggerInfo.shouldDisableAction() ? 1 : 0) != 0);
            }
        }

        public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e2) {
            handleEvent((com.daltedor.sharepoint.sidebar.social.actions.events.OperationEvent)(object)e2);
        }

        internal partial class ProfileJob : com.daltedor.common.SecondJob {
            internal PersonalControl _control;

            internal ProfileJob(PersonalControl control, bool noThrow) : base(noThrow) {
                _control = control;
            }

            protected internal override void run() {
                _control._userProfile = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getProfileByUserName(null);
                // createControl touches widgets, so it is run synchronously through
                // JUIUtil.syncExec instead of in the job.
                JUIUtil.syncExec(new ProfileJob.CreateControlRunnable(this));
            }

            internal class CreateControlRunnable : java.lang.Object, java.lang.Runnable {
                internal PersonalControl.ProfileJob _job;

                internal CreateControlRunnable(PersonalControl.ProfileJob job) {
                    this._job = job;
                }

                public virtual void run() {
                    _job._control.createControl();
                }
            }
        }

        internal class AddPersonalListenerOperation : com.daltedor.sharepoint.sidebar.social.OperationWithSocialSite {
            internal PersonalControl _control;

            internal AddPersonalListenerOperation(PersonalControl pc, System.String a) : base(a) {
                _control = pc;
            }

            /// <summary>
            /// Runs the base handling first, then quits if the control was disposed meanwhile or no
            /// social cache or manager is available.
            /// </summary>
            protected internal override void onUISuccess() {
                base.onUISuccess();
                if (_control.isDisposed() || _socialCache == null) {
                    return;
                }
                com.daltedor.sharepoint.sidebar.social.cache.MicroBloggerManager manager = _socialCache.getMicroBloggerManager();
                if (manager == null) {
                    return;
                }
                _control._personalListener = new PersonalControl.ActivityUpdateListener(_control);
                manager.addListener(_control._personalListener);
                // Removes the listener when the control is disposed, so the manager stops calling
                // into a dead control.
                _control.addDisposeListener(new AddPersonalListenerOperation.RemoveListenerOnDispose(this, manager));
            }

            internal class RemoveListenerOnDispose : java.lang.Object, org.eclipse.swt.events.DisposeListener {
                internal PersonalControl.AddPersonalListenerOperation _operation;
                private com.daltedor.sharepoint.sidebar.social.cache.MicroBloggerManager _manager;

                internal RemoveListenerOnDispose(PersonalControl.AddPersonalListenerOperation operation, com.daltedor.sharepoint.sidebar.social.cache.MicroBloggerManager mbm) {
                    _operation = operation;
                    _manager = mbm;
                }

                public virtual void widgetDisposed(org.eclipse.swt.events.DisposeEvent e) {
                    _manager.removeListener(_operation._control._personalListener);
                }
            }
        }

        internal class UpdateStatusAction : org.eclipse.jface.action.Action {
            internal PersonalControl _control;

            internal UpdateStatusAction(PersonalControl pc) {
                _control = pc;
            }

            /// <summary>
            /// With no entity id, the current status is posted through UpdateStatusOperation. With
            /// an entity id, a full-screen bizcard location leads to WriteMessageOperation, and any
            /// other location leads to PostToCommunityOperation.
            /// </summary>
            public override void run() {
                System.String entityId = _control._microBloggerInfo.getEntityId();
                com.daltedor.sharepoint.sidebar.operations.microblogger.PersonalControlOperation operation;
                if (entityId == null) {
                    operation = new com.daltedor.sharepoint.sidebar.operations.microblogger.UpdateStatusOperation(_control._microBloggerInfo, _control, _control._currStatus);
                }
                else {
                    System.String location = _control._microBloggerInfo.getUpdatedLocation();
                    if (isUpdateLocationFullBC(location)) {
                        operation = new com.daltedor.sharepoint.sidebar.operations.microblogger.WriteMessageOperation(_control._microBloggerInfo, _control, entityId);
                    }
                    else {
                        operation = new com.daltedor.sharepoint.sidebar.operations.microblogger.PostToCommunityOperation(_control._microBloggerInfo, _control, entityId);
                    }
                }
                // Registering the control makes it receive the operation's events, which disable
                // and re-enable this action through handleEvent.
                operation.addOperationListener(_control);
                ((OperationBase)operation).start();
            }
        }

        internal class ShowProfileRunnable : java.lang.Object, java.lang.Runnable {
            internal PersonalControl _control;

            internal ShowProfileRunnable(PersonalControl pc) {
                _control = pc;
            }

            /// <summary>
            /// Opens the business card for the loaded profile in the sidebar that belongs to this
            /// control's shell.
            /// </summary>
            public virtual void run() {
                SideBarViewPart sidebar = SideBarViewPart.getSidebarForShell(_control.getShell());
                sidebar.displayBizcard(new com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo(_control._userProfile));
            }
        }
    }
}
