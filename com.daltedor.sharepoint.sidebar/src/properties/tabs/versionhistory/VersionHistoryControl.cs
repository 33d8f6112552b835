/*
 * Shows a document's version history: a loading indicator appears first while a background
 * RetrieveVersionsOperation fetches the versions, and when that operation reports its result the
 * versions become a repeater model and the loading panel is replaced by a sorted repeater.
 * Completion flows through VersionOperationListener to updateModel, then UpdateModelRunnable on
 * the UI thread, then onEndUpdate and RepeaterRedraw. The nested helper classes reach directly
 * into this control's private fields, so state such as _set, _repeaterModel and _repeater is
 * shared between them. The control owns the current UserProfileSet and disposes it whenever the
 * set is replaced or the control is disposed.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
	/// <summary>
	/// Listens to its repeater for business-card events, and also to operations started from those
	/// items, so that deleting or refreshing versions reaches the sidebar.
	/// </summary>
	public class VersionHistoryControl : com.daltedor.common.controls.TightContainer, com.daltedor.sharepoint.sidebar.events.bizcard.IBizcardListener, com.daltedor.sharepoint.sidebar.events.IEventListener
	{
		private com.daltedor.sharepoint.view.DocumentItem _document;
		/// <summary>
		/// Rebuilt on every onEndUpdate; null until the first retrieval finishes, which is why
		/// setFocus checks it.
		/// </summary>
		private VersionHistoryRepeater _repeater;
		/// <summary>
		/// Replaced by a new model on every update, and the repeater is then rebuilt around it.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.controls.repeater.DefaultRepeaterModel _repeaterModel;
		private com.daltedor.common.controls.TightContainer _parent;
		private org.eclipse.swt.custom.StackLayout _layout;
		/// <summary>
		/// Set to null once onEndUpdate has disposed it, so a repeated update skips the disposal.
		/// </summary>
		private org.eclipse.swt.widgets.Composite _loadingPanel;
		private SideBarViewPart _sidebar;
		/// <summary>
		/// Owned by this control: UpdateModelRunnable disposes the previous set before adopting a
		/// new one, and onDispose disposes the last one.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.social.UserProfileSet _set;

		/// <summary>
		/// Starts a fresh retrieval; the result comes back asynchronously through
		/// VersionOperationListener, which rebuilds the model and the repeater.
		/// </summary>
		public virtual void updateVersions()
		{
			RetrieveVersionsOperation retrieveVersionOperation = new RetrieveVersionsOperation(_document, _sidebar);
			// The listener is attached before start() so that it is in place before the operation
			// can report its result.
			retrieveVersionOperation.addOperationListener(getOperationListener());
			retrieveVersionOperation.start();

			// Runs through JUIUtil.syncExec, handing this control and its current profile set to
			// JUIUtil.ensureDisposed.
			com.daltedor.common.JUIUtil.syncExec(new EnsureDisposedRunnable(this));
		}

		/// <summary>
		/// Builds the bordered inner container and its loading panel first, then starts the
		/// retrieval that will later replace that panel.
		/// </summary>
		public VersionHistoryControl(org.eclipse.swt.widgets.Composite arg0, com.daltedor.sharepoint.view.DocumentItem viewItem, SideBarViewPart sidebar)  : base(arg0, org.eclipse.swt.SWT.NONE)
		{
			_parent = new com.daltedor.common.controls.TightContainer(this, org.eclipse.swt.SWT.BORDER);
			_parent.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.FILL, org.eclipse.swt.layout.GridData.FILL, true, true));

			createLoadingIcon(_parent);
			

			if (!com.daltedor.common.JUIUtil.isHighContrast())
			{
				com.daltedor.common.JUIUtil.setCssClassName(this, "VersionHistory", true);
			}

			// Both fields must be assigned before updateVersions, because
			// RetrieveVersionsOperation is built from them.
			_document = viewItem;
			_sidebar = sidebar;
			updateVersions();
		}

		/// <summary>
		/// Creates the placeholder panel that shows an animated label while versions load;
		/// onEndUpdate disposes it.
		/// </summary>
		private void createLoadingIcon(org.eclipse.swt.widgets.Composite parent)
		{
			_loadingPanel = new org.eclipse.swt.widgets.Composite(parent, org.eclipse.swt.SWT.NONE);
			org.eclipse.swt.layout.GridLayout layout = new org.eclipse.swt.layout.GridLayout();
			layout.marginWidth = 0;
			_loadingPanel.setLayout(layout);
			_loadingPanel.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.FILL, org.eclipse.swt.layout.GridData.BEGINNING, true, true));

			com.daltedor.sharepoint.sidebar.toolkit.LoadingLabel label = new com.daltedor.sharepoint.sidebar.toolkit.LoadingLabel(_loadingPanel, org.eclipse.swt.SWT.NONE
				, Messages.VersionHistoryControl_RetreivingVersionHistory
				, this.getClass().getResourceAsStream("/icons/ajax-loader.gif"), SidebarImages.getImage("AjaxLoader.Animated"));

			org.eclipse.swt.layout.GridData loadingLabelData = new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.FILL, org.eclipse.swt.SWT.TOP, true, true);

			// A width hint of 0 keeps the label's preferred width from widening the sidebar; FILL
			// with horizontal grab still stretches it to the space available.
			loadingLabelData.widthHint = 0;
			label.setLayoutData(loadingLabelData);
			label.start();
		}

		/// <summary>
		/// Each call returns a new listener, so every operation that is watched gets its own
		/// instance.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.social.actions.events.IOperationListener getOperationListener()
		{
			return new VersionOperationListener(this);
		}

		/// <summary>
		/// Rebuilds the repeater inside JUIUtil.singleRedraw, handing the work to
		/// RepeaterRedraw.onSetRedraw.
		/// </summary>
		private void createRepeater(org.eclipse.swt.widgets.Composite parent)
		{
			com.daltedor.common.JUIUtil.singleRedraw(parent, new RepeaterRedraw(this));
		}

		/// <summary>
		/// For DisplayBizcard, the version history dialog is closed before the card is shown. For
		/// OperationStarted, a listener is attached only when the data is a NotifyingOperation. All
		/// other event types are ignored.
		/// </summary>
		public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEvent @event)
		{
			com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType type = (com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType)@event.getType();
			if (type == com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType.DisplayBizcard)
			{
				_sidebar.closeVersionHistoryDialog();
				_sidebar.displayBizcard((com.daltedor.sharepoint.sidebar.extensions.ICardInfo)@event.getData());
			}
			else if (type == com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType.OperationStarted)
			{
				if (!(@event.getData() is com.daltedor.sharepoint.sidebar.operations.NotifyingOperation))
				{
					return;
				}
				((com.daltedor.sharepoint.sidebar.operations.NotifyingOperation)@event.getData()).addOperationListener(getOperationListener());
			}
		}

		/// <summary>
		/// Returns the first profile in the set that matches the version's creator, or null. Each
		/// profile is tested in turn: same site and account name, then email, then identity of its
		/// property sources. So an earlier profile that matches on email wins over a later one that
		/// matches on account name.
		/// </summary>
		private com.daltedor.contentlibrary.UserProfile2 findUser(com.daltedor.contentlibrary.UserProperties userProperties, com.daltedor.sharepoint.sidebar.social.UserProfileSet @set, String accountName)
		{
			int i = 0;
			com.daltedor.contentlibrary.UserProfile2[] userProfiles = @set.getUserProfiles();
			for (int length = userProfiles.Length; i < length; ++i)
			{
				com.daltedor.contentlibrary.UserProfile2 userProfile = userProfiles[i];

                // notEmptyEqualsIgnoreCase compares case-insensitively and, going by its name,
                // refuses empty values; a profile must also come from the document's site.
                if (com.daltedor.sharepoint.sidebar.social.UserProfileHelper.fromSite(_document.getSite(), userProfile) && (com.daltedor.common.JTextUtil.notEmptyEqualsIgnoreCase(accountName, userProfile.getAccountName())))
                {
                    return userProfile;
                }
			
				// Without the creator's properties only the account-name test is possible. A
				// profile whose account name fails is skipped, so later profiles are still
				// checked.
				if (userProperties == null)
				{
					continue;
				}

				com.daltedor.contentlibrary.UserProperty email;
				
				// The WorkEmail property is preferred; "email" is used only when WorkEmail is
				// absent.
				if (userProperties.getUserProperty("WorkEmail") != null)
				{
					email = userProperties.getUserProperty("WorkEmail");
				}
				else
				{
					email = userProperties.getUserProperty("email");
				}

				if (email != null && com.daltedor.common.JTextUtil.notEmptyEqualsIgnoreCase(((String)(object)email.getValue()), userProfile.getEMail()))
				{
					return userProfile;
				}

				// The last test uses reference identity (==): the profile matches only if it was
				// built from this exact UserProperties instance.
				com.daltedor.contentlibrary.UserProperties[] propSources = userProfile.getPropertySources();
				for (int j = 0; j < propSources.Length; ++j)
				{
					com.daltedor.contentlibrary.UserProperties propSource = propSources[j];

					if (propSource == userProperties)
					{
						return userProfile;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Must run on the UI thread, because Display.getCurrent() returns null elsewhere and the
		/// asyncExec call would then fail.
		/// </summary>
		private void onEndUpdate()
		{
			if (_loadingPanel != null && !_loadingPanel.isDisposed())
			{
				_loadingPanel.dispose();
				_loadingPanel = null;
			}

			createRepeater(_parent);
			// Focus is moved only if this control held it, so a rebuild does not take focus from
			// elsewhere in the sidebar.
			if (isFocusControl())
			{
				_repeater.getControl().setFocus();
			}

			// The final layout is queued with asyncExec, so it runs after the current event
			// finishes and after the new repeater has been sized.
			org.eclipse.swt.widgets.Display.getCurrent().asyncExec(new LayoutRunnable(this));
		}

		/// <summary>
		/// Moves the model rebuild onto the UI thread; the operation listener that calls this may
		/// not be running there.
		/// </summary>
		private void updateModel(com.daltedor.contentlibrary.VersionInfo[] versionInfos, com.daltedor.sharepoint.sidebar.social.UserProfileSet @set)
		{
			com.daltedor.common.JUIUtil.syncExec(new UpdateModelRunnable(this, @set, versionInfos));
		}

		public virtual com.daltedor.sharepoint.view.DocumentItem getDocument()
		{
			return _document;
		}

		/// <summary>
		/// Sends focus to the list once it exists; before the first load, the container's default
		/// focus handling is used.
		/// </summary>
		public override bool setFocus()
		{
			if (_repeater != null && !_repeater.getControl().isDisposed())
			{
				return _repeater.getControl().forceFocus();
			}

			return base.setFocus();
		}

		public virtual SideBarViewPart getSidebar()
		{
			return _sidebar;
		}

		/// <summary>
		/// Releases the owned profile set before the base disposal, and clears the field so it is
		/// not disposed twice.
		/// </summary>
		protected internal override void onDispose()
		{
			if (_set != null)
			{
				_set.dispose();
				_set = null;
			}

			base.onDispose();
		}

		/// <summary>
		/// Generic listener entry point; the cast throws InvalidCastException if the event is not a
		/// BizcardEvent.
		/// </summary>
		public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event @event)
		{
			handleEvent((com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEvent)@event);
		}

		internal class EnsureDisposedRunnable : java.lang.Object, java.lang.Runnable
		{
			internal VersionHistoryControl versionHistoryControl;

			internal EnsureDisposedRunnable(VersionHistoryControl vhc)
			{
				versionHistoryControl = vhc;
			}

			/// <summary>
			/// Uses the control and its _set as they are when run() executes, not as they were when
			/// this runnable was created.
			/// </summary>
			public virtual void run()
			{
				com.daltedor.common.JUIUtil.ensureDisposed(this.versionHistoryControl, (org.eclipse.ui.services.IDisposable)this.versionHistoryControl._set);
			}
		}

		internal class RepeaterRedraw : java.lang.Object, com.daltedor.common.ui.widgets.IOnSingleRedraw
		{
			internal VersionHistoryControl versionHistoryControl;

			internal RepeaterRedraw(VersionHistoryControl vhc)
			{
				versionHistoryControl = vhc;
			}

			/// <summary>
			/// Disposes any previous repeater before creating its replacement, so that repeated
			/// updates do not stack lists in the parent. The new repeater takes the current
			/// _repeaterModel, so UpdateModelRunnable must assign the model first.
			/// </summary>
			public virtual void onSetRedraw(org.eclipse.swt.widgets.Composite parent)
			{
				com.daltedor.common.JUIUtil.safeDispose(this.versionHistoryControl._repeater);
				this.versionHistoryControl._repeater = new VersionHistoryRepeater(parent, com.daltedor.sharepoint.sidebar.controls.repeater.Repeater.RepeaterControlType.doz);
				this.versionHistoryControl._repeater.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.FILL, org.eclipse.swt.layout.GridData.FILL, true, true));
				this.versionHistoryControl._repeater.setComparator(new VersionComparator());
				this.versionHistoryControl._repeater.setModel(this.versionHistoryControl._repeaterModel);
				this.versionHistoryControl._repeater.addBizcardListener(this.versionHistoryControl);
				parent.layout(true, true);
			}

			public virtual void onSetRedraw(org.eclipse.swt.widgets.Control c)
			{
				onSetRedraw((org.eclipse.swt.widgets.Composite)c);
			}

			/// <summary>
			/// Sorts the newest version first. Example: for 2.0 against 1.5, compare returns 1 - 2
			/// = -1, so 2.0 comes first. For 1.3 against 1.5 the majors are equal, so the minors
			/// give 5 - 3 = 2, and 1.5 comes first.
			/// </summary>
			internal class VersionComparator : java.lang.Object, java.util.Comparator
			{
				public virtual int compare(VersionInfoRepeaterItem o1, VersionInfoRepeaterItem o2)
				{
					return o2.getVersionInfo().getMajorVersion() != o1.getVersionInfo().getMajorVersion() ? o2.getVersionInfo().getMajorVersion() - o1.getVersionInfo().getMajorVersion() : o2.getVersionInfo().getMinorVersion() - o1.getVersionInfo().getMinorVersion();
				}

				internal VersionComparator()
				{
				}

				public virtual int compare(object obj1, object obj2)
				{
					return this.compare((VersionInfoRepeaterItem)obj1, (VersionInfoRepeaterItem)obj2);
				}

				/// <summary>
				/// These members forward the Comparator default methods to static helpers on
				/// Comparator and take no part in the sorting.
				/// </summary>
				public virtual java.util.Comparator thenComparing(java.util.Comparator a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a);

				public virtual java.util.Comparator reversed() => java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);

				public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b) => java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a, b);

				public virtual java.util.Comparator thenComparing(java.util.function.Function a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a);

				public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a) => java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, a);

				public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a) => java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, a);

				public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a) => java.util.Comparator.__nf585929e0bbd59de4c59f838(this, a);

				bool java.util.Comparator.equals(object a) => java.lang.Object.instancehelper_equals(this, a);
			}
		}

		internal class UpdateModelRunnable : java.lang.Object, java.lang.Runnable
		{
			internal VersionHistoryControl versionHistoryControl;
			private com.daltedor.sharepoint.sidebar.social.UserProfileSet _set;
			private com.daltedor.contentlibrary.VersionInfo[] versionInfos;

			internal UpdateModelRunnable(VersionHistoryControl vhc, com.daltedor.sharepoint.sidebar.social.UserProfileSet ups, com.daltedor.contentlibrary.VersionInfo[] viarr)
			{
				versionHistoryControl = vhc;
				_set = ups;
				versionInfos = viarr;
			}

			/// <summary>
			/// Returns early if the control was disposed while the retrieval ran, so a late result
			/// does not touch disposed widgets or adopt the profile set.
			/// </summary>
			public virtual void run()
			{
				if (this.versionHistoryControl.isDisposed())
				{
					return;
				}

				if (this.versionHistoryControl._set != null)
				{
					this.versionHistoryControl._set.dispose();
				}

				this.versionHistoryControl._set = this._set;
				this.versionHistoryControl._repeaterModel = new com.daltedor.sharepoint.sidebar.controls.repeater.DefaultRepeaterModel();
				// The listener is attached to the new set before any items exist, so later profile
				// changes update the items built below.
				this._set.addListener(new ProfileSetListener(this));
				foreach (com.daltedor.contentlibrary.VersionInfo info in this.versionInfos)
				{
					com.daltedor.contentlibrary.UserProfile2 profile = this.versionHistoryControl.findUser(info.getCreatedBy(), this._set, info.getCreatedByUserName());
					if (profile != null)
					{
						this.versionHistoryControl._repeaterModel.addItem(new VersionInfoRepeaterItem(info, new com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo(profile), this.versionHistoryControl._document, this.versionHistoryControl._sidebar));
					}
					else
					{
						// With no matched profile, the item falls back to the creator's display
						// name, or to the raw user name when there are no creator properties. The
						// profile fields stay null, so ProfileSetListener never matches these
						// items.
						String displayName = info.getCreatedBy() == null ? info.getCreatedByUserName() : info.getCreatedBy().getDisplayName();
						this.versionHistoryControl._repeaterModel.addItem(new VersionInfoRepeaterItem(info, new com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo((String)null, (String)null, info.getCreatedByUserName(), displayName, ((com.daltedor.contentlibrary.ContentNode)this.versionHistoryControl._document.getDocument()).getSite()), this.versionHistoryControl._document, this.versionHistoryControl._sidebar));
					}
				}

				this.versionHistoryControl.onEndUpdate();
			}

			/// <summary>
			/// Keeps items in step with profile changes. It reads the control's current
			/// _repeaterModel at event time, not the model that existed when it was attached.
			/// </summary>
			internal class ProfileSetListener : com.daltedor.sharepoint.sidebar.social.EventsAdapter
			{
				internal UpdateModelRunnable updateModelRunnable;

				/// <summary>
				/// Matches with Equals on each item's profile; items without a profile are skipped,
				/// and an empty array is returned when nothing matches.
				/// </summary>
				private VersionInfoRepeaterItem[] findItemForProfile(com.daltedor.contentlibrary.UserProfile2 profile)
				{
					java.util.ArrayList items = new java.util.ArrayList();
					java.util.Iterator iterator = this.updateModelRunnable.versionHistoryControl._repeaterModel.getItems().iterator();
					while (iterator.hasNext())
					{
						VersionInfoRepeaterItem itm = (VersionInfoRepeaterItem)iterator.next();
						if (itm.getUserSelectionInfo().getProfile2() != null && itm.getUserSelectionInfo().getProfile2().Equals(profile))
						{
							items.add(itm);
						}
					}
					return (VersionInfoRepeaterItem[])items.toArray(new VersionInfoRepeaterItem[0]);
				}

				internal ProfileSetListener(UpdateModelRunnable runnable)
				{
					this.updateModelRunnable = runnable;
				}

				/// <summary>
				/// Every item shown for the old profile is rebuilt with the new profile and keeps
				/// its version info. The item is put back at its old index so the order of the list
				/// is kept.
				/// </summary>
				public override void onModify(com.daltedor.contentlibrary.UserProfile2 prev, com.daltedor.contentlibrary.UserProfile2 curr)
				{
					VersionHistoryControl control = this.updateModelRunnable.versionHistoryControl;
					java.util.List items = control._repeaterModel.getItems();
					VersionInfoRepeaterItem[] matches = this.findItemForProfile(prev);
					foreach (VersionInfoRepeaterItem match in matches)
					{
						int ind = items.indexOf(match);
						VersionInfoRepeaterItem newItm = new VersionInfoRepeaterItem(match.getVersionInfo(), new com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo(curr), control._document, control._sidebar);
						// If indexOf cannot find the item (-1), the replacement is appended
						// instead of being set in place.
						if (ind > -1)
						{
							control._repeaterModel.setItem(ind, newItm);
						}
						else
						{
							control._repeaterModel.addItem(newItm);
						}
					}
				}

				/// <summary>
				/// Removes from the list every version whose creator was matched to the removed
				/// profile.
				/// </summary>
				public override void onRemove(com.daltedor.contentlibrary.UserProfile2 p)
				{
					VersionInfoRepeaterItem[] matches = this.findItemForProfile(p);
					foreach (VersionInfoRepeaterItem match in matches)
					{
						this.updateModelRunnable.versionHistoryControl._repeaterModel.removeItem(match);
					}
				}
			}
		}

		internal class LayoutRunnable : java.lang.Object, java.lang.Runnable
		{
			internal VersionHistoryControl versionHistoryControl;

			internal LayoutRunnable(VersionHistoryControl vhc)
			{
				versionHistoryControl = vhc;
			}

			/// <summary>
			/// Skips the layout if the inner container was disposed before this queued runnable
			/// ran.
			/// </summary>
			public virtual void run()
			{
				if (!this.versionHistoryControl._parent.isDisposed())
				{
					((com.daltedor.common.controls.RedrawComposite)this.versionHistoryControl._parent).layout(true, true);
				}
			}
		}

		internal class VersionOperationListener : java.lang.Object, com.daltedor.sharepoint.sidebar.social.actions.events.IOperationListener, com.daltedor.sharepoint.sidebar.events.IEventListener
		{
			internal VersionHistoryControl versionHistoryControl;

			internal VersionOperationListener(VersionHistoryControl vhc)
			{
				versionHistoryControl = vhc;
			}

			/// <summary>
			/// Handles three outcomes. Event type ivq with a VersionHistoryOperation rebuilds the
			/// model. Any DeleteVersionOperation event refreshes the sidebar's user operations.
			/// Every other event disposes the whole control.
			/// </summary>
			public virtual void handleEvent(com.daltedor.sharepoint.sidebar.social.actions.events.OperationEvent @event)
			{
				// Both conditions are needed: an ivq event carrying some other operation falls
				// through to the branches below.
				if (@event.getType() == (object)com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType.ivq && @event.getData() is VersionHistoryOperation)
				{
					VersionHistoryOperation op = (VersionHistoryOperation)@event.getData();
					this.versionHistoryControl.updateModel(op.getUpdatedVersions(), op.getUserProfileSet());
				}
				else
				{
					if (@event.getData() is DeleteVersionOperation)
					{
						this.versionHistoryControl._sidebar.getUserOperations().refresh(RefreshLevel.ItemsRefresh);
					}
					else
					{
						versionHistoryControl.dispose();
					}
				}
			}

			public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event @event)
			{
				handleEvent((com.daltedor.sharepoint.sidebar.social.actions.events.OperationEvent)@event);
			}
		}
	}

}
