/*
 * Hosts the sidebar's integrated business card area: a composite with a StackLayout whose top
 * control is one of three expandable components (people, K2, topics), or nothing. A
 * SelectionListener receives people selection events from the sidebar's provider and decides which
 * component to show or whether to hide the area. Outlook item selections are kept in _oise and
 * replayed when the social server changes. A sash above the people composite is shared by the
 * components: dragging it resizes the people area through FormData and switches the component's
 * state, while COMPONENT_CHANGE property events move the sash to a given height. People selections
 * are resolved on a background job, and the result is applied on the UI thread only if no newer
 * selection has arrived, which a sequence counter tracks.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
	using JTextUtil = com.daltedor.common.JTextUtil;
	using SWT = org.eclipse.swt.SWT;
	using Composite = org.eclipse.swt.widgets.Composite;
	using ControlAdapter = org.eclipse.swt.events.ControlAdapter;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;
	using Display = org.eclipse.swt.widgets.Display;
	using Color = org.eclipse.swt.graphics.Color;
	using FormAttachment = org.eclipse.swt.layout.FormAttachment;
	using FormData = org.eclipse.swt.layout.FormData;
	using GridData = org.eclipse.swt.layout.GridData;
	using Job = org.eclipse.core.runtime.jobs.Job;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using Logger = java.util.logging.Logger;
	using Rectangle = org.eclipse.swt.graphics.Rectangle;
	using RedrawComposite = com.daltedor.common.controls.RedrawComposite;
	using Runnable = java.lang.Runnable;
	using SecondJob = com.daltedor.common.SecondJob;
	using Sash = org.eclipse.swt.widgets.Sash;
	using SocialServerListener = com.daltedor.sharepoint.sidebar.social.SocialServerListener;
	using StackLayout = org.eclipse.swt.custom.StackLayout;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using IConfigurationProvider = com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider;
	using IntegratedExpandableComponent = com.daltedor.sharepoint.sidebar.extensions.IntegratedExpandableComponent;
	using IPeopleSelectionEvent = com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent;
	using IPeopleSelectionListener = com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionListener;
	using IPeopleSelectionProvider = com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionProvider;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using SWTControlProvider = com.daltedor.sharepoint.sidebar.extensions.SWTControlProvider;
	using OutlookItemSelectionEvent = com.daltedor.sharepoint.sidebar.messaging.OutlookItemSelectionEvent;
	using SocialServerTracker = com.daltedor.sharepoint.sidebar.social.SocialServerTracker;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using ISidebarTab = com.daltedor.sharepoint.sidebar.tabs.ISidebarTab;
	using ListenerInvoker = com.daltedor.common.patterns.ListenerInvoker;
	using K2SelectionEvent = com.daltedor.sharepoint.sidebar.messaging.K2SelectionEvent;
	using BaseConfigurationElement = com.daltedor.configurations.BaseConfigurationElement;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using K2Configuration = com.daltedor.configurations.K2Configuration;
	using IProperties = com.daltedor.utils.IProperties;
	using ControlEvent = org.eclipse.swt.events.ControlEvent;
	using PropertyChangeEvent = java.beans.PropertyChangeEvent;
	using PropertyChangeListener = java.beans.PropertyChangeListener;
	using Control = org.eclipse.swt.widgets.Control;
	using StringBuilder = java.lang.StringBuilder;
	using Math = java.lang.Math;

	/// <summary>
	/// Stacks the integrated components inside the sidebar and keeps the sash, the wrap composite
	/// and the people composite's FormData consistent with whichever one is on top.
	/// </summary>
	public class SidebarIntegratedPartManager : RedrawComposite
	{
		private static Logger Log = Logger.getLogger(typeof(SidebarIntegratedPartManager).FullName);
		private SideBarViewPart _sidebar;
		private Composite _wrap;
		private Sash _sash;
		/// <summary>
		/// Written by ComponentChangeListener from each COMPONENT_CHANGE height and read only in a
		/// log message.
		/// </summary>
		private int _lastPeopleSashHeight;
		private FormData _sashData;
		/// <summary>
		/// Created once on the default display when the class loads, and exposed through _bgColor.
		/// </summary>
		internal static Color bgColor = new Color(Display.getDefault(), 226, 230, 237);
		public static Color _bgColor
		{
			get
			{
				return bgColor;
			}
		}
		private IConfigurationProvider _configProvider;
		private Composite _people;
		private IPeopleSelectionProvider _peopleSelectionProvider;
		private readonly IntegratedExpandableComponent _peopleUI;
		private readonly IntegratedExpandableComponent _k2UI;
		private readonly IntegratedExpandableComponent _topicsUI;
		private StackLayout _layout;
		/// <summary>
		/// Created only when the sidebar supplies a people selection provider, and it is the only
		/// writer of _oise.
		/// </summary>
		private SelectionListener _sl;
		/// <summary>
		/// Last Outlook item selection that had a non-null key and differed from the one stored
		/// before; it is the context for the K2 and topics components and is replayed on social
		/// server changes.
		/// </summary>
		private OutlookItemSelectionEvent _oise;

		/// <summary>
		/// The StackLayout is installed before the components are created. Min/restore listeners
		/// are registered before the people control becomes top, because ComponentChangeListener
		/// only acts on the current top control.
		/// </summary>
		public SidebarIntegratedPartManager(Composite parent, Composite wrap, Sash sash, FormData sashData, Composite people, FormData sizeData, SideBarViewPart sidebar) : base(parent, 4)
		{
			_configProvider = ExtensionsHelper.getConfigurationProvider();
			_wrap = wrap;
			_sash = sash;
			_sidebar = sidebar;
			_sashData = sashData;
			_people = people;
			setLayoutData(new GridData(GridData.FILL_BOTH));
			_layout = new StackLayout();
			_layout.marginHeight = 0;
			_layout.marginWidth = 0;
			setLayout(_layout);
			_peopleUI = ExtensionsHelper.getSelectionUIProvider().createPeopleSelectionUI(parent, this, 2048, sidebar, true);
			_k2UI = ExtensionsHelper.getSelectionUIProvider().createK2SelectionUI(parent, this, 2048, sidebar, true);
			// Whether the topics card opens minimized comes from configuration, and whether topics
			// are enabled depends on topicsEnabled.
			_topicsUI = ExtensionsHelper.getSelectionUIProvider().createTopicsSelectionUI(parent, this, 2048, sidebar, java.lang.Boolean.parseBoolean(((BaseConfigurationElement)SocialConfiguration.TopicsCardOpenMinimized).getValue()), topicsEnabled());
			createPeopleControl(ExtensionsHelper.getSWTControlProvider(), sizeData, _peopleUI);
			createMinRestoreListeners(ExtensionsHelper.getSWTControlProvider(), sizeData, _k2UI);
			createMinRestoreListeners(ExtensionsHelper.getSWTControlProvider(), sizeData, _topicsUI);
			_layout.topControl = _peopleUI.getControl();
			// Fires COMPONENT_CHANGE with new value 0, so ComponentChangeListener attaches the
			// sash bottom to the very bottom of the wrap and the people area to the sash; this
			// works only because the people control was made top on the previous line.
			_peopleUI.firePropertyChanged(new PropertyChangeEvent(this, "COMPONENT_CHANGE", java.lang.Integer.valueOf(_peopleUI.getState()), java.lang.Integer.valueOf(0)));
			// Re-lays out on every resize so the stacked top control fills the new size.
			addControlListener(new ResizeListener(this));
		}
		/// <summary>
		/// True only when topics are switched on in configuration and a topics server URL is set.
		/// </summary>
		private bool topicsEnabled()
		{
			if (((BaseConfigurationElement)SocialConfiguration.TopicsEnabled).isTrue() && JTextUtil.notEmpty(((BaseConfigurationElement)SocialConfiguration.TopicsServerUrl).getValue()))
				return true;
			return false;
		}
		/// <summary>
		/// Always registers min/restore listeners. The selection listener and the social server
		/// subscription exist only when the sidebar returns a selection provider, and the sidebar
		/// is given the listener even when no integration is enabled.
		/// </summary>
		private void createPeopleControl(SWTControlProvider controlProvider, FormData peopleData, IntegratedExpandableComponent integratedUI)
		{
			createMinRestoreListeners(controlProvider, peopleData, integratedUI);
			_peopleSelectionProvider = _sidebar.getPeopleSelectionProvider();
			if (_peopleSelectionProvider != null)
			{
				_sl = createControlListener(integratedUI, peopleData);
				_sidebar.setPeopleSelectionListener(_sl);
				// Social server change notifications are delivered through the UI-sync invoker,
				// and the returned registration is passed to JUIUtil.ensureDisposed together with
				// this composite.
				JUIUtil.ensureDisposed(this, SocialServerTracker.addListener(ListenerInvoker.UISyncInvoke, new SocialServerChangeListener(this)));
				string socialServerURL = SiteHelper.getSocialServerUrl();
				// The logged flag combines a non-null control provider with the
				// ShowPeopleIntegration setting.
				Log.fine(JTextUtil.format("socialServerURL: {0}, biznessCardEnabled: {1}", new object[]{socialServerURL, java.lang.Boolean.valueOf(controlProvider != null && ((BaseConfigurationElement)SocialConfiguration.ShowPeopleIntegration).isTrue())}));
				// The listener is added to the provider only when people or K2 integration is
				// enabled; otherwise this manager never receives selection events from it.
				if (((BaseConfigurationElement)SocialConfiguration.ShowPeopleIntegration).isTrue() || ((BaseConfigurationElement)K2Configuration.K2Integration).isTrue())
					_peopleSelectionProvider.addSelectionListener(_sl);
			}
		}
		/// <summary>
		/// A null component is skipped. The top minimum is 90 pixels scaled for the display, the
		/// bottom minimum is the component's state-1 view height, and the summary height is its
		/// state-2 view height.
		/// </summary>
		private void createMinRestoreListeners(SWTControlProvider controlProvider, FormData peopleData, IntegratedExpandableComponent integratedUI)
		{
			if (integratedUI == null)
			{
				return;
			}
			int topMinimum = JUIUtil.scale(90);
			int bottomMinimum = integratedUI.getViewHeight(1);
			int summaryHeight = integratedUI.getViewHeight(2);
			// Each component adds its own listener to the same sash, and each listener ignores
			// events while its component is not on top.
			addSelectionListener(integratedUI, topMinimum, bottomMinimum, summaryHeight, peopleData);
			addPropertyChangeListener(integratedUI, peopleData);
		}
		private void addSelectionListener(IntegratedExpandableComponent peopleUI, int topMinimum, int bottomMinimum, int summaryHeight, FormData peopleData)
		{
			_sash.addListener(SWT.Selection, new SashSelectionListener(this, peopleUI, bottomMinimum, topMinimum, peopleData, summaryHeight));
		}
		private void addPropertyChangeListener(IntegratedExpandableComponent peopleUI, FormData peopleData)
		{
			peopleUI.addPropertyChangeListener(new ComponentChangeListener(this, peopleUI, peopleData));
		}
		private SelectionListener createControlListener(IntegratedExpandableComponent peopleUI, FormData peopleData)
		{
			return new SelectionListener(this, peopleUI, peopleData);
		}
		public virtual Control getTopControl()
		{
			return _layout.topControl;
		}
		/// <summary>
		/// Called on social server changes, and it re-runs the Outlook item selection logic only
		/// when one has been stored.
		/// </summary>
		public virtual void restoreIntegratedPartIfExists()
		{
			if (_oise != null)
			{
				_sl.selectOutlookItemUI();
			}
		}

		internal class ResizeListener : ControlAdapter
		{
			internal SidebarIntegratedPartManager _owner;
			internal ResizeListener(SidebarIntegratedPartManager sipm)
			{
				_owner = sipm;
			}
			/// <summary>
			/// Re-lays out on every resize so the stacked top control fills the new size.
			/// </summary>
			public override void controlResized(ControlEvent e)
			{
				((Composite)_owner).layout();
			}
		}

		internal class SocialServerChangeListener : SocialServerListener.Adapter
		{
			internal SidebarIntegratedPartManager _owner;
			internal SocialServerChangeListener(SidebarIntegratedPartManager sipm)
			{
				_owner = sipm;
			}
			public override void onSocialServerChange(IProperties prms)
			{
				_owner.restoreIntegratedPartIfExists();
			}
		}

		/// <summary>
		/// Moves the sash when the top component reports a new height through a COMPONENT_CHANGE
		/// event whose new value is an Integer.
		/// </summary>
		internal class ComponentChangeListener : java.lang.Object, PropertyChangeListener, java.util.EventListener
		{
			internal SidebarIntegratedPartManager _owner;
			private readonly IntegratedExpandableComponent _component;
			private readonly FormData _peopleData;
			internal ComponentChangeListener(SidebarIntegratedPartManager sipm, IntegratedExpandableComponent component, FormData peopleData)
			{
				_owner = sipm;
				_component = component;
				_peopleData = peopleData;
			}
			public virtual void propertyChange(PropertyChangeEvent evt)
			{
				// Events from a component that is not the stack's top control are ignored.
				if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "COMPONENT_CHANGE") && _owner._layout.topControl == _component.getControl())
				{
					int height = ((java.lang.Integer)evt.getNewValue()).intValue();
					_peopleData.top = new FormAttachment(_owner._sash, 0);
					// Example: a height of 120 puts the sash bottom 120 pixels above the bottom of
					// the wrap, and the people area, attached to the sash, takes those 120 pixels.
					_owner._sashData.bottom = new FormAttachment(100, 100, -height);
					_owner._lastPeopleSashHeight = height;
					_owner._wrap.layout();
				}
			}
		}

		/// <summary>
		/// Turns sash drags into a people area size and a component state.
		/// </summary>
		internal class SashSelectionListener : java.lang.Object, Listener
		{
			internal SidebarIntegratedPartManager _owner;
			private readonly IntegratedExpandableComponent _component;
			private readonly int _bottomMinimum;
			private readonly int _topMinimum;
			private readonly FormData _peopleData;
			private readonly int _summaryHeight;
			internal SashSelectionListener(SidebarIntegratedPartManager sipm, IntegratedExpandableComponent component, int bottomMinimum, int topMinimum, FormData peopleData, int summaryHeight)
			{
				_owner = sipm;
				_component = component;
				_bottomMinimum = bottomMinimum;
				_topMinimum = topMinimum;
				_peopleData = peopleData;
				_summaryHeight = summaryHeight;
			}
			public virtual void handleEvent(Event e)
			{
				if (_owner._layout.topControl != _component.getControl())
					return;
				Rectangle bounds = _owner._sash.getBounds();
				Rectangle clientArea = _owner._wrap.getClientArea();
				// The clamped value is written back into the event. Example: a client height of
				// 600, a sash height of 5 and a bottom minimum of 40 give maxY 555, so a drag to
				// 580 becomes 555 and a drag to 50 becomes the top minimum of 90, for example. The
				// top minimum wins when maxY is smaller, because max is applied last.
				int maxY = clientArea.height - bounds.height - _bottomMinimum;
				e.y = Math.max(Math.min(e.y, maxY), _topMinimum);
				// Nothing happens if the sash did not move; a detail of 1 (SWT.DRAG) marks drag
				// feedback, so only the final position is applied.
				if (e.y != bounds.y && e.detail != 1)
				{
					// The attachment direction is reversed compared with ComponentChangeListener:
					// the people area now starts just below the sash and runs to the bottom, and
					// the sash's bottom follows the people composite.
					_peopleData.top = new FormAttachment(0, e.y + _owner._sash.getSize().y);
					_peopleData.bottom = new FormAttachment(100, 0);
					_owner._sashData.bottom = new FormAttachment(_owner._people, 0);
					_owner._wrap.layout();
					// The height is measured after layout, so the state reflects the size actually
					// given.
					int peopleHeight = _owner._people.getSize().y;
					if (peopleHeight == _bottomMinimum)
					{
						_component.setState(1);
						return;
					}
					if (peopleHeight <= _summaryHeight)
					{
						// At or below the summary height the state toggles. Example: bottom
						// minimum 40, summary 150, measured 100 with state 2 gives state 1, and
						// with any other state it gives 2.
						int state = (_component.getState() != 2) ? 2 : 1;
						_component.setState(state);
						return;
					}
					_component.setState(2);
				}
			}
		}

		/// <summary>
		/// Routes people selection events to the people, K2 or topics component, or hides the
		/// integrated area.
		/// </summary>
		internal class SelectionListener : java.lang.Object, IPeopleSelectionListener
		{
			private readonly IntegratedExpandableComponent _peopleUI;
			private readonly FormData peopleData;
			/// <summary>
			/// Raised for each scheduled PeopleSelectionJob, and a task applies its result only if
			/// its number still matches.
			/// </summary>
			private int _sequence;
			/// <summary>
			/// Component last shown for a people selection, restored when an Explorer selection
			/// arrives while focus is outside the Explorer's window.
			/// </summary>
			private IntegratedExpandableComponent _lastContext;
			internal SidebarIntegratedPartManager sipm;
			internal SelectionListener(SidebarIntegratedPartManager sipm, IntegratedExpandableComponent peopleUI, FormData peopleData)
			{
				this.sipm = sipm;
				_peopleUI = peopleUI;
				this.peopleData = peopleData;
			}
			public virtual void selectionChanged(IPeopleSelectionEvent selection)
			{
				IPeopleSelectionEvent.SelectionSource selectionSource = selection.getSource();
				// Events from the People source or the Documents tab never change the integrated
				// part.
				if (selectionSource == IPeopleSelectionEvent.SelectionSource.People || selectionSource == IPeopleSelectionEvent.SelectionSource.DocumentsTab)
				{
					return;
				}
				if (selection is OutlookItemSelectionEvent)
				{
					OutlookItemSelectionEvent outlookItemSelectionEvent = (OutlookItemSelectionEvent)selection;
					// A null key re-runs the logic for the stored event, and a keyed event is
					// processed only when it differs from the stored one.
					if (outlookItemSelectionEvent.getSelectionKey() == null)
					{
						selectOutlookItemUI();
					}
					else
					{
						if (this.sipm._oise == null || !this.sipm._oise.equals(outlookItemSelectionEvent))
						{
							this.sipm._oise = outlookItemSelectionEvent;
							selectOutlookItemUI();
						}
					}
				}
				else
				{
					// When the topics UI is active, non-Outlook events are ignored. Otherwise only
					// Explorer events, empty selections and events with no source have an effect.
					if (!showTopicsUI())
					{
						if (selectionSource == IPeopleSelectionEvent.SelectionSource.Explorer)
						{
							handlePeopleSelection(selection);
						}
						else
						{
							if (selection is EmptySelection || selectionSource == null)
							{
								hideIntegratedPart();
							}
						}
					}
				}
			}
			/// <summary>
			/// Clearing the top control leaves the stack empty, and forgetting _lastContext stops a
			/// later unfocused Explorer event from restoring it.
			/// </summary>
			private void hideIntegratedPart()
			{
				if (this.sipm.isDisposed())
				{
					return;
				}
				this.sipm._layout.topControl = null;
				_lastContext = null;
				this.sipm._sidebar.hideIntegratedBusinessCard();
				((Composite)this.sipm).layout();
			}
			/// <summary>
			/// Used for the K2 and topics components, whose context is the stored Outlook item
			/// event and not the incoming one.
			/// </summary>
			private void handleSelection(IntegratedExpandableComponent component)
			{
				if (component == null)
				{
					return;
				}
				component.setContext(this.sipm._oise);
				component.refreshIfNeeded();
				this.sipm._sidebar.showIntegratedBusinessCard(component, peopleData);
				_lastContext = component;
				this.sipm._layout.topControl = component.getControl();
				((Composite)this.sipm).layout();
			}
			/// <summary>
			/// True only when topics are enabled and the current social server configuration
			/// reports SupportsObvaroTopics.
			/// </summary>
			private bool showTopicsUI()
			{
				if (this.sipm.topicsEnabled())
				{
					ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
					if (socialServerConfiguration != null && ISiteConfiguration.Properties.SupportsObvaroTopics.isTrue(socialServerConfiguration))
						return true;
					return false;
				}
				return false;
			}
			private void handlePeopleSelection(IPeopleSelectionEvent selection)
			{
				if (this.sipm.isDisposed())
				{
					return;
				}
				// When offline, when the social server email is hidden, or when people integration
				// is off, the card is hidden without touching the stack or _lastContext.
				if (SiteHelper.isOffline(this.sipm._sidebar.getCurrentSiteConfiguration()) || UserProfileHelper.isSocialServerEmailHidden() || ((BaseConfigurationElement)SocialConfiguration.ShowPeopleIntegration).isFalse())
				{
					this.sipm._sidebar.hideIntegratedBusinessCard();
					return;
				}
				SidebarIntegratedPartManager.Log.finest("People selection event");
				// A null selection, or an Explorer event while focus is outside the Explorer's
				// window, restores the last shown component if its control is still alive, and
				// hides the card otherwise.
				if (selection == null || (selection.getSource() == IPeopleSelectionEvent.SelectionSource.Explorer && !JUIUtil.isFocusInCurrentWindow((Control)this.sipm._sidebar.getSharepointExplorer())))
				{
					if (_lastContext != null)
					{
						Control control = _lastContext.getControl();
						if (JUIUtil.isDisposedOrNull(control))
							return;
						this.sipm._layout.topControl = _lastContext.getControl();
						this.sipm._wrap.layout(true, true);
						this.sipm._sidebar.showIntegratedBusinessCard(_lastContext, peopleData);
					}
					else
						this.sipm._sidebar.hideIntegratedBusinessCard();
					return;
				}
				SidebarIntegratedPartManager.Log.fine("People selection event should be handled");
				ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
				// The social server configuration is captured now, before the job runs, and the
				// sequence number ties the job to this selection.
				long currentSequence = ++this._sequence;
				((Job)new PeopleSelectionJob(this, currentSequence, selection, socialServerConfiguration)).schedule();
			}
			/// <summary>
			/// Shows the component that fits the stored Outlook item event, or hides the part if no
			/// social server configuration exists, the site is offline, the email is hidden, people
			/// integration is off, or no event with a selection is stored.
			/// </summary>
			internal void selectOutlookItemUI()
			{
				if (UserProfileHelper.getSocialServerConfiguration() == null || SiteHelper.isOffline(this.sipm._sidebar.getCurrentSiteConfiguration()) || UserProfileHelper.isSocialServerEmailHidden() || ((BaseConfigurationElement)SocialConfiguration.ShowPeopleIntegration).isFalse() || this.sipm._oise == null || this.sipm._oise.getSelectionCount() == 0)
				{
					hideIntegratedPart();
				}
				else
				{
					if (this.sipm._oise is K2SelectionEvent)
					{
						handleSelection(this.sipm._k2UI);
					}
					else
					{
						if (showTopicsUI())
							handleSelection(this.sipm._topicsUI);
						else
							handlePeopleSelection(this.sipm._oise);
					}
				}
			}

			/// <summary>
			/// Runs off the UI thread so the social server cache call does not block the UI, then
			/// hands the result to the UI thread.
			/// </summary>
			internal class PeopleSelectionJob : SecondJob
			{
				internal SelectionListener _listener;
				private readonly long _currentSequence;
				private readonly IPeopleSelectionEvent _selection;
				private readonly ISiteConfiguration _siteConfiguration;
				internal PeopleSelectionJob(SelectionListener listener, long currentSequence, IPeopleSelectionEvent selection, ISiteConfiguration siteConfiguration)
				{
					_listener = listener;
					_currentSequence = currentSequence;
					_selection = selection;
					_siteConfiguration = siteConfiguration;
				}
				protected internal override void run()
				{
					UserProfileHelper.getSocialServerCache();
					// syncExec waits until the task has finished on the UI thread.
					JUIUtil.syncExec((Runnable)new PeopleSelectionTask(this, _currentSequence, _selection, _siteConfiguration));
				}

				/// <summary>
				/// Applies one people selection on the UI thread, provided it is still the newest
				/// one.
				/// </summary>
				internal class PeopleSelectionTask : java.lang.Object, Runnable
				{
					internal PeopleSelectionJob _job;
					private readonly long _currentSequence;
					private readonly IPeopleSelectionEvent _selection;
					private readonly ISiteConfiguration _siteConfiguration;
					internal PeopleSelectionTask(PeopleSelectionJob job, long currentSequence, IPeopleSelectionEvent selection, ISiteConfiguration siteConfiguration)
					{
						_job = job;
						_currentSequence = currentSequence;
						_selection = selection;
						_siteConfiguration = siteConfiguration;
					}
					public virtual void run()
					{
						SelectionListener listener = _job._listener;
						SidebarIntegratedPartManager manager = listener.sipm;
						if (manager._sash.isDisposed())
							return;
						// Example: two quick selections schedule sequences 1 and 2; when task 1
						// runs, _sequence is already 2, so it only logs and returns.
						if (_currentSequence != listener._sequence)
						{
							SidebarIntegratedPartManager.Log.fine(new StringBuilder().append("People selection event not processed: currentSequence = ").append(_currentSequence).append("_sequence = ").append(listener._sequence).toString());
							return;
						}
						string selectionKey = _selection.getSelectionKey();
						// The people component is given the selection as context in both branches
						// below.
						listener._peopleUI.setContext(_selection);
						bool hasSearchResults = manager._sidebar.getSharepointExplorer().containsEnterpiseSearchResults();
						// The card is hidden when the Explorer holds enterprise search results,
						// the key is empty, no social server configuration was captured, or the
						// selected tab's policy is Never. Even then the people control stays on
						// top of the stack.
						if (hasSearchResults || JTextUtil.IsNullOrEmpty(selectionKey) || _siteConfiguration == null || manager._sidebar.getSelectedTab().getShowIntegratedBizCardPolicy() == ISidebarTab.ShowIntegratedBizCardPolicy.Never)
						{
							listener._lastContext = null;
							manager._layout.topControl = listener._peopleUI.getControl();
							manager._sidebar.hideIntegratedBusinessCard();
						}
						else
						{
							listener._lastContext = listener._peopleUI;
							manager._layout.topControl = listener._peopleUI.getControl();
							((Composite)manager).layout();
							manager._sidebar.showIntegratedBusinessCard(listener._peopleUI, listener.peopleData);
							SidebarIntegratedPartManager.Log.fine(new StringBuilder().append("People selection event processed: _lastPeopleSashHeight = ").append(manager._lastPeopleSashHeight).toString());
						}
					}
				}
			}
		}
	}
}
